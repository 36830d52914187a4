using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Game Controller.
/// This script controls the whole game, well at least overall functions.
/// </summary>
public class GameController : MonoBehaviour 
{
	/// <summary>
	/// onStart is invoked through DoStart, which Suitcase calls, rather than from Unity's Start.
	/// </summary>
	public UnityEvent onStart; //Event invoked at :Start. Used everywhere for Timed Events or simply just events.
	public int bombsInLevel = 1;	//Amount of bombs set by designer
	public Image endImage;		//End Image. Used to display either Win or Lose after a bomb is done.
	public Sprite gameOverSprite, defusedSprite;	//Sprites for Lose and Win screens, respectively
	public float moveSpeed;		//Move speed at which the transition from On to Off or vice versa occurs
	public bool lampOn = true;	
	public GameObject black;	//Black large 2D square used for the Lamp game
	private Suitcase suitcase;
	private int bombs;		//Amount of bombs created so far

	// Use this for initialization
	void Start () 
	{
		// Requires an object tagged Suitcase.
		suitcase = GameObject.FindGameObjectWithTag(Tags.suitcase).GetComponent<Suitcase>();	//Ref
	}

	/// <summary>
	/// Invoked :onStart Event.
	/// </summary>
	public void DoStart()
	{
		if (onStart != null) onStart.Invoke();
	}

	/// <summary>
	/// Turns the lamp on or off.
	/// Used for Lamp game.
	/// </summary>
	public void TurnLampOnOff()
	{
		lampOn = !lampOn;
		black.SetActive(!lampOn); //Turns on/off black square of alpha 255
	}

	/// <summary>
	/// Turns stuff on or off.
	/// Used in Lamp game to switch between lamp sprites
	/// </summary>
	/// <param name="stuff">The GameObject we wish to switch between.</param>
	public void TurnStuffOnOff(GameObject stuff)
	{
		stuff.SetActive(!stuff.activeInHierarchy);
	}

	/// <summary>
	/// Ends the bounded bomb.
	/// </summary>
	/// <param name="won">If set to <c>true</c> the player wins. Otherwise when <c>false</c> -> Lose</param>
	public void End(bool won)
	{
		// Every finished bomb counts, whether it was won or lost. Only the result of the last bomb
		// decides the end screen.
		bombs++;							//Bomb diffused so increment bomb sounter

		// End runs once for each bomb. The end screen appears only when the count equals
		// bombsInLevel.
		if (bombs == bombsInLevel)			//Upon all bombs being diffused in order (bombs are placed from top to bottom)
		{
			endImage.gameObject.SetActive(true); //Turn on the End Image

			if (won == true)
			{
				endImage.sprite = defusedSprite;	//send off the last bomb as Defused
			}
			else
			{
				endImage.sprite = gameOverSprite;	//send of the last bomb as You Failed
			}

			// Resizes the image to the new sprite's pixel size.
			endImage.SetNativeSize();
			
			StartCoroutine(WaitForEnd(won));	//Wait for few seconds
		}
	}

	#region Private Methods
	/// <summary>
	/// Waits for the end.
	/// </summary>
	/// <returns>Wait enumerator.</returns>
	/// <param name="win">If set to <c>true</c> Win.</param>
	private IEnumerator WaitForEnd(bool win)
	{
		float waitTime;
		// A loss waits longer, 5 seconds against 1, so the game over screen stays up before the
		// restart.
		if (win == true) waitTime = 1;
		else waitTime = 5;
		yield return new WaitForSeconds(waitTime);

		//Load next level if won. Otherwise reload current level
		if (win == true) Application.LoadLevel(Application.loadedLevel + 1);
		else Application.LoadLevel(Application.loadedLevel);
	}
	#endregion
}
