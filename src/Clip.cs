/// <summary>
/// 夹子: a piece with no behaviour of its own.
/// </summary>
public class Clip : IdleObject
{
}
