/*
 * Destroys the whole game object at startup when the build's tester mode option is enabled.
 */
using UnityEngine;

public class DestroyOnTesterMode : MonoBehaviour
{
    void Start()
    {
        if (Main.ins.BuildOptions.TesterMod)
        {
            MyDebug.Log("Tester Mode Destroying : " + gameObject.name);
            Destroy(this.gameObject);
        }
    }
}
