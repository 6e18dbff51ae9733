/*
 * Persistent singleton that talks to the game server through coroutines. It fetches or posts the
 * player's data, fetches opponent lists and rankings, and reports ConnectStatus values as ints to
 * a callback. Fetched data is kept in the public fields taisenDataList, rankingList and myJyuni
 * for callers to read once the callback runs. Only network-level failures give NoConnect; an HTTP
 * error response still goes through the body checks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Events;
using LitJson;
using System;
using Model;

public class BackendMaster : MonoBehaviour
{
    public static BackendMaster s_BackEndMaster;

    string newmydata_post = "https://game-server.example/PokeFarm/newmydata_post.php";
    string mydata_post = "https://game-server.example/PokeFarm/mydata_post.php";
    string mydata_get = "https://game-server.example/PokeFarm/mydata_get.php";
    string taisendata_get = "https://game-server.example/PokeFarm/taisendata_get.php";
    string rankingdata_get = "https://game-server.example/PokeFarm/rankingdata_get.php";
    string myRanking_get = "https://game-server.example/PokeFarm/myRanking_get2.php";

    /// <summary>
    /// Sent as the version query parameter on the player and opponent fetches.
    /// </summary>
    public static readonly int VERSION_CODE = 1;

    /// <summary>
    /// The values the coroutines pass to their callbacks.
    /// </summary>
    public enum ConnectStatus
    {
        NoConnect = 0,
        NoData = 1,
        Success = 2,
    }

    [HideInInspector]
    public Model.ServerData[] taisenDataList; 
    [HideInInspector]
    public Model.ServerData[] rankingList;
    [HideInInspector]
    public int myJyuni = 0;

    private void Awake()
    {
        // A second instance destroys its own object, so the first one keeps s_BackEndMaster across
        // scene loads.
        if (s_BackEndMaster != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);

            s_BackEndMaster = this;
        }

    }

    public IEnumerator GetMyDataCoroutine(UnityAction<int> callback)
    {
        UnityWebRequest request = UnityWebRequest.Get(mydata_get + "?uid=" + SavableSingleton<SaveData>.Instance.userId + "&version=" + VERSION_CODE);

        yield return request.SendWebRequest();
        if (request.isNetworkError)
        {
            callback((int)ConnectStatus.NoConnect);
        }
        else
        {
            // A body of exactly the text "null" means NoData; any other body counts as Success
            // without being parsed.
            if(request.downloadHandler.text == "null")
            {
                callback((int)ConnectStatus.NoData);
            }
            else
            {
                callback((int)ConnectStatus.Success);
            }      
        }
    }

    /// <summary>
    /// Posts every ServerData field as a form, with monsterData flattened to a string by
    /// StringConverter. Success is reported whenever the request got through, without reading the
    /// response.
    /// </summary>
    public IEnumerator NewMyDataCoroutine(Model.ServerData s, UnityAction<int> callback)
    {
        WWWForm form = new WWWForm();
        form.AddField("uid", s.uid);
        form.AddField("name", s.name);
        form.AddField("userRank", s.int_userRank);
        form.AddField("userRankPoint", s.int_userRankPoint);
        form.AddField("crystal", s.int_crystal);
        form.AddField("battle", s.int_battle);
        form.AddField("win", s.int_win);
        form.AddField("lose", s.int_lose);
        form.AddField("version", s.int_version);
        form.AddField("monsterData", new StringConverter().MonsterdataToString(s._monsterData));


        using (UnityWebRequest www = UnityWebRequest.Post(newmydata_post, form))
        {
            // The using block disposes the request only after the callback has run.
            yield return www.SendWebRequest();

            if (www.isNetworkError)
            {
                callback((int)ConnectStatus.NoConnect);
            }
            else
            {
                callback((int)ConnectStatus.Success);
            }
        }
    }


    /// <summary>
    /// Same form as NewMyDataCoroutine, sent to the mydata_post address instead.
    /// </summary>
    public IEnumerator PostMyDataCoroutine(Model.ServerData s, UnityAction<int> callback)
    {
        WWWForm form = new WWWForm();
        form.AddField("uid", s.uid);
        form.AddField("name", s.name);
        form.AddField("userRank", s.int_userRank);
        form.AddField("userRankPoint", s.int_userRankPoint);
        form.AddField("crystal", s.int_crystal);
        form.AddField("battle", s.int_battle);
        form.AddField("win", s.int_win);
        form.AddField("lose", s.int_lose);
        form.AddField("version", s.int_version);
        form.AddField("monsterData", new StringConverter().MonsterdataToString(s._monsterData));


        using (UnityWebRequest www = UnityWebRequest.Post(mydata_post, form))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError)
            {
                callback((int)ConnectStatus.NoConnect);
            }
            else
            {
                callback((int)ConnectStatus.Success);
            }
        }

    }

    public IEnumerator GetTaisenDataCoroutine(UnityAction<int> callback)
    {
        // Opponents are searched within 100 rank points either way, e.g. 1500 points gives min
        // 1400 and max 1600, with the player's own id passed as myid.
        int min = SavableSingleton<SaveData>.Instance.userRankPoint - 100;
        int max = SavableSingleton<SaveData>.Instance.userRankPoint + 100;
        //ランクポイントで検索したい
        UnityWebRequest request = UnityWebRequest.Get(taisendata_get + "?min=" + min + "&max=" + max + "&myid=" + SavableSingleton<SaveData>.Instance.userId + "&version=" + VERSION_CODE);

        yield return request.SendWebRequest();
        if (request.isNetworkError)
        {
            callback((int)ConnectStatus.NoConnect);
        }
        else
        {
            if (request.downloadHandler.text == "null")
            {
                callback((int)ConnectStatus.NoData);
            }
            else
            {
                // LitJson parses the body into a ServerData array, replacing any earlier list.
                taisenDataList = JsonMapper.ToObject<ServerData[]>(request.downloadHandler.text);

                // A list of two or fewer opponents is still stored but reported as NoData.
                if (taisenDataList.Length <= 2)
                {
                    callback((int)ConnectStatus.NoData);
                }
                else
                {
                    callback((int)ConnectStatus.Success);
                }
            }
        }
    }

    public IEnumerator GetAllTaisenDataCoroutine(UnityAction<int> callback)
    {
        // Same search, but from 0 up to 100 above the player's points, and with no minimum list
        // length.
        int min = 0;
        int max = SavableSingleton<SaveData>.Instance.userRankPoint + 100;
        //ランクポイントで検索したい
        UnityWebRequest request = UnityWebRequest.Get(taisendata_get + "?min=" + min + "&max=" + max + "&myid=" + SavableSingleton<SaveData>.Instance.userId + "&version=" + VERSION_CODE);

        yield return request.SendWebRequest();
        if (request.isNetworkError)
        {
            callback((int)ConnectStatus.NoConnect);
        }
        else
        {
            if (request.downloadHandler.text == "null")
            {
                callback((int)ConnectStatus.NoData);
            }
            else
            {
                taisenDataList = JsonMapper.ToObject<ServerData[]>(request.downloadHandler.text);

                callback((int)ConnectStatus.Success);
            }
        }
    }

    public IEnumerator GetMyJyuniCoroutine(UnityAction<int> callback)
    {
        //ここで自分が何位かを取る。

        UnityWebRequest request = UnityWebRequest.Get(myRanking_get + "?are=" + SavableSingleton<SaveData>.Instance.userRankPoint);

        yield return request.SendWebRequest();
        if (request.isNetworkError)
        {
            callback((int)ConnectStatus.NoConnect);
        }
        else
        {
            //int型が届いてることが前提かつ、正の数前提
            myJyuni = Convert.ToInt32(request.downloadHandler.text);
            // The body must be integer text; non-numeric text makes Convert.ToInt32 throw, and the
            // callback never runs. One is added to the returned number before it is kept, e.g. 0
            // becomes 1.
            myJyuni++;
            callback((int)ConnectStatus.Success);



        }

    }

    public IEnumerator GetRankingDataCoroutine(UnityAction<int> callback)
    {
        UnityWebRequest request = UnityWebRequest.Get(rankingdata_get);

        yield return request.SendWebRequest();
        if (request.isNetworkError)
        {
            callback((int)ConnectStatus.NoConnect);
        }
        else
        {
            // There is no "null" check here. Each entry gets SetIntegerData before the callback,
            // which the opponent lists do not get.
            rankingList = LitJson.JsonMapper.ToObject<ServerData[]>(request.downloadHandler.text);
            foreach(ServerData s in rankingList)
            {
                s.SetIntegerData();
            }
            callback((int)ConnectStatus.Success);
        }
    }
}
