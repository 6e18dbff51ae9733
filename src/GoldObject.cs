/*
 * Gold pickup that may remove itself at Start by chance and, on hero contact, pauses input, shows
 * a message, adds amount to tamagoData.gotGold, plays a sound and destroys itself.
 */
using UnityEngine;

public class GoldObject : MonoBehaviour
{
    //エディタから指定
    [SerializeField]
    private int amount;
    [SerializeField]
    //出現率
    private float appearRate = 100f;

    void Start()
    {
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
            WindowControl.Instance.ShowWindow(Callback , new string[] { "ゴールド + " + amount + " 獲得！" });
            // This credits tamagoData.gotGold, not successData.Money, so the gain lands in a
            // separate saved counter.
            SavableSingleton<SaveData>.Instance.tamagoData.gotGold += amount;
            SoundManager.Instance.PlaySystemSE(3);
            Destroy(this.gameObject);
        }
    }

    public void Callback()
    {
        TamagoCanvas.isSomeThingPanelOpen = false;
    }

}
