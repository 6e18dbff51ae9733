/*
 * Fills one ranking row with its rank, player name, rank points and monster sprite, and tints the
 * row red or white depending on whether its uid matches the saved userId. The row is activated at
 * the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingContent : MonoBehaviour
{
    [SerializeField]
    Text jyuniText;
    [SerializeField]
    Text nameText;
    [SerializeField]
    Text rankText;
    [SerializeField]
    Image monsterImage;

    /// <summary>
    /// 初期化する
    /// </summary>
    /// <param name="jyuni">順位</param>
    /// <param name="rankingData">ランキングデータ</param>
    public void ContentInit(int jyuni,Model.ServerData rankingData)
    {
        // jyuni is 1-based as RankingPanel passes it; for example, the first list entry shows 1
        // followed by the rank suffix.
        this.jyuniText.text = jyuni + "位";
        this.nameText.text = rankingData.name;
        this.rankText.text = rankingData.userRankPoint;
        
        // Pass is a Resources path. If no sprite loads from that path, the sprite is set to null.
        this.monsterImage.sprite = Resources.Load<Sprite>(rankingData._monsterData.Pass);

        if(SavableSingleton<SaveData>.Instance.userId == rankingData.uid)
        {
            //自分のランキングなら背景赤
            this.gameObject.GetComponent<Image>().color = new Color32(255, 50, 50, 255);
        }
        else
        {
            //そうでなければ背景白
            this.gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        // Activation comes last because RankingPanel hides every row before fetching, and only the
        // rows filled here become visible again.
        this.gameObject.SetActive(true);
    }
}
