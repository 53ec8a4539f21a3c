/// <summary>
/// 金币: a piece with no behaviour of its own.
/// </summary>
public class Gold : IdleObject
{
}
