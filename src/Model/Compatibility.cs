namespace Model
{
    /// <summary>
    /// 属性の相性
    /// </summary>
    public enum Compatibility
    {
        得意,
        普通,
        不得意,
    }
}
