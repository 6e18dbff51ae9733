namespace Model
{
    /// <summary>
    /// 技の種類。MasterTable がこの型の列を読めるよう名前だけ使われ、値を持つ列はまだない。
    /// </summary>
    public enum WazaKind
    {
    }
}
