using System.Collections.Generic;
using Model;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Ikusei scene's shop. Two lists share one panel: the normal shop (rows of the item table whose
/// Shop is neither empty nor "課金", priced in money G from successData.Money) and the crystal shop
/// (rows whose Shop is "課金", priced in crystals). ForcusSwitchng flips between them. Bought items
/// are added to successData.HaveItemIDList; an item already held only has its Count raised.
/// </summary>
public class ShopManager : MonoBehaviour
{
    const string CrystalShop = "課金";
    const int MaxBuyCount = 99;

    static ShopManager instance;
    public static ShopManager Instance { get { return instance; } }

    /// <summary>
    /// Every row of the item table, loaded once by ManagerInit.
    /// </summary>
    static List<ItemMaster> shopItems;

    /// <summary>
    /// 商品ボタンを並べる親
    /// </summary>
    [SerializeField]
    GameObject shopContent;

    /// <summary>
    /// 選択中の商品名
    /// </summary>
    [SerializeField]
    Text itemNameText;

    /// <summary>
    /// 選択中の商品の説明と所持数
    /// </summary>
    [SerializeField]
    Text descriptionText;

    /// <summary>
    /// 購入する個数
    /// </summary>
    [SerializeField]
    Text countText;

    /// <summary>
    /// 購入する合計金額
    /// </summary>
    [SerializeField]
    Text priceText;

    /// <summary>
    /// 所持金（通常ショップ）または所持魔光石（結晶ショップ）
    /// </summary>
    [SerializeField]
    Text haveText;

    /// <summary>
    /// 今どちらのショップかを出す
    /// </summary>
    [SerializeField]
    Text shopNameText;

    [SerializeField]
    Button buyButton;

    bool isCrystalShop;
    readonly List<ItemMaster> dispItems = new List<ItemMaster>();
    readonly List<GameObject> buttonList = new List<GameObject>();
    int selectNo = -1;
    int buyCount = 1;

    /// <summary>
    /// ショップデータのリソースロード. Called by TamagoCanvas, and by Awake when the Ikusei scene
    /// starts without it (a resumed save).
    /// </summary>
    public static void ManagerInit()
    {
        ItemDataTable table = new ItemDataTable();
        table.Load();
        shopItems = table.All;
    }

    void Awake()
    {
        instance = this;
        if (shopItems == null)
        {
            ManagerInit();
        }
    }

    /// <summary>
    /// Opens the shop on the normal list with nothing selected.
    /// </summary>
    public void ShopDispResset()
    {
        isCrystalShop = false;
        ShopInit();
        MakeList();
    }

    /// <summary>
    /// Switches between the normal and the crystal shop.
    /// </summary>
    public void ForcusSwitchng()
    {
        isCrystalShop = !isCrystalShop;
        ShopInit();
        MakeList();
    }

    /// <summary>
    /// Clears the rows, the selection and the texts.
    /// </summary>
    public void ShopInit()
    {
        foreach (GameObject button in buttonList)
        {
            Destroy(button);
        }
        buttonList.Clear();
        dispItems.Clear();
        selectNo = -1;
        buyCount = 1;
        itemNameText.text = string.Empty;
        descriptionText.text = string.Empty;
        countText.text = string.Empty;
        priceText.text = string.Empty;
        haveText.text = string.Empty;
        shopNameText.text = string.Empty;
        buyButton.interactable = false;
    }

    private void MakeList()
    {
        shopNameText.text = isCrystalShop ? "魔光石ショップ" : "ショップ";
        HaveTextUpdate();

        foreach (ItemMaster item in shopItems)
        {
            if (!IsInThisShop(item))
            {
                continue;
            }
            // Per-iteration copy so each listener keeps its own index; button i is dispItems[i].
            int tmp = dispItems.Count;
            dispItems.Add(item);

            GameObject button = Instantiate(IkuseiUIManager.Instance.ItemPrefab);
            button.GetComponent<Button>().onClick.AddListener(() => ButtonTapManager.Instance.ItemSelect(tmp));
            button.transform.Find("ItemName").GetComponent<Text>().text = item.ItemName;
            button.transform.Find("ItemMoney").GetComponent<Text>().text = PriceLabel(item.Price);
            button.transform.Find("ImageBG/Image").GetComponent<Image>().sprite = Resources.Load<Sprite>(item.Pass);
            button.transform.SetParent(shopContent.transform, false);
            buttonList.Add(button);
        }

        if (dispItems.Count == 0)
        {
            descriptionText.text = "販売中のアイテムはありません。";
        }
    }

    private bool IsInThisShop(ItemMaster item)
    {
        if (isCrystalShop)
        {
            return item.Shop == CrystalShop;
        }
        return !string.IsNullOrEmpty(item.Shop) && item.Shop != CrystalShop;
    }

    /// <summary>
    /// Shows one item; the disabled button marks the selection. The count starts again at 1.
    /// </summary>
    public void ItemSelect(int itemNo)
    {
        if (itemNo < 0 || itemNo >= dispItems.Count)
        {
            return;
        }
        if (selectNo >= 0)
        {
            buttonList[selectNo].GetComponent<Button>().interactable = true;
        }
        buttonList[itemNo].GetComponent<Button>().interactable = false;
        selectNo = itemNo;
        buyCount = 1;

        ItemMaster item = dispItems[itemNo];
        itemNameText.text = item.ItemName;
        descriptionText.text = item.ItemDescription + "\n所持数: " + HaveCount(item.ItemNumber);
        buyButton.interactable = true;
        CountTextUpdate();
    }

    /// <summary>
    /// Raises (or with a negative argument lowers) the number to buy, kept within 1..99.
    /// </summary>
    public void ItemCountUP(int i)
    {
        if (selectNo < 0)
        {
            return;
        }
        buyCount = Mathf.Clamp(buyCount + i, 1, MaxBuyCount);
        CountTextUpdate();
    }

    /// <summary>
    /// Buys the selected item buyCount times if the money (or crystals) suffice.
    /// </summary>
    public void Buy()
    {
        if (selectNo < 0)
        {
            return;
        }
        ItemMaster item = dispItems[selectNo];
        int total = item.Price * buyCount;
        SaveData save = SavableSingleton<SaveData>.Instance;

        if (isCrystalShop)
        {
            if (save.crystal < total)
            {
                WindowControl.Instance.ShowWindowAndCharacter(null, "ミーナ", "Assistant/01", "うぅ...。魔光石が足りないみたいです...。");
                return;
            }
            save.crystal -= total;
        }
        else
        {
            if (save.successData.Money < total)
            {
                WindowControl.Instance.ShowWindow(null, "お金が足りません。");
                return;
            }
            save.successData.Money -= total;
        }

        AddItem(save.successData.HaveItemIDList, item, buyCount);
        save.Save();

        WindowControl.Instance.ShowWindow(null, item.ItemName + "を" + buyCount + "個購入しました。");
        HaveTextUpdate();
        IkuseiUIManager.Instance.IkuseiUiUpdate();
        descriptionText.text = item.ItemDescription + "\n所持数: " + HaveCount(item.ItemNumber);
    }

    /// <summary>
    /// Adds count pieces of the item: a held entry with the same ItemNumber gets its Count raised,
    /// otherwise a copy of the table row is added, so the table row itself is never changed.
    /// </summary>
    private static void AddItem(List<ItemMaster> haveList, ItemMaster item, int count)
    {
        foreach (ItemMaster have in haveList)
        {
            if (have.ItemNumber == item.ItemNumber)
            {
                have.Count += count;
                return;
            }
        }
        haveList.Add(new ItemMaster
        {
            ItemNumber = item.ItemNumber,
            ItemName = item.ItemName,
            ItemDescription = item.ItemDescription,
            Kind = item.Kind,
            UpKind = item.UpKind,
            UpValue = item.UpValue,
            DownKind = item.DownKind,
            Downvalue = item.Downvalue,
            Turn = item.Turn,
            Price = item.Price,
            Pass = item.Pass,
            Shop = item.Shop,
            Count = count,
        });
    }

    private static int HaveCount(int itemNumber)
    {
        foreach (ItemMaster have in SavableSingleton<SaveData>.Instance.successData.HaveItemIDList)
        {
            if (have.ItemNumber == itemNumber)
            {
                return have.Count;
            }
        }
        return 0;
    }

    private void CountTextUpdate()
    {
        countText.text = buyCount + "個";
        priceText.text = PriceLabel(dispItems[selectNo].Price * buyCount);
    }

    private void HaveTextUpdate()
    {
        haveText.text = isCrystalShop
            ? "魔光石 x " + SavableSingleton<SaveData>.Instance.crystal
            : SavableSingleton<SaveData>.Instance.successData.Money + "G";
    }

    private string PriceLabel(int price)
    {
        return isCrystalShop ? "魔光石 x " + price : price + "G";
    }
}
