/*
 * Loops a sprite's alpha along Curve, with each instance picking its own loop length and starting
 * phase in Start, while the visibility callbacks keep a flag that IsEnabled reports.
 */
using UnityEngine;

public class BackLightAnimator : MonoBehaviour
{
	public AnimationCurve Curve;

	public float MinTime = 2f;
	public float MaxTime = 5f;

	private bool visible;
	private SpriteRenderer spr;
	private Color c;
	private float elapsedTime;
	private float loopTime;

	// Use this for initialization
	void Start ()
	{
		// Integer Random.Range excludes its maximum, so MinTime becomes 2 or 3 and MaxTime 4, 5 or
		// 6, replacing Inspector values.
		MinTime = Random.Range(2, 4);
		MaxTime = Random.Range(4, 7);

		spr = GetComponent<SpriteRenderer>();
		visible = spr.isVisible;
		c = spr.color;
		loopTime = Random.Range(MinTime, MaxTime);
		// A random starting point keeps separate instances out of step.
		elapsedTime = Random.Range(0f, loopTime);
	}

	void OnBecameVisible()
	{
		visible = true;
	}

	void OnBecameInvisible()
	{
		visible = false;
	}

	// Update is called once per frame
	public void Update ()
	{
		elapsedTime += Time.deltaTime;

		if (elapsedTime > loopTime)
		{
			elapsedTime = 0f;
		}

		// The ratio runs 0 to 1: 1.5 s into a 3 s loop samples Curve at 0.5.
		c.a = Curve.Evaluate(elapsedTime / loopTime);
		spr.color = c;
	}

	public bool IsEnabled()
	{
		return visible;
	}
}
