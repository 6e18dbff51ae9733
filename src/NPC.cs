/*
 * Base for talking NPCs: Awake hides the NPC outside its hero-level window, loads its sprite sheet
 * and sets the default facing; a hero collision turns it toward the hero and calls the overridable
 * HitedHero, which pauses input and shows the talk window until Callback clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPC : MonoBehaviour
{
    //エディタに表示されるのでしようがしまいが把握しやすい
    [SerializeField]
    public int appearRank;    //表示ランク
    [SerializeField]
    public int disappearRank;
    [SerializeField]
    public string npcName = "***";     //名前前の表示
    [SerializeField]
    public string npcImageName;   //使画像名前
    [SerializeField]
    public int defaultStateNumber;

    [SerializeField]
    [Multiline]
    public string[] normalTalkList;    //通常会話


    protected bool isHitedHero;                              //主人公ヒット

    //NPCの画像
    protected SpriteRenderer sp;                            //NPC
    protected int spriteNum;                             //画像番号
    protected Sprite[] charaImageList = new Sprite[12];      //キャラ画像リスト

    //スプライト切り替え
    protected readonly int[] intList = { 1, 0, 1, 2 };                          //平均になるよう
    protected int stateNumber;
    protected int boolInt;

    //キャラ画像や情報
    protected string imagePassName = "NPC/";

    public virtual void Awake ()
    {
        //初期化
        int nowLevel = SavableSingleton<SaveData>.Instance.heroData.CalcHeroLevel();
        // Visible only for appearRank ≤ level < disappearRank; e.g. 3 and 10 show it at levels 3
        // to 9, and a disappearRank not above appearRank hides it at every level.
        if (nowLevel < appearRank || nowLevel >= disappearRank)
        {
            this.gameObject.SetActive(false);
        }

        //必ず読み込める画像にする
        //名前があるのならば画像をロード
        sp = transform.Find("NPCImage").GetComponent<SpriteRenderer>();
        // An empty image name falls back to a default sheet name so the load below still has a
        // path.
        if (npcImageName == string.Empty)
        {
            npcImageName = "001";
        }
        // Changer indexes up to 9 + 2 = 11, so the loaded sheet must hold at least twelve sprites,
        // in blocks of three per facing.
        charaImageList = Resources.LoadAll<Sprite>(imagePassName + npcImageName);

        //NPC格納
        Init();
    }

    private void Init()
    {
        stateNumber = defaultStateNumber;
        
    }

    //ボタンがないやつ（会話のあとNPCが動いて場所変えたりイベント入る）
    //UI開いてない時のみ
    public virtual void HitedHero()
    {
        Hero.s_hero.touchPoint.OpenSomeThingPanel();
        WindowControl.Instance.ShowWindowAndCharacter(Callback, npcName, "NPCFull/" + npcImageName, normalTalkList);

    }

    public void Callback()
    {
        TamagoCanvas.isSomeThingPanelOpen = false;

    }

    //衝突したときにメソッド起動
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Hero")
        {
            //主人公との角度
            float angle = GetAim(transform.position, Hero.s_hero.transform.position);

            //右下、左下
            if (angle < -45f && angle > -135f)
            {
                // Atan2 gives -180 to 180 degrees; each angle falls in exactly one branch, with
                // exact ±45 going to 9 and exact ±135 going to 6.
                stateNumber = 3;
            }
            else if (angle <= -135f || angle >= 135f)
            {
                stateNumber = 6;
            }
            else if (angle > 45f && angle < 135f)
            {
                stateNumber = 0;
            }
            else if (angle <= 45f && angle >= -45f)
            {
                stateNumber = 9;
            }

            HitedHero();
        }
    }
    
    /// 2点間の角度取得
    /// AtanでのRadianとDegreeの変換込
    /// <param name="p1">基準となる座標</param>
    /// <param name="p2">対象となる座標</param>
    /// <returns>2点間の角度</returns>
    public float GetAim(Vector2 p1, Vector2 p2)
    {
        float dx = p2.x - p1.x;
        float dy = p2.y - p1.y;
        float rad = Mathf.Atan2(dy, dx);
        return rad * Mathf.Rad2Deg;
    }

    public void Changer()
    {
        // stateNumber picks the facing block and intList adds 1, 0, 1, 2 over four calls; e.g.
        // stateNumber 6 shows sprites 7, 6, 7, 8.
        sp.sprite = charaImageList[intList[spriteNum] + stateNumber];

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
