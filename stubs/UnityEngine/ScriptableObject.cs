// Stand-in for UnityEngine.ScriptableObject: a data asset (loaded from JSON by Resources).
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
