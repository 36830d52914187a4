using UnityEngine;

/// <summary>
/// Wire script.
/// This one gets a bit complicated.
/// To cut corners I have created this using another parent holding four parts: XWire, YWire and start and control position.
/// The XWire and YWire has the same size, so I can just rotate them to face opposite direction depending on the ::wire vector.
/// Wire filter is used on the control position and both parts are stretched to it's length.
/// </summary>
public class WireScript : MonoBehaviour 
{
	public float wireWidth;		//This is how wide the wire is
	public Transform wireX;		//References
	public Transform wireY;		
	public Transform mouse;
	private Transform controlObj;
	private float distX;		//Distance the mouse is away from it's origin x wise.
	private float distY;		//Distance the mouse is away from it's origin y wise.
	private Vector3 guidePos;
	private Vector3 startPos;	//Orgin
	private Vector3 mousePos;	//Control position
	private Camera cam;

	#region Unity Methods
	void Awake () 
	{
		startPos = transform.position;
		cam = GameObject.FindGameObjectWithTag(Tags.mainCamera).GetComponent<Camera>();
	}

	/// <summary>
	/// Gets the ::mousePos and updates it each frame, also updates wire parts.
	/// </summary>
	void Update()
	{
		startPos = transform.position;	//Updates the position of the Wire parent Object. Can just be .anchoredPosition for a UI gameObject
		mousePos = cam.ScreenToWorldPoint(Input.mousePosition);	//Position on the mouse in 2D
		// controlObj must be set through ObjectControl first. Plug does this in Awake.
		UpdateWire(controlObj.position);
	}
	#endregion

	#region Public Methods
	/// <summary>
	/// Updates the wire. 
	/// </summary>
	/// <param name="controlPos">Control position. Mouse position. Some specific shape depending on ::controlObj.</param>
	public void UpdateWire(Vector3 controlPos)
	{
		// The 0.7777 factor scales world distance to the wire sprite's local scale.
		distX = (Mathf.Abs(startPos.x * -1 + controlPos.x)) * 0.7777f; //Abs and * -1 are used due to having positive x to the right	
		distY = (Mathf.Abs(startPos.y * -1 + controlPos.y)) * 0.7777f;

		//I know there are easier ways, but just looking at it rotationally is easier than having to deal with mirroring and such. Just rotate them and have them complimenting eachother
		if (distX > distY) //I.e. if mouse closer to X = more off x axis
		{
			guidePos = new Vector3(controlPos.x, startPos.y); //Sets x pos off of controlPos and y of startPos. Last two lines of sort of same effect
		}
		else //Same for Y axis
		{
			guidePos = new Vector3(startPos.x, controlPos.y); //Just like the other one, had to be done sort of this way to avoid clipping and for the wire parts to compliment eachother
		}

		// Each part is centred halfway along its own axis and sits on the bend's line.
		wireX.position = new Vector3((startPos.x + controlPos.x) / 2, guidePos.y);	//Middle between Avg x value of start and control and acc. y of guideVector
		wireY.position = new Vector3(guidePos.x, (startPos.y + controlPos.y) / 2);	//Same, but for the Y axis wire

		// Only the long side of each part is stretched. The width stays at wireWidth.
		wireX.localScale = new Vector3(distX, wireWidth); //Just scaling it by distances.
		wireY.localScale = new Vector3(wireWidth, distY); //To avoid over stretching the parts, I then use rotations depending on comparison from which side mouse is closer by above.
	}

	/// <summary>
	/// Sets the transform of object controlling the control position of the wire.
	/// </summary>
	/// <param name="obj">Object.</param>
	public void ObjectControl(Transform obj)
	{
		controlObj = obj;
	}
	#endregion
}
