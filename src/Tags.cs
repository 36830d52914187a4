using UnityEngine;

/// <summary>
/// Simple static class for Tag references
/// </summary>
public class Tags : MonoBehaviour
{
	public const string gameController = "GameController";
	public const string mainCamera = "MainCamera";
	public const string suitcase = "Suitcase";
	/// <summary>
	/// The cutters only act on colliders with this tag.
	/// </summary>
	public const string wire = "Wire";
	public const string canvas = "Canvas";
}
