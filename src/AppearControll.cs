/*
 * Hides this object on Awake unless the hero level calculated from save data lies between
 * appearRank inclusive and disappearRank exclusive.
 */
using UnityEngine;

public class AppearControll : MonoBehaviour
{
    //エディタから指定
    [SerializeField]
    private int appearRank;
    [SerializeField]
    private int disappearRank;

    public virtual void Awake()
    {
        int nowLevel = SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel();
        if (nowLevel < appearRank || nowLevel >= disappearRank)
        {
            this.gameObject.SetActive(false);
        }
    }
}
