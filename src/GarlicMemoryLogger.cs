using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Writes lists of the loaded objects (type and name, one a line) to files under
/// persistentDataPath, so memory before and after a GC can be compared.
/// </summary>
public class GarlicMemoryLogger : MonoBehaviour
{
    public void SaveTextureMemoryProfilerFile(string fileName)
    {
        Save(fileName, Resources.FindObjectsOfTypeAll<Texture>());
    }

    public void SaveUnityObjectProfilerFile(string fileName)
    {
        Save(fileName, Resources.FindObjectsOfTypeAll<Object>());
    }

    void Save(string fileName, Object[] objects)
    {
        File.WriteAllLines(Path.Combine(Application.persistentDataPath, fileName + ".txt"), objects.Select(o => o.GetType().Name + "\t" + o.name));
    }
}
