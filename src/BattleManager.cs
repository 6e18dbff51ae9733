/*
 * Runs an automatic battle between the monsters in BattleData: it spawns them, fills each one's
 * attack gauge every frame by speed, and lets the first full gauge attack a random living rival.
 * Two flags gate Update: isProccesing is true while a cut-in or message window is open, and
 * isTurnStart is true once the battle has ended. Each attack opens a window whose callback,
 * TurnEndProcess, records deaths, refreshes the status texts and releases the next frame. The
 * battle ends after 20 attacks or when one monster is left. The monsters are then ranked by
 * remaining HP, and the game returns to the training or event scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Model;

public class BattleManager : MonoBehaviour
{
    [SerializeField]
    private static BattleManager instance;
    public static BattleManager Instance
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// Starts true so no attack runs until the opening cut-in, and any tournament window, call
    /// WindowDispEnd.
    /// </summary>
    bool isProccesing = true;
    private List<EnamyMaster> enamyMasters;
    private bool isTurnStart = false;
    private int deathCnt = 0;
    /// <summary>
    /// 999 means no monster is acting; a valid index replaces it while an attack is in progress.
    /// </summary>
    private int turnPlayer = 999;
    /// <summary>
    /// Index of the monster chosen as the current target; TurnEndProcess reads it to update that
    /// monster's display.
    /// </summary>
    private int selectIndex = 0;
    [SerializeField]
    private GameObject contents;

    [SerializeField]
    private ShakeObj cameraShake;

    private AtackManager atackManager = new AtackManager();

    [SerializeField]
    private Text[] monsterNameTexts;
    [SerializeField]
    private Text[] statusTexts;
    [SerializeField]
    private Text[] otherStatusTexts;

    [SerializeField]
    private GameObject[] monsterPosition;
    [SerializeField]
    private Text limitText;

    private List<MonsterData> monsterList;

    private float fadeTime = 1f;

    public GameObject damageText;
    public GameObject CutInPanel;
    [SerializeField]
    private GameObject canvas;
    [SerializeField]
    private GameObject mainCanvas;
    private int turnCnt = 0;
    private LoadCanvas lc;
    private Fade fade;
    private MonsterSkillManager skillManager;
    private void Start()
    {
        instance = this;
        SoundManager.Instance.PlayBGM(5);
        lc = FindObjectOfType<LoadCanvas>();
        fade = FindObjectOfType<Fade>();
        skillManager = new MonsterSkillManager();
        monsterList = BattleData.Instance.monsterList;
        BattleInit();
        BattleStart();
    }
    /// <summary>
    /// With a fade, the fade-out runs and then Wait adds another fadeTime delay before the cut-in.
    /// Without a fade, the cut-in starts at once.
    /// </summary>
    private void BattleStart()
    {
        if (fade)
        {
            fade.FadeOut(fadeTime, () => { StartCoroutine(Wait()); });
        }
        else
        {
            TurnCutIn("BattleStart", () => {
                if (SavableSingleton<SaveData>.Instance.successData.IsTournament)
                {
                    WindowControl.Instance.ShowWindow(WindowDispEnd, (TournamentRank)SavableSingleton<SaveData>.Instance.successData.SelectTournament + "ランクの大会開催です。");
                }
                else
                {
                    WindowDispEnd();
                }
            });
        }
    }
    void Update()
    {
        if (isProccesing || isTurnStart)
        {
            return;
        }
        TurnProcces();
    }
    /// <summary>
    /// Sets isProccesing before the attack, so Update stays idle until the attack window closes and
    /// TurnEndProcess clears it.
    /// </summary>
    private void TurnProcces()
    {
        AtackPlayerSelect();
        if (turnPlayer == 999)
        {
            return;
        }
        isProccesing = true;
        TargetSelect();
        Atack();
    }
    /// <summary>
    /// Only the first monster in list order whose gauge passes 1000 acts; the break stops the
    /// monsters after it from filling on that frame. At Speed 100 and 60 fps, the gauge gains 500 ×
    /// 0.0167 × 1.5 ≈ 12.5 per frame, so it fills in about 80 frames. The overshoot is discarded,
    /// not carried over.
    /// </summary>
    private void AtackPlayerSelect()
    {
        if (turnPlayer != 999)
        {
            return;
        }
        foreach (MonsterData data in monsterList)
        {
            // A nonzero DeathCnt marks a defeated monster, so its gauge stops.
            if (data.DeathCnt > 0)
            {
                continue;
            }
            data.AtackCnt += (400 + data.Speed) * Time.deltaTime * 1.5f;
            if (data.AtackCnt > 1000f)
            {
                data.AtackCnt = 0;
                turnPlayer = monsterList.IndexOf(data);
                break;
            }
        }
    }
    /// <summary>
    /// Rolls again until it picks a monster that is alive and is not the attacker.
    /// </summary>
    private void TargetSelect()
    {
        do
        {
            selectIndex = UnityEngine.Random.Range(0, monsterList.Count);
        } while (selectIndex == turnPlayer || monsterList[selectIndex].DeathCnt != 0);
    }

    private void Atack()
    {
        // A monster in the swoon list uses its turn to recover. It leaves the list, its state icon
        // is cleared, and the turn ends through the same TurnEndProcess callback.
        if (atackManager.SwoonList.IndexOf(monsterList[turnPlayer]) >= 0)
        {
            atackManager.SwoonList.RemoveAt(atackManager.SwoonList.IndexOf(monsterList[turnPlayer]));
            monsterList[turnPlayer].Image.GetComponent<MonsterState>().SetState(false);
            WindowControl.Instance.ShowWindow(TurnEndProcess, monsterList[turnPlayer].Name + "は正気に戻った。");
            WindowControl.Instance.GetWindow().transform.SetParent(contents.transform);
            return;
        }
        monsterList[turnPlayer].Image.GetComponent<Animator>().SetTrigger("Atk");
        GameObject targetImage = monsterList[selectIndex].Image;
        string[] atackTexts = atackManager.Atack(monsterList[turnPlayer], monsterList[selectIndex], targetImage);
        // The shake and the damage number are exclusive: the shake needs a null target image and
        // the number needs a non-null one. Both appear only when the attack succeeds.
        if (targetImage == null && atackManager.Succes)
        {
            contents.GetComponent<ShakeObj>().Shake(0.25f, 2f);
            cameraShake.Shake(0.25f, 0.25f);
        }
        if (targetImage != null && atackManager.Succes)
        {
            CreateDamageText(atackManager.Damage);
        }
        WindowControl.Instance.ShowWindow(TurnEndProcess, atackTexts);
        WindowControl.Instance.GetWindow().transform.SetParent(contents.transform);
    }
    private void TurnStartProcces()
    {
        isTurnStart = true;
        if (turnCnt == 5 || deathCnt >= monsterList.Count - 1)
        {
            BattleEnd();
            return;
        }
        string textTmp = "Turn";
        if (turnCnt < 4)
        {
            textTmp += (turnCnt + 1);
        }
        else
        {
            textTmp = "LASTTURN";
        }
        TurnCutIn(textTmp, () => { isTurnStart = false; });
    }
    /// <summary>
    /// Runs when the attack window closes. Each death raises deathCnt and stamps the new value on
    /// the victim, so DeathCnt also records the order of defeat that RankingSort uses.
    /// </summary>
    private void TurnEndProcess()
    {
        if (monsterList[selectIndex].TmpHp <= 0)
        {
            deathCnt++;
            monsterList[selectIndex].DeathCnt = deathCnt;
            monsterList[selectIndex].TmpHp = 0;
        }
        // StatusIndex is the slot the monster had before SpeedSort reordered the list, so it picks
        // the monster's own text fields.
        statusTexts[monsterList[selectIndex].StatusIndex].text = monsterList[selectIndex].StatusDispHP();
        otherStatusTexts[monsterList[selectIndex].StatusIndex].text = monsterList[selectIndex].StatusDispOther();
        if (monsterList[selectIndex].TmpHp <= 0)
        {
            monsterList[selectIndex].Image.GetComponent<BattleMonster>().sp.sprite = null;
            monsterList[selectIndex].Image.GetComponent<AtackCnt>().Slider.gameObject.SetActive(false);
            monsterList[selectIndex].Image.GetComponent<MonsterState>().SetState(false);
        }
        // Resets the turn and reopens Update for the next gauge race, and counts this attack
        // toward the limit of 20.
        turnPlayer = 999;
        isProccesing = false;
        turnCnt++;
        this.limitText.text = ("残り攻撃回数 : " + (20 - turnCnt));
        if (turnCnt == 20 || deathCnt >= monsterList.Count - 1)
        {
            // Setting isTurnStart keeps Update from starting another turn while the end window is
            // shown.
            isTurnStart = true;
            BattleEnd();
            return;
        }
    }
    private void NextCharaTurn()
    {
        turnPlayer++;
        if (monsterList.Count <= turnPlayer)
        {
            turnPlayer = 0;
            turnCnt++;
            TurnStartProcces();
        }
    }

    /// <summary>
    /// monsterList[0] is the top of RankingSort's order, so the player wins only by finishing
    /// first. A loss outside an event battle also shows the player's place.
    /// </summary>
    private void BattleEnd()
    {
        SoundManager.Instance.StopBGM();
        RankingSort();
        string endText = string.Empty;
        string sceneName = "Ikusei";
        if (SavableSingleton<SaveData>.Instance.successData.IsEventBattle)
        {
            sceneName = "Event";
        }
        if (monsterList[0].IsMyMonster)
        {
            SoundManager.Instance.PlayLongSE(0);
            endText = ("戦闘に勝利した。");
        }
        else
        {
            SoundManager.Instance.PlaySystemSE(2);
            endText = ("戦闘に敗北した。");
            if (!SavableSingleton<SaveData>.Instance.successData.IsEventBattle)
            {
                endText += "\n順位は" + SavableSingleton<SaveData>.Instance.successData.Ranking + "位でした。";
            }
        }
        WindowControl.Instance.ShowWindow(() => {
            Action load = () =>
            {
                AdmobManager am = FindObjectOfType<AdmobManager>();
                if (am != null)
                {
                    // The interstitial ad is shown only when an AdmobManager exists and
                    // adsRemoveBoolInt is 0; the scene loads in either case.
                    if (SavableSingleton<SaveData>.Instance.adsRemoveBoolInt == 0)
                    {
                        am.ShowInter();
                    }
                }
                SceneManager.LoadScene(sceneName);
            };
            // Without a fade object, as at the start, the scene loads at once.
            if (fade) fade.FadeIn(fadeTime, load); else load();
        }, endText);
    }
    /// <summary>
    /// Living monsters score their remaining HP percentage, 0 to 100, so 30 of 120 HP gives 25.
    /// Defeated monsters score DeathCnt minus the monster count. With 4 monsters, the first to fall
    /// gets -3 and the second -2, so earlier defeats rank lower and every living monster ranks
    /// above every defeated one.
    /// </summary>
    private void RankingSort()
    {
        foreach (MonsterData monster in monsterList)
        {
            if (monster.TmpHp == 0)
            {
                monster.HpRatio = monster.DeathCnt - monsterList.Count;
            }
            else
            {
                monster.HpRatio = (int)((float)monster.TmpHp / monster.Hp * 100);
            }
        }
        monsterList.Sort(delegate (Model.MonsterData a, Model.MonsterData b)
        {
            return b.HpRatio - a.HpRatio;
        });
        // Places count from 1 in sorted order, and the player's monster stores its place in the
        // save data.
        int i = 1;
        foreach (MonsterData monster in monsterList)
        {
            if (monster.IsMyMonster)
            {
                SavableSingleton<SaveData>.Instance.successData.Ranking = i;
            }
            i++;
        }
    }
    /// <summary>
    /// Puts the fastest monster first, so it is checked first in the gauge loop.
    /// </summary>
    private void SpeedSort()
    {
        monsterList.Sort(delegate (Model.MonsterData a, Model.MonsterData b)
        {
            return b.Speed - a.Speed;
        });
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(fadeTime);
        TurnCutIn("BattleStart", () => {
            if (SavableSingleton<SaveData>.Instance.successData.IsTournament)
            {
                WindowControl.Instance.ShowWindow(WindowDispEnd, (TournamentRank)SavableSingleton<SaveData>.Instance.successData.SelectTournament + "ランクの大会開催です。");
            }
            else
            {
                WindowDispEnd();
            }
        });
    }
    /// <summary>
    /// The callback that lets battle processing begin, either directly after the start cut-in or
    /// when the tournament window closes.
    /// </summary>
    public void WindowDispEnd()
    {
        isProccesing = false;
    }

    /// <summary>
    /// monsterPosition, monsterNameTexts, statusTexts and otherStatusTexts are indexed by the same
    /// i, so each needs at least as many entries as monsterList.
    /// </summary>
    private void BattleInit()
    {
        GameObject mob = (GameObject)Resources.Load("Prefabs/Monster");
        for (int i = 0; i < monsterList.Count; i++)
        {
            Sprite monsterSprite = Resources.Load<Sprite>(monsterList[i].Pass);
            Vector3 scale = new Vector3(1f, 1f, 1f);
            // The scale comes from a size word in the sprite path; a path with none of the three
            // words keeps scale 1.
            if (monsterList[i].Pass.IndexOf("small") >= 0)
            {
                scale = new Vector3(0.7f, 0.7f, 0.7f);
            }
            else if (monsterList[i].Pass.IndexOf("medium") >= 0)
            {
                scale = new Vector3(0.73f, 0.73f, 0.73f);
            }
            else if (monsterList[i].Pass.IndexOf("large") >= 0)
            {
                scale = new Vector3(0.78f, 0.78f, 0.78f);
            }
            var monster = Instantiate(mob, monsterPosition[i].transform.position, Quaternion.identity);
            monster.GetComponent<AtackCnt>().MonsterData = monsterList[i];
            monster.transform.localScale = scale;
            monster.GetComponent<DamagePer>().SetMaxValue(monsterList[i].Hp);
            monster.GetComponent<BattleMonster>().sp.sprite = monsterSprite;
            monsterList[i].Image = monster;
            skillManager.PlayPassiveSkill(monsterList[i]);
            // TmpHp is copied from Hp after the passive skill runs, so it takes whatever Hp holds
            // at that point.
            monsterList[i].TmpHp = monsterList[i].Hp;
            monsterNameTexts[i].text = monsterList[i].Name;
            statusTexts[i].text = monsterList[i].StatusDispHP();
            otherStatusTexts[i].text = monsterList[i].StatusDispOther();
            // Stores the display slot now, because SpeedSort below changes list order but not the
            // positions of the texts.
            monsterList[i].StatusIndex = i;
            monsterList[i].DeathCnt = 0;
        }

        SpeedSort();
    }
    /// <summary>
    /// Shows the damage number over the current target, parented to the battle canvas without
    /// keeping its world transform.
    /// </summary>
    private void CreateDamageText(int damage)
    {
        GameObject obj = Instantiate(damageText);
        obj.GetComponent<TipText>().SetText(damage.ToString());
        obj.transform.Find("Successful-or-not").GetComponent<RectTransform>().position = monsterList[selectIndex].Image.transform.position;
        obj.transform.SetParent(canvas.transform, false);
    }
    /// <summary>
    /// Text and callback are set before CutInStart, so the cut-in already has the callback it runs
    /// when it finishes.
    /// </summary>
    private void TurnCutIn(String text, CutInPanelControl.EndCallback endCallback)
    {
        GameObject obj = Instantiate(CutInPanel);
        obj.GetComponent<CutInPanelControl>().SetText(text);
        obj.GetComponent<CutInPanelControl>().SetCallBack(endCallback);
        obj.transform.SetParent(mainCanvas.transform, false);
        obj.GetComponent<CutInPanelControl>().CutInStart();
    }
}
