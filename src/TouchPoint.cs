/*
 * Tap-to-move hero controller: LateUpdate turns a held mouse button into a world target, marker
 * and facing; FixedUpdate moves toward it while no panel is open and no collision has stopped it,
 * and keeps the camera on cameraPoint. isHited halts walking until the next tap,
 * OpenSomeThingPanel freezes input and clears the target, and Init must run before clicks or
 * Changer since it sets the sprite renderer and marker.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TouchPoint : MonoBehaviour
{

    public GameObject nextPointPrefab;
    public static GameObject nextPointObject;

    public static bool isHeroWalking = false;

    public Transform cameraPoint;

    private Vector2 vec;
    public static Vector2 s_clickVec;

    private float speed = 6f;

    public static Vector2 s_heroVec;
    
    [HideInInspector] public int stateNumber = 0;

    /// <summary>
    /// Starts true so the hero stays put until the first tap.
    /// </summary>
    private bool isHited = true; //衝突フラグ（起動時けされるのを防止）


    SpriteRenderer sp;      //キャラクターの画像
    private int spriteNum;  //移動アニメーション
    Sprite[] charaImageList; //キャラ画像リスト

    //平均になるよう
    private int[] intList = {1, 0, 1, 2};


    private void Awake()
    {
        charaImageList = Resources.LoadAll<Sprite>("Hero/hero");
    }
    //プレイヤーの今いる座標を記録
    public void Init ()
    {
        sp = transform.Find("HeroImage").GetComponent<SpriteRenderer>();
        s_heroVec = transform.position;
        s_clickVec = transform.position;
        isHited = true;
        nextPointObject = Instantiate(nextPointPrefab);
        nextPointObject.SetActive(false);
        DontDestroyOnLoad(nextPointObject);
    }

    public void MoveSpeedInit (float getSpeed)
    {
        
        // E.g. getSpeed 90 gives 10 + 5 = 15, and any getSpeed of 144 or more is capped at 18.
        float calcSpeed = 10f + getSpeed / 18f;
        speed = Mathf.Min(calcSpeed, 18f);
        
    }

    //物理エンジン＋AIなどの移動処理
    private void FixedUpdate()
    {
        Camera.main.transform.position = cameraPoint.position;
        //移動開始
        if (!isHited && !TamagoCanvas.isSomeThingPanelOpen && Vector2.Distance(transform.position, vec) > 0.5f)
        {
            isHeroWalking = true;
            // Each physics step moves speed/80 units; the default speed of 6 gives 0.075.
            transform.position = Vector2.MoveTowards(transform.position, new Vector3(vec.x, vec.y), speed / 80f);
            // Walking starts only beyond 0.5 units from the target and the step that gets inside
            // 0.3 ends it, so taps very near the hero cause no walk.
            if (Vector2.Distance(transform.position, vec) < 0.3f)
            {
                isHeroWalking = false;         //移動停止
                nextPointObject.SetActive(false);
            }
        }
        //移動しない
        else
        {
            isHeroWalking = false;             //移動停止
            if (nextPointObject != null)
            {
                nextPointObject.SetActive(false);
            }
            
        }
    }

    private void LateUpdate()
    {
        s_heroVec = transform.position;
        //左クリック
        if (Input.GetMouseButton(0) && !TamagoCanvas.isSomeThingPanelOpen)
        {
            // The z from the camera projection is dropped when stored as a Vector2.
            vec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            s_clickVec = vec;
            nextPointObject.transform.position = vec;
            nextPointObject.SetActive(true);

            //タッチした場所との角度
            float angle = GetAim(transform.position, vec);

            //右下、左下
            if (angle < -45f && angle > -135f)
            {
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

            isHited = false;         //当たったかフラグfalseに
        }
    }

    public void OpenSomeThingPanel ()
    {
        TamagoCanvas.isSomeThingPanelOpen = true;
        // Resetting the target to the current spot keeps the hero from walking off once the panel
        // closes.
        vec = transform.position;
    }

    public void WaitHero() { StartCoroutine("WaitHeroCol"); }

    private IEnumerator WaitHeroCol()
    {
        // After 0.2 seconds the stop flag is set, halting any walk still in progress.
        yield return new WaitForSeconds(0.2f);
        isHited = true;
    }


    //衝突したときにメソッド起動
    private void OnCollisionEnter2D(Collision2D col)
    {
        isHited = true;
    }

    //ヒットしてるかを返す
    public bool GetHitStatus()
    {
        return isHited;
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
    
    
    //画像切り替え
    public void Changer()
    {
        // The sheet needs twelve sprites; stateNumber 0, 3, 6 or 9 picks a facing block and
        // intList steps 1, 0, 1, 2 within it.
        sp.sprite = charaImageList[intList[spriteNum]+stateNumber];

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
