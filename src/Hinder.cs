/// <summary>
/// 石头: a piece with no behaviour of its own.
/// </summary>
public class Hinder : IdleObject
{
}
