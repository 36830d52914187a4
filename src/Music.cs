using UnityEngine;

/// <summary>
/// Keeps the background music alive across scenes.
/// </summary>
public class Music : MonoBehaviour 
{
	#region Private Methods

	/// <summary>
	/// Without this, a scene load would destroy the music object and restart or stop the track.
	/// </summary>
	void Awake()
	{
		//We sure that the background music doesn't destroy on each scene
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{

	}

	#endregion
}
