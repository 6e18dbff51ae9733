/// <summary>
/// ゲーム全体の定義
/// </summary>
public class Define
{
    public class TRAINING
    {
        /// <summary>
        /// 育成の種類。SaveData.trainingCnt (0..6) の添字で、Structs.trainingStructs と同じ並び。
        /// </summary>
        public enum TYPE
        {
            体力,
            筋力,
            守備,
            素早さ,
            賢さ,
            命中率,
            回避率,
        }
    }
}
