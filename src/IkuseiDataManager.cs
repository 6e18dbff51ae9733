/*
 * Holds training-scene state that several screens share, in one instance created on first access:
 * three GameObject lists, server data, the selected training and monster numbers, the last
 * training result text and flag, and a player level-up flag. Nothing here is written to SaveData,
 * so the values last only while the game runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Model;

public class IkuseiDataManager
{
    private static IkuseiDataManager instance;

    /// <summary>
    /// The lists start empty rather than null, but their setters can replace them.
    /// </summary>
    List<GameObject> ikuseizumiMonsterList = new List<GameObject>();
    List<GameObject> skillButtonList = new List<GameObject>();
    List<GameObject> wazaButtonList = new List<GameObject>();
    List<ServerData> serverDatas = new List<ServerData>();
    private ServerData myServerData;
    private int trainingSelectNo;
    private string[] trainingResultText;
    private bool trainingResult;
    private bool isPlayerLvUP;
    int selectMonsterNo;

    public static IkuseiDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new IkuseiDataManager();
            }
            return instance;
        }
    }

    public List<GameObject> IkuseizumiMonsterList
    { get => ikuseizumiMonsterList; set => ikuseizumiMonsterList = value; }
    public int SelectMonsterNo { get => selectMonsterNo; set => selectMonsterNo = value; }
    public List<GameObject> SkillButtonList
    { get => skillButtonList; set => skillButtonList = value; }
    public List<GameObject> WazaButtonList
    { get => wazaButtonList; set => wazaButtonList = value; }
    public List<ServerData> ServerDatas
    { get => serverDatas; set => serverDatas = value; }
    public ServerData MyServerData
    { get => myServerData; set => myServerData = value; }
    public int TrainingSelectNo
    { get => trainingSelectNo; set => trainingSelectNo = value; }
    public string[] TrainingResultText
    { get => trainingResultText; set => trainingResultText = value; }
    public bool TrainingResult
    { get => trainingResult; set => trainingResult = value; }
    /// <summary>
    /// CharaTalkManager.TounamentTalk reads this flag and resets it after showing the level-up
    /// lines, so each level-up is announced once.
    /// </summary>
    public bool IsPlayerLvUP { get => isPlayerLvUP; set => isPlayerLvUP = value; }
}
