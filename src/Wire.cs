using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Wire.
/// </summary>
public class Wire : MonoBehaviour 
{
	public UnityEvent onCut;	//Event invoked on cut

	#region Public Methods

	/// <summary>
	/// Invokes the onCut event.
	/// </summary>
	public void Cut()
	{
		// The effect of cutting comes from the listeners set on onCut.
		if (onCut != null) onCut.Invoke();
	}

	#endregion
}
