using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Clickable.
/// This script is used on GameObjects that respond to cursor and clicks.
/// </summary>
public class Clickable : MonoBehaviour 
{
	public UnityEvent onPress;		//Event invoked when button is pressed
	public UnityEvent onRelease;	//Event invoked when button is released
	/// <summary>
	/// Releasing on exit keeps a drag from staying held when the cursor slips off the collider.
	/// </summary>
	public bool releaseOnExit;		//If true mouse instantly releases when it moves away from its origin
	public string button = "Fire1";

	#region Unity Methods

	/// <summary>
	/// OnMouseOver only fires while the cursor is over this collider, so a press or release made
	/// elsewhere is not seen.
	/// </summary>
	void OnMouseOver()
	{
		if (Input.GetButtonDown(button))
		{
			Press();
		}

		if (Input.GetButtonUp(button))
		{
			Release();
		}
	}

	void OnMouseExit()
	{
		if (releaseOnExit == true)
		{
			Release();
		}
	}

	#endregion
	#region Public Methods

	/// <summary>
	/// Invokes the onPress event.
	/// </summary>
	public void Press()
	{
		if (onPress != null) onPress.Invoke();
	}

	/// <summary>
	/// Invokes the onRelease event.
	/// </summary>
	public void Release()
	{
		if (onRelease != null) onRelease.Invoke();
	}

	#endregion
}
