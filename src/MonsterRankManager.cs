/*
 * Maps a monster's stats to a letter rank. It sums HP divided by 10 with the six other stats and
 * compares the total against fixed thresholds from G up to SS.
 */
using Model;

public class MonsterRankManager
{
    public string GetRank(MonsterData monsterData)
    {
        string rank = string.Empty;

        // 体力は大きな数値になるので10で割る
        int totalPower = monsterData.Hp / 10;
        totalPower += monsterData.Atk;
        totalPower += monsterData.Def;
        totalPower += monsterData.Speed;
        totalPower += monsterData.Wis;
        totalPower += monsterData.Acc;
        totalPower += monsterData.Eva;

        if (totalPower < 200)
        {
            rank = "G";
        }
        else if (totalPower < 500)
        {
            rank = "F";
        }
        else if (totalPower < 1000)
        {
            rank = "E";
        }
        else if (totalPower < 2000)
        {
            rank = "D";
        }
        else if (totalPower < 3000)
        {
            rank = "C";
        }
        else if (totalPower < 4000)
        {
            rank = "B";
        }
        else if (totalPower < 5000)
        {
            rank = "A";
        }
        else if (totalPower < 6000)
        {
            rank = "S";
        }
        else if (totalPower < 7000)
        {
            rank = "SS";
        }

        // A total of 7000 or more matches no branch, so rank stays string.Empty.
        return rank;
    }
}
