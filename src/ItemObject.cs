/*
 * Item pickup that resolves its master item by itemNumber, shows that item's sprite, may vanish by
 * chance and, on hero contact, adds one to the saved owned count of that item, saves and destroys
 * itself.
 */
using UnityEngine;

public class ItemObject : MonoBehaviour
{

    //エディタから指定
    [SerializeField]
    private int itemNumber;
    [SerializeField]
    SpriteRenderer sp;
    ItemMaster myItem;
    [SerializeField]
    //出現率
    private float appearRate = 100f;

    void Start()
    {
        // itemNumber indexes the canvas item list, so it must be within bounds; myItem is reused
        // for the message on contact.
        myItem = TamagoCanvas.s_TamagoCanvas.itemList[itemNumber];
        sp.sprite = Resources.Load<Sprite>(myItem.Pass);

        //出現率
        float roll = Random.Range(0f, 100f);
        if (appearRate < roll)
        {
            Destroy(this.gameObject);
        }
    }

    //主人公と接触
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Hero")
        {
            Hero.s_hero.touchPoint.OpenSomeThingPanel();
            WindowControl.Instance.ShowWindow(Callback, new string[] { myItem.ItemName + " を獲得！" });


            //アイテム追加
            //所持品のcountを個数分増やす
            int index = 0;
            // The linear search leaves index at the matching entry, or at Count when nothing
            // matches.
            foreach (var item in SavableSingleton<SaveData>.Instance.haveKakinItemList)
            {
                if (item.ItemNumber == TamagoCanvas.s_TamagoCanvas.itemList[itemNumber].ItemNumber)
                {
                    break;
                }
                index++;
            }

            //まだ所持品になかった場合
            if (index >= SavableSingleton<SaveData>.Instance.haveKakinItemList.Count)
            {
                // Appending puts the new entry at exactly the old Count, so the increment below
                // hits it; e.g. with three owned items and no match, index 3 is the new entry.
                SavableSingleton<SaveData>.Instance.haveKakinItemList.Add(TamagoCanvas.s_TamagoCanvas.itemList[itemNumber]);
            }
            //アイテム数追加、保存
            SavableSingleton<SaveData>.Instance.haveKakinItemList[index].Count++;
            SavableSingleton<SaveData>.Instance.Save();

            SoundManager.Instance.PlaySystemSE(3);
            //オブジェクト破棄
            Destroy(this.gameObject);
        }
    }

    public void Callback()
    {
        TamagoCanvas.isSomeThingPanelOpen = false;
    }
}
