/*
 * Fills a monster status card from server data: player rank line, name, monster sprite and name,
 * then seven stats as text plus bars whose horizontal scale is the stat over its maximum constant.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterStatusSet : MonoBehaviour
{
    [SerializeField]
    Text userRank;
    [SerializeField]
    Text userName;
    [SerializeField]
    Text monsterName;
    [SerializeField]
    Image monsterBGImage;
    [SerializeField]
    Image monsterImage;
    [SerializeField]
    RectTransform[] barList;
    [SerializeField]
    Text[] statusList;


    public void StatusInit (Model.ServerData serverData)
    {
        //プレイヤーランク
        if (TaisenManeger.isPvP)
        {
            // PvP mode shows rank points with an R prefix; otherwise userRank is shown as a level.
            userRank.text = "R: " + serverData.userRankPoint;
        }
        else
        {
            userRank.text = "Lv: " + serverData.userRank;
        }
        
        // Concatenating with an empty string turns a null name into empty text.
        userName.text = "" + serverData.name;


        //Monster名
        monsterImage.sprite = monsterBGImage.sprite = Resources.Load<Sprite>(serverData._monsterData.Pass);
        monsterName.text = serverData._monsterData.Name;

        //ステータス
        statusList[0].text = serverData._monsterData.Hp.ToString();
        // statusList and barList must each hold at least seven entries, filled in the order Hp,
        // Atk, Def, Speed, Wis, Acc, Eva.
        statusList[1].text = serverData._monsterData.Atk.ToString();
        statusList[2].text = serverData._monsterData.Def.ToString();
        statusList[3].text = serverData._monsterData.Speed.ToString();
        statusList[4].text = serverData._monsterData.Wis.ToString();
        statusList[5].text = serverData._monsterData.Acc.ToString();
        statusList[6].text = serverData._monsterData.Eva.ToString();

        //バー
        barList[0].localScale = new Vector3(serverData._monsterData.Hp / (float)Model.ConstData.MAXHP, 1);
        // The float cast avoids integer division; e.g. Atk 300 against a max of 600 gives x scale
        // 0.5 instead of 0, while y stays 1.
        barList[1].localScale = new Vector3(serverData._monsterData.Atk / (float)Model.ConstData.MAXATK, 1);
        barList[2].localScale = new Vector3(serverData._monsterData.Def / (float)Model.ConstData.MAXDIF, 1);
        barList[3].localScale = new Vector3(serverData._monsterData.Speed / (float)Model.ConstData.MAXSPEED, 1);
        barList[4].localScale = new Vector3(serverData._monsterData.Wis / (float)Model.ConstData.MAXWIS, 1);
        barList[5].localScale = new Vector3(serverData._monsterData.Acc / (float)Model.ConstData.MAXACC, 1);
        barList[6].localScale = new Vector3(serverData._monsterData.Eva / (float)Model.ConstData.MAXEVA, 1);

    }

}
