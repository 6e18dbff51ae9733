/*
 * Represents one egg entry in the collection list: StatusInit stores the egg number, loads its
 * image once and shows the collected count. An egg that was never collected is drawn black and its
 * button is disabled. As a result, PressButton can open the description panel only for eggs the
 * player has.
 */
using UnityEngine;
using UnityEngine.UI;


public class TamagoStatus : MonoBehaviour
{
    [SerializeField] Image tamagoImage;

    [SerializeField] Text gotAmountText;

    [SerializeField] Button myButton;

    int tamagoNumber;

    bool isGotTamagoImage;


    void Start()
    {

    }


    void Update()
    {

    }

    public void StatusInit(int num)
    {
        tamagoNumber = num;

        //画像
        if (!isGotTamagoImage)
        {
            // The flag keeps repeated StatusInit calls from reloading the sprite, so the first
            // number passed decides the image.
            isGotTamagoImage = true;
            tamagoImage.sprite = Resources.Load<Sprite>("TamagoImage/" + num);
        }
        

        //参照数
        gotAmountText.text = "x " + SavableSingleton<SaveData>.Instance.tamagoData.tamagoGotList[num];

        if (SavableSingleton<SaveData>.Instance.tamagoData.tamagoGotList[num] == 0)
        {
            tamagoImage.color = Color.black;
            myButton.interactable = false;
        }
        else
        {
            tamagoImage.color = Color.white;
            myButton.interactable = true;
        }

    }

    public void PressButton()
    {
        TamagoCanvas.s_TamagoCanvas.tamagoStatusPanel.tamagoDescriptionPanel.Init(tamagoNumber);
    }
}
