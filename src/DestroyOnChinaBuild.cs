using UnityEngine;

/// <summary>
/// Start is empty, so the attached object stays in the scene.
/// </summary>
public class DestroyOnChinaBuild : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		
	}
}
