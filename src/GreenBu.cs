/*
 * Fades InfoBox in while a Player-tagged collider is inside this trigger and out otherwise, with
 * Infotext copying the box's alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class GreenBu : MonoBehaviour
{
	public Image InfoBox;
	public Text Infotext;
	private bool isPlayer;

	// Update is called once per frame
	void Update () {

		if (isPlayer)
		{
			// Alpha changes by one unit per second, so a full fade takes about a second, and the
			// last step may pass 1.
			if (InfoBox.color.a < 1)
			{
				InfoBox.color = new Color(InfoBox.color.r, InfoBox.color.g, InfoBox.color.b, InfoBox.color.a + Time.deltaTime);
			}
		}

		if (!isPlayer)
		{
			if (InfoBox.color.a > 0)
			{
				InfoBox.color = new Color(InfoBox.color.r, InfoBox.color.g, InfoBox.color.b, InfoBox.color.a - Time.deltaTime);
			}
		}

		// The text keeps its own RGB but follows the box's alpha each frame.
		Infotext.color = new Color(Infotext.color.r, Infotext.color.g, Infotext.color.b, InfoBox.color.a);
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.tag == "Player")
		{
			isPlayer = true;
		}
	}

	void OnTriggerExit2D (Collider2D col)
	{
		if (col.gameObject.tag == "Player")
		{
			isPlayer = false;
		}
	}
}
