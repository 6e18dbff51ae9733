/*
 * Fills the detail view for one egg with its name, image and collected count, plus pictures of the
 * monsters that belong to it, shown black until caught. Init reads the name list from the status
 * panel and the monster table from the egg canvas. It ends by showing the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class TamagoDescriptionPanel : MonoBehaviour
{
    [SerializeField] Text tamagoNameText;

    [SerializeField] Text gotAmountText;

    [SerializeField] Image[] monsterImageList;

    [SerializeField] Image tamagoImage;


    public void Init(int tamagoNumber)
    {

        SoundManager.Instance.PlaySystemSE(0);


        //なまえ
        tamagoNameText.text = TamagoCanvas.s_TamagoCanvas.tamagoStatusPanel.tamagoNameList[tamagoNumber];
        //タマゴ画像
        tamagoImage.sprite = Resources.Load<Sprite>("TamagoImage/" + tamagoNumber);

        //測定数
        gotAmountText.text = "x " + SavableSingleton<SaveData>.Instance.tamagoData.tamagoGotList[tamagoNumber];



        //生物リスト
        List<int> thisTamagoMonsterList = new List<int>();
        // An egg's monsters are the table rows whose Rarity equals the egg number; their table
        // indices are kept in table order.
        for (int i = 0; i < TamagoCanvas.s_TamagoCanvas.monsterTable.All.Count; i++)
        {
            if (TamagoCanvas.s_TamagoCanvas.monsterTable.All[i].Rarity == tamagoNumber)
            {
                thisTamagoMonsterList.Add(i);
            }
        }

        // Slot i shows the i-th matching monster. With matches at indices 3, 7 and 9 and six
        // slots, slots 0 to 2 show them and slots 3 to 5 have their parent frames hidden. Matches
        // beyond the slot count are not shown.
        for (int i = 0; i < monsterImageList.Length; i++)
        {
            if(i < thisTamagoMonsterList.Count)
            {
                //table
                monsterImageList[i].sprite = Resources.Load<Sprite>(TamagoCanvas.s_TamagoCanvas.monsterTable.All[thisTamagoMonsterList[i]].Pass);
                monsterImageList[i].transform.parent.gameObject.SetActive(true);

                //saveMoster
                if(SavableSingleton<SaveData>.Instance.tamagoData.monsterGotList[thisTamagoMonsterList[i]] == 0)
                {
                    // A zero count in the save marks an uncaught monster, which is drawn as a
                    // black silhouette.
                    monsterImageList[i].color = Color.black;
                }
                else
                {
                    monsterImageList[i].color = Color.white;
                }

            }
            else
            {
                monsterImageList[i].transform.parent.gameObject.SetActive(false);
            }
        }

        gameObject.SetActive(true);
    }

    public void SelfClose()
    {
        SoundManager.Instance.PlaySystemSE(1);

        gameObject.SetActive(false);
    }
}
