/*
 * Resolves one attack: picks a move or the normal attack, rolls for a hit, computes damage,
 * applies attribute correction, lowers the target's TmpHp and may faint the target. Sound, the hit
 * effect and the HP bar update along the way, and the lines to display are returned. Succes and
 * Damage keep the last roll and damage, and swoonList keeps fainted targets across calls on the
 * same instance.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Model;

//誰かが行動してるときは、攻撃関連処理をすべてここに飛ばす！
public class AtackManager
{
    bool succes = false;
    int damage = 0;
    GameObject atackEffect;
    /// <summary>
    /// Targets fainted through this instance; FainCheck skips them, so each can faint at most once
    /// while the list is kept.
    /// </summary>
    List<MonsterData> swoonList = new List<MonsterData>();

    //効果を行った時の補正値
    static readonly float CORRECTION = 0.3f;


    //属性の相性判定
    CompatibilityCheck comp = new CompatibilityCheck();

    MonsterTypeTokusei monsterTypeTokusei = new MonsterTypeTokusei();


    //攻撃者、命中率、攻撃力、効果音データ
    //ダメージを与える時の攻撃方法(状況)の説明
    public string[] Atack(MonsterData attacker, MonsterData target, GameObject targetImage)
    {
        // Normal-attack defaults: power 1, 90% base accuracy, no faint chance, and sound -1 for
        // the default hit sound.
        float wazaBasePow = 1;
        float wazaBaseAcc = 0.9f;
        float faintRate = 0;

        string effectName = "Normal";

        int attackerSE = -1;
        string wazaName = "通常攻撃";

        bool wazaMagicBool = false;
        //最初から通常攻撃に設定する。

        //効果と説明文を格納する
        List<string> atackTexts = new List<string>();

        //わざリストが0でない場合
        if(attacker.WazaList.Count != 0)
        {
            //ここで、わざが正常だった場合のみ、わざを発動することにしよか

            //わざ抽選
            int wazaSelectNum = WazaSelect(attacker.WazaList);

            //もしわざもち数とわざ抽選が合ってない場合、弾く
            if (wazaSelectNum < attacker.WazaList.Count)
            {
                //抽選したわざで上書きする
                wazaBasePow = attacker.WazaList[wazaSelectNum].Power * monsterTypeTokusei.GetCorrection(attacker,attacker.WazaList[wazaSelectNum]);
                wazaBaseAcc = attacker.WazaList[wazaSelectNum].Acc;
                wazaName = attacker.WazaList[wazaSelectNum].WazaName;
                attackerSE =  attacker.WazaList[wazaSelectNum].Sound;
                effectName = attacker.WazaList[wazaSelectNum].EffectName;
                wazaMagicBool = attacker.WazaList[wazaSelectNum].MagicFlug;
                faintRate = attacker.WazaList[wazaSelectNum].FaintRate;
            }
        }

        //攻撃成功判定

        if (Success(wazaBaseAcc, attacker.Acc, target.Eva))
        {
            //魔法攻撃だったら、知力が威力となる。違ったら攻撃力が威力
            if (wazaMagicBool)
            {
                // Magic moves pit the attacker's Wis against the target's Wis, others Atk against
                // Def. Move power scales the stat before truncation, e.g. Atk 80 × power 1.5 =
                // 120.
                damage = DamageCal((int)(attacker.Wis * wazaBasePow), target.Wis);
            }
            else
            {
                damage = DamageCal((int)(attacker.Atk * wazaBasePow), target.Def);
            }

            if(attackerSE == -1)
            {
                SoundManager.Instance.PlayBattleSE(14);
            }
            else
            {
                SoundManager.Instance.PlayBattleSE(attackerSE);
            }

           

            //属性の相性に対応した攻撃力に補正をかける
            damage = comp.AtackCorrection(attacker.Attribution, target.Attribution, damage);
            // Both the text and the HP loss use the damage after attribute correction, so the
            // shown number is what is removed.
            atackTexts.Add(attacker.Name + "は" + wazaName + "をした。\n" + target.Name + "に" + damage + "ダメージを与えた。");
            target.TmpHp -= damage;

            if(targetImage != null)
            {
                atackEffect = Resources.Load<GameObject>("Prefabs/Effects/AtackEffect");
                GameObject effect = GameObject.Instantiate(atackEffect, targetImage.transform);
                effect.GetComponent<AtackEffect>().SetAnim(effectName);
                // Damage is the field stored above, so the bar drops by the same amount as TmpHp.
                targetImage.GetComponent<DamagePer>().Damage(Damage);
            }

            // A faint roll only happens for a target left above 0 TmpHp.
            if(target.TmpHp <= 0)
            {
                atackTexts.Add(target.Name + "は戦闘不能になった。");
            }
            else
            {
                string faintText = FainCheck(faintRate, target);
                if(faintText.Length > 0)
                {
                    atackTexts.Add(faintText);
                }
            }

        }
        else
        {
            SoundManager.Instance.PlayBattleSE(13);
            atackTexts.Add(attacker.Name + "は" + wazaName + "をした。\n" + target.Name + "には当たらなかった。");
        }



        return atackTexts.ToArray();
    }

    //ダメージ計算
    //(攻撃×攻撃)/((攻撃+防御)×補正値)
    //の式を基に計算する。最低1ダメージ。

    private int DamageCal(int pow, int dif)
    {
        // With pow 100 and dif 50: 10000 / (150 × 0.3 = 45) = 222.2, truncated to 222; results
        // below 1 are raised to 1.
        int damage = (int)(pow * pow / ((pow + dif) * CORRECTION));

        damage = damage <= 0 ? 1 : damage;

        return damage;
    }

    //攻撃が成功かどうか
    private bool Success(float baseAcc, int acc, int eva)
    {
        succes = false;
        
        //回避率は補正するところ
        float evaPenalty = ((float)eva - acc) * 0.001f;
        float roll = Random.Range(0f, 1f);
        // Each point of eva over acc removes 0.001 accuracy: base 0.9, eva 150, acc 50 gives 0.8.
        // A higher acc raises accuracy instead, and the floor keeps at least 0.1.
        baseAcc -= evaPenalty;
        baseAcc = baseAcc < 0.1f ? 0.1f : baseAcc;

        if (baseAcc >= roll)
           succes = true;

        return succes;
    }


    private string FainCheck(float fainRate, MonsterData target)
    {
        string text = string.Empty;

        if(swoonList.IndexOf(target) >= 0)
        {
            return text;
        }

        float roll = Random.Range(0, 1f);
        // A faintRate of 0 never exceeds the roll, so the normal attack never faints; a faint also
        // resets AtackCnt to 0.
        if(fainRate > roll)
        {
            swoonList.Add(target);
            target.AtackCnt = 0;
            target.Image.GetComponent<MonsterState>().SetState(true);
            text = target.Name + "は気絶した。";
        }

        return text;
    }
    
    //抽選されたわざを返す
    private int WazaSelect(List<WazaData> waza)
    {
        // The integer Random.Range excludes its max, so this gives 0 to Count; Count keeps the
        // normal attack, e.g. 3 moves give 4 equally likely outcomes.
        return Random.Range(0, waza.Count + 1);
    }

    public bool Succes
    {
        get
        {
            return succes;
        }
        set
        {
            succes = value;
        }
    }

    public int Damage
    {
        get
        {
            return damage;
        }
        set
        {
            damage = value;
        }
    }

    public List<MonsterData> SwoonList
    {
        get
        {
            return swoonList;
        }
        set
        {
            swoonList = value;
        }
    }
}
