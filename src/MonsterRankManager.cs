using Model;

/// <summary>
/// Turns the summed stats into a letter rank.
/// </summary>
public class MonsterRankManager
{
    public string GetRank(MonsterData monsterData)
    {
        string rank = string.Empty;

        // 体力は大きな数値になるので10で割る
        int powerCorrection = monsterData.Hp / 10;
        powerCorrection += monsterData.Atk;
        powerCorrection += monsterData.Def;
        powerCorrection += monsterData.Speed;
        powerCorrection += monsterData.Wis;
        powerCorrection += monsterData.Acc;
        powerCorrection += monsterData.Eva;

        // Each bound is exclusive: 199 is G and 200 is F. A total of 7000 or more matches no
        // branch and returns an empty string.
        if (powerCorrection < 200)
        {
            rank = "G";
        }
        else if (powerCorrection < 500)
        {
            rank = "F";
        }
        else if (powerCorrection < 1000)
        {
            rank = "E";
        }
        else if (powerCorrection < 2000)
        {
            rank = "D";
        }
        else if (powerCorrection < 3000)
        {
            rank = "C";
        }
        else if (powerCorrection < 4000)
        {
            rank = "B";
        }
        else if (powerCorrection < 5000)
        {
            rank = "A";
        }
        else if (powerCorrection < 6000)
        {
            rank = "S";
        }
        else if (powerCorrection < 7000)
        {
            rank = "SS";
        }

        return rank;
    }
}
