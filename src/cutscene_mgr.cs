/*
 * Raises OnCutsceneStarted when P is pressed, only while running in the Unity editor.
 */
using UnityEngine;
using UnityEngine.Events;

public class cutscene_mgr : MonoBehaviour {
    public UnityEvent OnCutsceneStarted;

    void Update()
    {
        if(Application.isEditor && Input.GetKeyDown(KeyCode.P))
        {
            OnCutsceneStarted.Invoke();
        }
    }
}
