using UnityEngine;

/// <summary>
/// Plug.
/// This is used for the cables.
/// </summary>
public class Plug : MonoBehaviour 
{
	public float offsetLookX;	//Offset added to the target's x position when looking at it.
	public float offsetLookY;	//Offset added to the target's y position when looking at it.
	public BoxCollider2D receivingPlug;		//Socket that is looking for this plug
	public WireScript wire;		//My own wire counterpart.

	//References.
	private Transform target;	
	private Camera cam;
	private BoxCollider2D boxCol;
	private SpriteChanger spriteChanger;

	private bool isPickedUp;	//Is on mouse
	private Vector3 mousePos;

	#region Unity Methods
	//Use this for initialization.
	void Awake () 
	{
		cam = GameObject.FindGameObjectWithTag(Tags.mainCamera).GetComponent<Camera>();
		boxCol = GetComponent<BoxCollider2D>();
		// Runs in Awake so the wire has a control object before its own Update reads it.
		wire.ObjectControl(transform);
		target = receivingPlug.transform;
		spriteChanger = GetComponent<SpriteChanger>();
	}
	
	// Update is called once per frame.
	void Update () 
	{
		if (isPickedUp == true)
		{
			mousePos = cam.ScreenToWorldPoint(Input.mousePosition);
			transform.position = new Vector3(mousePos.x, mousePos.y, 0);

			//Basically sets the z angle that is pointing to the target with some offset
			float angleRad = Mathf.Atan2(target.position.y - transform.position.y + offsetLookY, target.position.x - transform.position.x + offsetLookX);
			float angle = Mathf.Rad2Deg * angleRad;
			// The -90 lines up a sprite that points along local up with the angle, which is
			// measured from the x axis.
			transform.rotation = Quaternion.Euler(0,0,angle - 90);
		}
	}

	#endregion
	#region Public Methods
	/// <summary>
	/// Invoked from an event when clicked.
	/// </summary>
	public void PickUp()
	{
		// Picking up always unplugs the socket, even if it was plugged.
		receivingPlug.GetComponent<ReceivingPlug>().isPlugged = false;
		// Sprite index 1 is the plugged look. It is switched back only when it is showing.
		if (GetComponent<SpriteRenderer>().sprite == spriteChanger.sprites[1])
		{
			spriteChanger.ChangeSprite();
		}
		Debug.LogWarning("PICKEDUP");
		isPickedUp = true;
		// While held, the wire end follows the plug.
		wire.ObjectControl(transform);
	}

	/// <summary>
	/// Invoked from an event when released.
	/// </summary>
	public void PutDown()
	{
		Debug.LogWarning("PUTDOWN");
		isPickedUp = false;

		//This part checks on its current bounds, determines wether there are more objects overlapping it.
		Collider2D[] hit = Physics2D.OverlapAreaAll(boxCol.bounds.min, boxCol.bounds.max);
		// The plug's own collider is always among the hits, so only more than one means an
		// overlap.
		if (hit.Length > 1)		//Because physically this cable collides with itself, the length is always at least 1.
		{
			Debug.Log(string.Format("Found {0} overlapping object(s)", hit.Length - 1));
			for (int i = 0; i < hit.Length; i++)
			{
				print("OBJ " + i + " is " + hit[i].name);				//Sort of debug purposes.
				// Only the one socket assigned to this plug is accepted. Other overlaps are
				// ignored.
				if (hit[i] == receivingPlug)									//If we found overlapping object in the hit array and it is the one we are expecting, in this case receivingPlug, then plug this in.
				{
					receivingPlug.GetComponent<ReceivingPlug>().Plugged(transform);
					spriteChanger.ChangeSprite();
					// Once plugged, the wire end follows the socket instead of the plug.
					wire.ObjectControl(receivingPlug.transform);
					break;
				}
			}
		}
	}

	#endregion
}
