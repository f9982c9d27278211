using UnityEngine;

public class ClearPlayer : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Erases every PlayerPrefs key when this object starts.
		PlayerPrefs.DeleteAll();
	}
}
