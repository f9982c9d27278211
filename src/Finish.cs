/*
 * Fades a panel out when the scene starts. When the PlayerTag object enters the trigger, it fades
 * the panel back in. Once the panel is opaque, it writes NextLevel into Save.xml, if that file
 * exists, and loads that build index.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using System.Xml;
using System.IO;

public class Finish : MonoBehaviour
{
	public string PlayerTag;
	public int NextLevel;

	public GameObject PanelB;
	private Image Panel;

	private bool end;
	/// <summary>
	/// Alpha is kept on a 0–255 scale and rounded to a byte for Color32.
	/// </summary>
	private float alpha = 255f;

	public string XPath;

	public AudioClip LevelComplete;
	public AudioSource Main;

	// Use this for initialization
	void Start ()
	{
		Panel = PanelB.GetComponent<Image>();
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.tag == PlayerTag)
		{
			end = true;
			Main.PlayOneShot(LevelComplete, 0.4f);
			Debug.Log("End");
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// At 150 per second the fade-out from 255 takes about 1.7 s, after which the panel is
		// deactivated.
		if (Panel.color.a > 0 && !end)
		{
			alpha -= Time.deltaTime * 150f;
			alpha = Mathf.Clamp(alpha, 0f, 255f);
			Panel.color = new Color32(18, 26, 49, Convert.ToByte(alpha));

			if (Panel.color.a == 0)
			{
				PanelB.SetActive(false);
			}
		}

		// The fade-in starts from whatever alpha remains and takes about 2.55 s at 100 per second.
		if (Panel.color.a < 255 && end)
		{
			PanelB.SetActive(true);
			alpha += Time.deltaTime * 100f;
			alpha = Mathf.Clamp(alpha, 0f, 255f);
			Panel.color = new Color32(18, 26, 49, Convert.ToByte(alpha));

			if (Panel.color == new Color32(18, 26, 49, 255))
			{
				Debug.Log("Next");

				// This overwrites any Inspector value of XPath.
				XPath = Application.dataPath + "/Save.xml";
				if (File.Exists(XPath))
				{
					XmlDocument Xdoc = new XmlDocument();
					// Without a resolver, loading fetches no external DTDs or entities.
					Xdoc.XmlResolver = null;
					Xdoc.Load(XPath);
					XmlNodeList nodelist = Xdoc.GetElementsByTagName("save");
					// Only the first save element's LevelKey attribute is updated.
					nodelist[0].Attributes["LevelKey"].Value = NextLevel.ToString();
					Xdoc.Save(XPath);
				}
				SceneManager.LoadScene(NextLevel);
			}
		}
	}
}
