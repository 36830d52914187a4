using UnityEngine;

/// <summary>
/// Wire cutters.
/// </summary>
public class WireCutters : MonoBehaviour 
{
	private BoxCollider2D boxCol;

	#region Unity Methods

	// Use this for initialization
	void Start () 
	{
		boxCol = GetComponent<BoxCollider2D>();
	}

	#endregion
	#region Public Methods
	public void Cut()
	{
		//This part checks on its current bounds, determines wether there are more objects overlapping it.
		Collider2D[] hit = Physics2D.OverlapAreaAll(boxCol.bounds.min, boxCol.bounds.max);
		// The cutters' own collider is always among the hits.
		if (hit.Length > 1)		//Because physically the cutters collide with themselves, the length is always at least 1.
		{
			Debug.Log(string.Format("Found {0} overlapping object(s)", hit.Length - 1));
			for (int i = 0; i < hit.Length; i++)
			{
				print("OBJ " + i + " is " + hit[i].name);				//Sort of debug purposes.
				// A tagged object without a Wire component would throw here.
				if (hit[i].CompareTag(Tags.wire))						//Since we can only cut wires, we just check the Tag.
				{
					hit[i].GetComponent<Wire>().Cut();
					// Only the first wire found is cut per call.
					break;
				}
			}
		}
	}

	#endregion
}
