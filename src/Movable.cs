using UnityEngine;

/// <summary>
/// Moveable.
/// This script manages how a GameObject moves more or less. 
/// </summary>
public class Movable : MonoBehaviour 
{
	public Vector3 offset;
	private bool isPickedUp;		//Is on mouse
	private Camera cam;
	private Vector3 mousePos;

	#region Unity Methods
	// Use this for initialization
	void Start () 
	{
		cam = GameObject.FindGameObjectWithTag(Tags.mainCamera).GetComponent<Camera>(); //Ref
		Vector3 pos = transform.position;
		// The 0.1 nudge keeps this collider from sitting exactly on the bounding collider. The new
		// Vector3 also sets z to 0.
		transform.position = new Vector3(pos.x + 0.1f, pos.y + 0.1f);				//Small nudge from bounding collider. They don't play nice at the same size.
	}

	// Update is called once per frame.
	void Update () 
	{
		if (isPickedUp == true)
		{
			//Moves this GameObject to mouse position with an offset
			mousePos = cam.ScreenToWorldPoint(Input.mousePosition) + offset;
			// z is forced to 0 so the object stays on the 2D plane.
			transform.position = new Vector3(mousePos.x, mousePos.y, 0);
		}
	}

	#endregion
	#region Public Methods
	/// <summary>
	/// Picks up this hell boy
	/// </summary>
	public void PickUp()
	{
		Debug.LogWarning("PICKEDUP");
		isPickedUp = true;
	}
	/// <summary>
	/// Puts down this hell boy
	/// </summary>
	public void PutDown()
	{
		Debug.LogWarning("PUTDOWN");
		isPickedUp = false;
	}

	#endregion
}
