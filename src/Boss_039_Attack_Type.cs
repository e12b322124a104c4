/// <summary>
/// Which leg boss 039 attacks with; picked at random by index, so the values run 0..n-1.
/// </summary>
public enum Boss_039_Attack_Type
{
    Attack_Left,
    Attack_Right,
}
