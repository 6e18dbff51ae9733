/*
 * Converts a MonsterData to and from a four-line text record. MonsterdataToString caps seven stats
 * at their ConstData maximums, then writes a comma-separated status line followed by lines of waza
 * numbers, passive skill IDs and active skill IDs. StringToMonsterdata splits that text back
 * apart, parses the status fields, and rebuilds attribution, type, waza and skills by indexing the
 * lists that CSVLoader.Instance returns with the stored numbers, so those lists must already be
 * loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using Model;
using System;

public class StringConverter
{
    public string MonsterdataToString(MonsterData monsterData)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        // Only upper bounds are applied: a stat above its maximum is written as that maximum, and
        // a negative value passes through unchanged.
        monsterData.Hp = Math.Min(ConstData.MAXHP, monsterData.Hp);
        monsterData.Atk = Math.Min(ConstData.MAXATK, monsterData.Atk);
        monsterData.Def = Math.Min(ConstData.MAXDIF, monsterData.Def);
        monsterData.Speed = Math.Min(ConstData.MAXSPEED, monsterData.Speed);
        monsterData.Wis = Math.Min(ConstData.MAXWIS, monsterData.Wis);
        monsterData.Acc = Math.Min(ConstData.MAXACC, monsterData.Acc);
        monsterData.Eva = Math.Min(ConstData.MAXEVA, monsterData.Eva);

        // Field order is Name, Hp, Atk, Def, Speed, Wis, Acc, Eva, Pass, MonsterNumber, matching
        // indices 0 to 9 in StringToMonsterdata. A comma inside Name or Pass would shift every
        // later field.
        builder.Append(monsterData.Name + ",");
        builder.Append(monsterData.Hp + ",");
        builder.Append(monsterData.Atk + ",");
        builder.Append(monsterData.Def + ",");
        builder.Append(monsterData.Speed + ",");
        builder.Append(monsterData.Wis + ",");
        builder.Append(monsterData.Acc + ",");
        builder.Append(monsterData.Eva + ",");
        builder.Append(monsterData.Pass + ",");
        builder.Append(monsterData.MonsterNumber);
        builder.Append("\n");
        // Each ID line ends with a trailing comma: waza 3 and 7 give "3,7,", and the reader drops
        // the empty last entry through RemoveEmptyEntries. An empty list writes an empty line.
        foreach (WazaData wazaData in monsterData.WazaList)
        {
            builder.Append(wazaData.WazaNo + ",");
        }
        builder.Append("\n");
        foreach (SkillMaster skill in monsterData.PassivSkillList)
        {
            builder.Append(skill.SkillID + ",");
        }
        builder.Append("\n");
        // The active skill line has no closing newline, so a record is exactly four lines joined
        // by three separators.
        foreach (SkillMaster skill in monsterData.ActiveSkillList)
        {
            builder.Append(skill.SkillID + ",");
        }

        return builder.ToString();
    }

    public MonsterData StringToMonsterdata(string monsterDataStr)
    {
        MonsterData monsterData = new MonsterData();
        // StringSplitOptions.None keeps empty lines, so indices 1 to 3 exist even when the lists
        // are empty. Input with fewer than four lines throws IndexOutOfRangeException.
        string[] lineSplit = monsterDataStr.Split(new string[] { "\n" }, StringSplitOptions.None);
        // The status line needs at least ten comma-separated fields; a non-numeric value in a
        // numeric position makes Int32.Parse throw FormatException.
        string[] statusData = lineSplit[0].Split(',');
        monsterData.Name = statusData[0];
        monsterData.Hp = Int32.Parse(statusData[1]);
        monsterData.Atk = Int32.Parse(statusData[2]);
        monsterData.Def = Int32.Parse(statusData[3]);
        monsterData.Speed = Int32.Parse(statusData[4]);
        monsterData.Wis = Int32.Parse(statusData[5]);
        monsterData.Acc = Int32.Parse(statusData[6]);
        monsterData.Eva = Int32.Parse(statusData[7]);
        monsterData.Pass = statusData[8];
        monsterData.MonsterNumber = Int32.Parse(statusData[9]);

        // MonsterNumber is used as an index into the monster master list to copy Attribution and
        // Type, so it must fall inside that list's range.
        monsterData.Attribution = CSVLoader.Instance.GetMonstereData()[Int32.Parse(statusData[9])].Attribution;
        monsterData.Type = CSVLoader.Instance.GetMonstereData()[Int32.Parse(statusData[9])].Type;

        string[] wazaNoList = lineSplit[1].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        List<WazaMaster> wazaMasterList = CSVLoader.Instance.GetWazaMasters();
        foreach (string wazaNo in wazaNoList)
        {
            // Each waza number is a position in GetWazaMasters, and a new WazaData is built from
            // the master entry at that position.
            monsterData.WazaList.Add(new WazaData(wazaMasterList[Int32.Parse(wazaNo)]));
        }

        string[] passiveSkillIdArray = lineSplit[2].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        List<SkillMaster> skillMasterList = CSVLoader.Instance.GetSkillMasters();
        foreach (string passiveSkillId in passiveSkillIdArray)
        {
            // Passive and active IDs both index skillMasterList, so a saved SkillID only reads
            // back as the same skill when each SkillMaster's SkillID equals its position in that
            // list.
            monsterData.PassivSkillList.Add(skillMasterList[Int32.Parse(passiveSkillId)]);
        }

        string[] activeSkillIdArray = lineSplit[3].Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string activeSkillId in activeSkillIdArray)
        {
            monsterData.ActiveSkillList.Add(skillMasterList[Int32.Parse(activeSkillId)]);
        }

        return monsterData;
    }
}
