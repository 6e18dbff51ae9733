/*
 * Sprite holder for a fixed NPC; each Changer call shows the next frame of a four-step cycle from
 * charaImageList.
 */
using UnityEngine;

public class KoteiNPC : MonoBehaviour
{
    //NPCの画像
    public SpriteRenderer sp;                            //NPC
    protected int spriteNum;                             //画像番号
    public Sprite[] charaImageList = new Sprite[4];      //キャラ画像リスト

    //スプライト切り替え
    protected readonly int[] intList = { 1, 0, 1, 2 };                          //平均になるよう

    //キャラ画像や情報
    protected string imagePassName = "NPC/";

    //スプライト画像切り替え
    public void Changer()
    {
        // Frames go 1, 0, 1, 2 over four calls, so only the first three sprites appear.
        sp.sprite = charaImageList[intList[spriteNum]];

        if (spriteNum < 3)
        {
            spriteNum++;
        }
        else
        {
            spriteNum = 0;
        }
    }

}
