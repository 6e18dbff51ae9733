using UnityEngine;

using DG.Tweening;

/// <summary>
/// Plain save data for the egg hunt: the remaining walk steps, the last egg and monster obtained
/// with the gold earned, and per-index counts of eggs and monsters collected.
/// </summary>
public class TamagoData
{
    public float walkLimit = 100;

    public int gotGold;
    public int totalGotTamagoCount;
    public int nowGotTamago;
    public int nowGotMonster;

    public int[] tamagoGotList = new int[100];
    public int[] monsterGotList = new int[200];
    public int[] firstPlayNumberList = new int[20];

    //0なら見せてない1ならみせた2..
    public int reviewBoolInt;

}        
