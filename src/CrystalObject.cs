/*
 * Pickup that may vanish at Start by chance and, when the hero touches it, pauses input, shows a
 * gain message, adds amount to saved crystals and destroys itself.
 */
using UnityEngine;

public class CrystalObject : MonoBehaviour
{
    //エディタから指定
    [SerializeField]
    private int amount;
    [SerializeField]
    //出現率
    private float appearRate = 10f;

    void Start()
    {
        //出現率
        float roll = Random.Range(0f, 100f);
        // The float roll spans 0 to 100 inclusive, so the default rate of 10 keeps the object only
        // on rolls up to 10.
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
            WindowControl.Instance.ShowWindow(Callback, new string[] { "魔光石 + " + amount + " 獲得！" });
            SavableSingleton<SaveData>.Instance.crystal += amount;
            Destroy(this.gameObject);
        }
    }

    public void Callback ()
    {
        TamagoCanvas.isSomeThingPanelOpen = false;
    }

}
