using UnityEngine;

/// <summary>
/// Turns on ActivateObj once, on this component's first frame.
/// </summary>
public class ActivateOnStart : MonoBehaviour
{
	public GameObject ActivateObj;

	// Use this for initialization
	void Start ()
	{
		ActivateObj.SetActive(true);
	}
}
