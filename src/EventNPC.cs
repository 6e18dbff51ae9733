/*
 * NPC variant that, after the base level check, survives Start only with appearRate probability;
 * touching the hero shows its talk with Yes/No buttons, and Yes tears down persistent objects and
 * loads a randomly chosen event.
 */
using UnityEngine;

public class EventNPC : NPC
{

    [SerializeField]
    public int[] eventIDList;

    [SerializeField]
    //出現率
    private float appearRate = 10f;

    void Start()
    {
        //出現率
        float roll = Random.Range(0f, 100f);
        if (appearRate < roll)
        {
            Destroy(this.gameObject);
        }
    }

    public override void HitedHero()
    {
        Hero.s_hero.touchPoint.OpenSomeThingPanel();
        WindowControl.Instance.ShowWindowAndCharacter(null, npcName, "NPCFull/" + npcImageName, normalTalkList);
        WindowControl.Instance.SetButton(CallbackYes, CallbackNo);
    }

    public void CallbackYes ()
    {
        //消滅
        TamagoCanvas.s_TamagoCanvas.DestroyOfDontDestroyObjects();

        //抽選・遷移
        int i = Random.Range(0, eventIDList.Length);
        // eventIDList needs at least one entry; the index drawn above gives each ID an equal
        // chance.
        EventLoader.Instance.EventLoad(eventIDList[i]);

        TamagoCanvas.isSomeThingPanelOpen = false;

    }

    public void CallbackNo ()
    {
        TamagoCanvas.isSomeThingPanelOpen = false;

    }

    

}
