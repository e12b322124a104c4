using UnityEngine;

public class DestroyOnGlobalBuild : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{	
		// Removes the whole GameObject and its children, not only this component.
		Destroy (this.gameObject);
	}
}
