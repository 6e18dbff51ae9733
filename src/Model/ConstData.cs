/*
 * Compile-time upper bounds for monster stats: 9999 for HP and 999 for each of the other six,
 * inlined into callers.
 */
namespace Model
{
    /// <summary>
    /// 定数データに関する情報
    /// </summary>
    public class ConstData
    {
        // モンスターの最大ステータス値
        public const int MAXHP = 9999;
        public const int MAXATK = 999 ;
        public const int MAXDIF = 999;
        public const int MAXSPEED = 999;
        public const int MAXWIS = 999;
        public const int MAXACC = 999;
        public const int MAXEVA = 999;
    }
}
