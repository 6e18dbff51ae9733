namespace Model
{
    /// <summary>
    /// 育成のシーズン。++ で進み、Trainning3 を超えると育成終了。
    /// </summary>
    public enum Section
    {
        Tamago,
        Trainning1,
        Trainning2,
        Trainning3,
    }
}
