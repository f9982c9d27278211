/*
 * Moves the camera in FixedUpdate to follow Player. It tracks x only while the player is between
 * StartPos.x and EndPos.x. When MoveY is set, it also shifts vertically if the player comes near
 * the top or bottom of the view.
 */
using UnityEngine;

public class CameraTransform : MonoBehaviour
{
	public Vector3 StartPos;
	public Vector3 EndPos;
	public float Speed;
	public bool MoveY;
	public Transform Player;

	private Camera cam;
	private Vector3 viewBottom;
	private Vector3 viewTop;

	private bool move;
	private bool move2;

	// Use this for initialization
	void Start ()
	{
		cam = this.gameObject.GetComponent<Camera>();
	}

	// Update is called once per frame
	void FixedUpdate ()
	{
		if (Player != null)
		{
			if (MoveY)
			{
				// Within 9.5 units of an edge the camera moves 6.5 units per second toward it; if
				// both edges are that close, the two moves cancel.
				if (Mathf.Abs(Player.transform.position.y - viewTop.y) < 9.5f)
				{
					transform.Translate(0f, Time.deltaTime * 6.5f, 0f);
				}

				if (Mathf.Abs(Player.transform.position.y - viewBottom.y) < 9.5f)
				{
					transform.Translate(0f, -Time.deltaTime * 6.5f, 0f);
				}

				// Edges are sampled after moving, so the checks above use the previous step's
				// values, which start at zero.
				viewBottom = cam.ViewportToWorldPoint(new Vector3(0.5f, 0f, cam.nearClipPlane));
				viewTop = cam.ViewportToWorldPoint(new Vector3(0.5f, 1f, cam.nearClipPlane));
			}
			
			// Outside the open range (StartPos.x, EndPos.x) the camera keeps its last x; y and z
			// are never changed here.
			if (Player.position.x > StartPos.x)
			{
				if (Player.position.x < EndPos.x)
				{
					transform.position = new Vector3(Player.position.x, transform.position.y, transform.position.z);
				}
			}
		}
	}

	void OnDrawGizmos()
	{
		// Edge markers are drawn only once viewBottom has been set away from the origin.
		if (viewBottom != Vector3.zero)
		{
			Gizmos.DrawSphere(viewBottom, 0.6f);
			Gizmos.DrawSphere(viewTop, 0.5f);
		}
	}
}
