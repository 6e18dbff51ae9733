/*
 * Shows the online ranking panel and fills it from the backend once per panel instance. Until data
 * has loaded, Init hides all rows and starts a two-step fetch: first the player's own rank, then,
 * only if that succeeds, the ranking list. The second callback writes the player's summary line,
 * fills rows in child order from the list, hides leftover rows and resizes the scroll content.
 * isRankingDataGot is set only after the list is fetched successfully, so a failure at either step
 * lets the next Init try again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RankingPanel : MonoBehaviour
{
    bool isRankingDataGot = false;

    public Text playerStatusText;
    public Transform contentParent;

/// <summary>
/// ランキングパネルの初期化
/// </summary>
    public void Init()
    {
        SoundManager.Instance.PlaySystemSE(0);
        this.gameObject.SetActive(true);
        if (isRankingDataGot == false)
        {
            //パネル開いたときに一回だけとってくる
            foreach (Transform child in contentParent)
            {
                // Rows stay hidden until they are filled, so a failed fetch shows an empty list
                // rather than stale rows.
                child.gameObject.SetActive(false);
            }
            StartCoroutine(BackendMaster.s_BackEndMaster.GetMyJyuniCoroutine(OnJyuniGetFinishedCoroutine));
            
        }
        
    }

/// <summary>
/// 順位データが取得できたら
/// </summary>
/// <param name="status"></param>
    public void OnJyuniGetFinishedCoroutine(int status)
    {
        // Any status other than Success ends the chain here without showing anything.
        if(status == (int)BackendMaster.ConnectStatus.Success)
        {
            //ランキングデータを取得する
            StartCoroutine(BackendMaster.s_BackEndMaster.GetRankingDataCoroutine(this.OnDataGetFinishedCoroutine));
        }
        else
        {
            //1.初期化完了していないかエラー
            //3.順位データが無い
        }
    }

/// <summary>
/// ランキングデータが取得できたら
/// </summary>
/// <param name="status"></param>
    public void OnDataGetFinishedCoroutine(int status)
    {
        if(status == (int)BackendMaster.ConnectStatus.Success)
        {
            //ランキングデータの取得完了
            isRankingDataGot = true;
            //1番上にセルフ
            this.playerStatusText.text = "ランク " + SavableSingleton<SaveData>.Instance.userRankPoint + "  " + BackendMaster.s_BackEndMaster.myJyuni + " 位";
        

            int count = 0;
            //ランキングデータを入れる
            foreach (Transform child in contentParent)
            {
                // The number of rows shown is the smaller of the child count and
                // rankingList.Length. For example, 20 child rows and 12 entries fill rows 1 to 12
                // and hide the other 8.
                if (count < BackendMaster.s_BackEndMaster.rankingList.Length)
                {
                    child.GetComponent<RankingContent>().ContentInit(count + 1, BackendMaster.s_BackEndMaster.rankingList[count]);
                    count++;
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }

            //子のサイズに応じてスクロール範囲を決める
            this.SetParentHeight(BackendMaster.s_BackEndMaster.rankingList.Length);
        }
        else
        {
            //1.初期化完了していないかエラー
            //2.ランキングデータが無い
        }
        
    }

    /// <summary>
    /// このパネルを閉じる
    /// </summary>
    public void SelfClose()
    {
        SoundManager.Instance.PlaySystemSE(1);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// With 8 or more rows, sets the content height to 47 per row plus 5; for example, 10 rows give
    /// 475. With fewer than 8 rows the existing height is kept.
    /// </summary>
    private void SetParentHeight(int rowCount)
    {
        Vector2 size = contentParent.GetComponent<RectTransform>().sizeDelta;
        if (rowCount >= 8)
        {
            contentParent.GetComponent<RectTransform>().sizeDelta = new Vector2(size.x, 47 * rowCount + 5);
        }
    }
}
