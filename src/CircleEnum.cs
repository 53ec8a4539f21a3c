/// <summary>
/// Cell codes that a hunter may not step on.
/// </summary>
public enum CircleEnum
{
    /// <summary>
    /// 石头
    /// </summary>
    X = 1,
    /// <summary>
    /// 大鸡
    /// </summary>
    P = 10,
    /// <summary>
    /// 老鹰或狐狸
    /// </summary>
    N = 3,
    /// <summary>
    /// 小窝
    /// </summary>
    O = -5,
}
