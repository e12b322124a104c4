/// <summary>
/// Which world something belongs to: the base one, the parallel one, or both.
/// </summary>
public enum Dimension_Type
{
    Base,
    Parallel,
    Both,
}
