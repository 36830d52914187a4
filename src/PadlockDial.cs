using UnityEngine;

/// <summary>
/// Padlock that handles a singular dial.
/// Simply reports to it's parent upon change.
/// </summary>

public class PadlockDial : MonoBehaviour 
{
	public int dialNumber;
	public Suitcase suitcase;

	#region Unity Methods
	// Use this for initialization
	void Start () 
	{
		if (suitcase == null)
		{
			suitcase = GameObject.FindGameObjectWithTag(Tags.suitcase).GetComponent<Suitcase>();
		}
	}

	#endregion
	#region Public Methods

	/// <summary>
	/// Reports the correct dial to the Suitcase Game.
	/// </summary>
	/// <param name="sc">Sc.</param>
	public void Report(SpriteChanger sc)
	{
		// dialNumber must be between 0 and 3 to fit Suitcase's four dials.
		suitcase.ReportDial(sc.num, dialNumber);
	}

	#endregion
}
