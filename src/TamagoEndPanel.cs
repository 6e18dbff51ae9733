/*
 * Runs the hatch sequence after a walk ends. Init shows the egg and the gold earned, with the
 * monster, name field and close button hidden. The hatch button starts an animation, and Fuka1
 * reveals the monster with its default name 1.2 seconds later. Closing stores the chosen name and
 * gold in the save, saves, and loads the "Ikusei" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TamagoEndPanel : MonoBehaviour
{
    [SerializeField] Text tamagoNameText;

    [SerializeField] Text gotGoldText;
    
    [SerializeField] Image tamagoImage;
    [SerializeField] Image monsterImage;

    [SerializeField] GameObject fukaAnimObject;
    [SerializeField] GameObject fukaAfterObject;

    [SerializeField] GameObject fukaButton;

    [SerializeField] InputField nameInputField;

    [SerializeField] Button closeButton;

    void Update()
    {
        // This check runs every frame, so the close button stays disabled while the name is blank.
        if(nameInputField.text == string.Empty)
        {
            closeButton.interactable = false;
        }
        else
        {
            closeButton.interactable = true;
        }
    }

    public void Init()
    {
        SoundManager.Instance.PlaySystemSE(0);


        tamagoImage.sprite = Resources.Load<Sprite>("TamagoImage/" + SavableSingleton<SaveData>.Instance.tamagoData.nowGotTamago);

        //なまえ
        tamagoNameText.text = TamagoCanvas.s_TamagoCanvas.tamagoStatusPanel.tamagoNameList[SavableSingleton<SaveData>.Instance.tamagoData.nowGotTamago];
        //ゴールド
        gotGoldText.text = "獲得ゴールド + " + SavableSingleton<SaveData>.Instance.tamagoData.gotGold + " G";


        fukaAnimObject.SetActive(false);
        fukaAfterObject.SetActive(false);

        monsterImage.sprite = Resources.Load<Sprite>(TamagoCanvas.s_TamagoCanvas.monsterTable.All[SavableSingleton<SaveData>.Instance.tamagoData.nowGotMonster].Pass);
        monsterImage.gameObject.SetActive(false);

        closeButton.gameObject.SetActive(false);
        nameInputField.gameObject.SetActive(false);


        Hero.s_hero.touchPoint.OpenSomeThingPanel();
        gameObject.SetActive(true);

    }

    public void PressFukaButton()
    {
        SoundManager.Instance.PlayLongSE(2);
        
        fukaAnimObject.SetActive(true);
        fukaButton.SetActive(false);
        // Invoke looks the method up by name, so renaming Fuka1 would silently stop the reveal.
        Invoke("Fuka1", 1.2f);
    }

    void Fuka1()
    {
        SoundManager.Instance.PlayLongSE(3);

        tamagoImage.gameObject.SetActive(false);
        monsterImage.gameObject.SetActive(true);
        
        fukaAfterObject.SetActive(true);
        fukaAnimObject.SetActive(false);

        // The field starts with the table name, so the close button is usable unless the player
        // clears the name.
        nameInputField.text = TamagoCanvas.s_TamagoCanvas.monsterTable.All[SavableSingleton<SaveData>.Instance.tamagoData.nowGotMonster].MonsterName; 
        nameInputField.gameObject.SetActive(true);

        closeButton.gameObject.SetActive(true);

    }


    public void CloseEndPanel()
    {
        SoundManager.Instance.PlaySystemSE(0);

        //seve
        SavableSingleton<SaveData>.Instance.successData.MonsterData.Name = nameInputField.text;
        // The gold is added to the existing money rather than replacing it.
        SavableSingleton<SaveData>.Instance.successData.Money += SavableSingleton<SaveData>.Instance.tamagoData.gotGold;

        //save
        SavableSingleton<SaveData>.Instance.Save();

        //some false
        TamagoCanvas.isSomeThingPanelOpen = false;
        gameObject.SetActive(false);

        TamagoCanvas.s_TamagoCanvas.DestroyOfDontDestroyObjects();

        LoadCanvas loadCanvas = FindObjectOfType<LoadCanvas>();
        loadCanvas.SceneLoad("Ikusei");

    }
}
