/// <summary>
/// A formula that gives a value for a level.
/// </summary>
public interface GarlicFormularInterface<T>
{
    T Calculate(int level);
}
