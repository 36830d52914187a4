using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Receiving Plug.
/// This is the socket for the plug and where the wire has it's source of control.
/// </summary>
public class ReceivingPlug : MonoBehaviour 
{
	public UnityEvent onPlugged;		//Optional event :onPlugged
	public bool isPlugged;

	//Reference
	private Transform plug;
	private Transform startObj;

	//Variables to assign old positions before unplugging occurs
	private Vector3 oldPos;
	private Vector3 startOldPos;

	#region Unity Methods
	//Use this for initialization
	void Start () 
	{
	
	}

	#endregion
	#region Private Methods

	/// <summary>
	/// Plugged.
	/// </summary>
	/// <param name="obj">Object it expects as plug.</param>
	public void Plugged(Transform obj)
	{
		print("plugged");
		isPlugged = true;
		plug = obj;
		startObj = plug.GetComponent<Plug>().wire.transform;
		// The plug snaps to the socket's position and rotation.
		plug.position = transform.position;
		plug.eulerAngles = transform.eulerAngles;
		if (onPlugged != null) onPlugged.Invoke();
	}
	/// <summary>
	/// We need to update the position when plugged
	/// </summary>
	void Update()
	{
		if (isPlugged == true)
		{
			// This keeps the plug and the wire on the socket if the socket moves.
			plug.position = transform.position;
			plug.GetComponent<Plug>().wire.ObjectControl(transform);
		}
	}

	#endregion
}
