/*
 * Egg pickup: on hero contact it records the egg rarity, rolls a monster of that rarity, seeds
 * successData.MonsterData with it, sets training mode, bumps the collection counters and saves,
 * then shows assistant dialogue whose close opens the end panel and hides the egg.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TamagoObject : MonoBehaviour
{

    //エディタから指定
    [SerializeField]
    private int rarity;
    [SerializeField]
    [Multiline]
    private string[] assistantSerifuList;
    [SerializeField]
    //出現率
    private float appearRate = 100f;

    void Start()
    {
        //出現率
        float roll = UnityEngine.Random.Range(0f, 100f);
        if (appearRate < roll)
        {
            Destroy(this.gameObject);
        }
    }

    //主人公と接触
    protected void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Hero")
        {
            HitedHero();

        }
    }

    protected virtual void HitedHero ()
    {
        SavableSingleton<SaveData>.Instance.tamagoData.nowGotTamago = rarity;
        SavableSingleton<SaveData>.Instance.tamagoData.nowGotMonster = SelectMosnter(rarity);
        SavableSingleton<SaveData>.Instance.successData.MonsterData = new Model.MonsterData(SavableSingleton<SaveData>.Instance.tamagoData.nowGotMonster);
        // Indexing All by the picked MonsterNumber requires each monster's number to equal its
        // position in the table.
        SavableSingleton<SaveData>.Instance.successData.MonsterData.Name = TamagoCanvas.s_TamagoCanvas.monsterTable.All[SavableSingleton<SaveData>.Instance.tamagoData.nowGotMonster].MonsterName;
        SavableSingleton<SaveData>.Instance.isTraining = true;

        //　タマゴ数追加
        SavableSingleton<SaveData>.Instance.tamagoData.tamagoGotList[rarity]++;
        // Like tamagoGotList with rarity above, this list is indexed by the monster number, so
        // both must be within bounds.
        SavableSingleton<SaveData>.Instance.tamagoData.monsterGotList[SavableSingleton<SaveData>.Instance.tamagoData.nowGotMonster]++;
        SavableSingleton<SaveData>.Instance.tamagoData.totalGotTamagoCount++;
        SavableSingleton<SaveData>.Instance.Save();



        Hero.s_hero.touchPoint.OpenSomeThingPanel();
        WindowControl.Instance.ShowWindowAndCharacter(CallBack, "ミーナ", "Assistant/01", assistantSerifuList);
    }

    private void CallBack ()
    {
        TamagoCanvas.s_TamagoCanvas.tamagoEndPanel.Init();

        gameObject.SetActive(false);
    }

    //selectmonster 選択する割合とか
    public static int SelectMosnter(int tamagoRarity)
    {
        // Candidate pool of monster numbers whose rarity equals tamagoRarity; each candidate is
        // equally likely.
        List<int> nayameList = new List<int>();

        //レア度が同じものをnayameListに追加
        for (int i = 0; i < TamagoCanvas.s_TamagoCanvas.monsterTable.All.Count; i++)
        {
            if (TamagoCanvas.s_TamagoCanvas.monsterTable.All[i].Rarity == tamagoRarity)
            {
                nayameList.Add(TamagoCanvas.s_TamagoCanvas.monsterTable.All[i].MonsterNumber);
            }
        }

        //エラー防止用
        if (nayameList.Count == 0)
        {
            // With no match, monster 0 is returned so the draw below never picks from an empty
            // list.
            nayameList.Add(0);
        }

        //リストのランダムで取る
        int number = UnityEngine.Random.Range(0, nayameList.Count);

        // E.g. rarities 1, 2, 1 with numbers 10, 11, 12 and rarity 1 give the pool 10 and 12;
        // Range(0, 2) returns 0 or 1.
        return nayameList[number];
    }


}
