/*
 * The single persisted save record, reached through SaveData.Instance; LitJson maps its public
 * fields, and the initializers here are the values a new save starts with.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using Model;

public class SaveData : SavableSingleton<SaveData>
{
    public int hogehoge;
    /// <summary>
    /// Left empty until ServerData first builds its data and generates an id.
    /// </summary>
    public string userId = string.Empty;
    public string userName = "名無し";
    public int restoreBoolInt;
    public int adsRemoveBoolInt;
    public int sendServerDataBoolInt;
    public int bgmVolume = 5;
    public int seVolume = 5;
    public int titleDouiBoolInt;
    public int titleYoyakuBoolInt;
    public int userRankPoint;
    public int battle;
    public int win;
    public int lose;
    public List<MonsterData> myMonsterList = new List<MonsterData>();
    public int[] trainingCnt = new int[7];

    public SuccessData successData = new SuccessData();

    public List<ItemMaster> haveKakinItemList = new List<ItemMaster>();
    public List<ItemMaster> haveTamagoItemList = new List<ItemMaster>();

    /// <summary>
    /// A new save starts with 30 crystals.
    /// </summary>
    public int crystal = 30;

    public HeroData heroData = new HeroData();
    public TamagoData tamagoData = new TamagoData();

    public bool isTraining;

    public int pvpSelectMonsterIndex;
    public int pvpTicket;
}
