using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Suitcase.
/// </summary>
public class Suitcase : MonoBehaviour 
{
	public int codeRequired;		//Code required
	public int codeWritten;		//Code so far
	public bool padOpen;			//Yeah, are we open or closed
	public bool flapOneOpen, flapTwoOpen;
	public bool unlocked;			//If unlocked
	public bool opening;
	public bool boobytrapped;
	public GameObject padUI, bomb, trapWire;	//Sort of references
	public UnityEvent onOpenTwo, onOpenThreeFour, onUnlock, onPadUnlock, onOpened, onTrapEvaded;	//Events
	public Texture2D openHandCursor;	
	public Texture2D closedHandCursor;
	public float mouseDist;		//Distance of the mouse pull
	private Camera cam;
	private Vector2 mouseStartPos, mousePos;

	//All four dials.
	private int[] dial = new int[4];

	#region Unity Methods

	// Use this for initialization
	void Start () 
	{
		cam = GameObject.FindGameObjectWithTag(Tags.mainCamera).GetComponent<Camera>();	//Setting camera from main
		// The bomb is turned on briefly so its Awake runs, then turned off until the case opens.
		bomb.SetActive(true);																			//Toggling the bomb so that it runs :Awake
		GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>().DoStart();		//We want the onStart to be definetley :Active
		bomb.SetActive(false);																			//And we didnt want the bomb to be :Active
	}

	#endregion
	#region Public Methods

	/// <summary>
	/// Reports the dial to keeper.
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="dialNum">Dial number.</param>
	public void ReportDial(int num, int dialNum)
	{
		dial[dialNum] = num; //We wait for singular value, no ++ because it will just overwrite the currently pressed dial.
		// The dials combine into a four-digit value. For example, dials [1,2,3,4] give 1234.
		codeWritten = dial[0] * 1000 + dial[1] * 100 + dial[2] * 10 + dial[3];		//Nomenclature: wxyz
	}

	#endregion
	#region Events
	/// <summary>
	/// Determines whether codes are same.
	/// </summary>
	public void PressPadButton()
	{
		if (codeWritten == codeRequired)
		{
			padUI.SetActive(false);		//Turn off the UI
			padOpen = true;				//On console=UI :ON, we can open flaps.
			PadUnlock();				//Event invocation
		}
		// Unlock is tried even after a wrong code. It still needs all three conditions.
		Unlock();							//Check if able to unlock
	}

	/// <summary>
	/// Turns the flap, no effect if padlock isn't opened.
	/// </summary>
	/// <param name="flapNum">Flap number.</param>
	public void FlipFlap(int flapNum)
	{
		if (padOpen)
		{
			if (flapNum == 1) flapOneOpen = !flapOneOpen;
			else flapTwoOpen = !flapTwoOpen;	//Toggles the flap, need padlock open first tho
			Unlock();	//Unlock
		}
	}

	/// <summary>
	/// Opens the flaps. Event invoked only at last flap.
	/// </summary>
	/// <param name="flap">Flap we wish to toggle. Needed to know twhich hinge to react to mouse pull.</param>
	public void OpenFlap(GameObject flap)
	{
		if (padOpen)
		{
			flap.GetComponent<SpriteChanger>().ChangeSprite();
		}
	}

	/// <summary>
	/// Invoked on cursor entering the collider and the GameObject is unlocked.
	/// Changes cursor to Open Hand cursor after padlock and flaps are open.
	/// </summary>
	void OnMouseEnter()
	{
		if (unlocked)
		{
			Cursor.SetCursor(openHandCursor, Vector2.zero, CursorMode.Auto);
		}
	}

	/// <summary>
	/// Gets the button and if unlocked, draws the closed hand cursor and commences the playerControlled opening of the suitcase
	/// </summary>
	void OnMouseOver()
	{
		if (Input.GetButtonDown("Fire1") && unlocked)
		{
			Cursor.SetCursor(closedHandCursor, Vector2.zero, CursorMode.Auto);
			opening = true;
			// mousePos holds last frame's position, since Update sets it after this runs.
			mouseStartPos = mousePos;
		}
		else if (Input.GetButtonUp("Fire1") && unlocked)
		{
			Cursor.SetCursor(openHandCursor, Vector2.zero, CursorMode.Auto);
			opening = false;
		}
	}

	/// <summary>
	/// Resets the cursor to default, if ceased opeing and isn't unlocked.
	/// </summary>
	void OnMouseExit()
	{
		if (unlocked && !opening)
		{
			Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
		}
	}

	//Each update checked if the player has given input, and the flaps are closed. In this case toggles the opening flag.
	void Update()
	{
		mousePos = cam.ScreenToWorldPoint(Input.mousePosition);

		//If opening, get the distance the mouse has moved to the current.
		//CeilTo rounds up the mouseDist so we get discrete states, each represeting a sprite in the row showing it opening
		//If the bomb is boobytrapped turn on the trap and wait for evasion.
		//If not, or fully open, destroy this script, and the box collider.
		//Closing at fully open would have been possible, but i felt keeping it open was a better choice for the game.

		if (Input.GetButtonUp("Fire1") && unlocked && opening)
		{
			Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
			opening = false;
		}

		if (Input.GetButton("Fire1") && unlocked && opening)
		{
			//Mouse has moved to mousePos position
			mouseDist = Mathf.Abs(mouseStartPos.y * -1 + mousePos.y);       //like 100% sure 4 is max so gave 1 to it        

			// Rounding up maps the drag to stages 1 through 4. Distances above 4, or exactly 0,
			// fall to the default and do nothing.
			switch (Mathf.CeilToInt(mouseDist))
			{
				case 1:
					GetComponent<SpriteChanger>().ChangeSpriteOverride(0);
					trapWire.SetActive(false);
					break;
				case 2:
					GetComponent<SpriteChanger>().ChangeSpriteOverride(1);
					if (boobytrapped)
					{
						trapWire.SetActive(true);
					}
					// At stage 2 the bomb is hidden, so the trap wire can be cut first.
					bomb.SetActive(false);
					OpenTwo();
					break;
				case 3:
					GetComponent<SpriteChanger>().ChangeSpriteOverride(2);
					bomb.SetActive(true);
					trapWire.SetActive(false);
					if (boobytrapped)
					{
						bomb.GetComponent<Bomb>().Explode();
						bomb.GetComponent<Bomb>().Lose();
						// The trap is cleared after it fires, so it fires only once.
						boobytrapped = false;
					}
					OpenThreeFour();
					break;
				case 4:
					Opened();
					bomb.SetActive(true);
					if (boobytrapped)
					{
						bomb.GetComponent<Bomb>().Explode();
						bomb.GetComponent<Bomb>().Lose();
						boobytrapped = false;
					}
					OpenThreeFour();
					GetComponent<SpriteChanger>().ChangeSpriteOverride(3);
					Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
					// At full open, the collider and this script are removed, so the case stays
					// open.
					Destroy(GetComponent<BoxCollider2D>());
					Destroy(GetComponent<SpriteChanger>());
					Destroy(this);
					break;
				default:
					break;
			}
		}
	}

	#endregion

	#region Unsorted Events
	/// <summary>
	/// Sorry, misnomer. This is for if the bomb is boobytrapped.
	/// </summary>
	/// <param name="isTrapped">If set to <c>true</c> is trapped.</param>
	public void BoobyTrapped(bool isTrapped)
	{
		boobytrapped = isTrapped;
		print("EVADED BOOBYTRAP");
		// Called to evade the trap, though isTrapped is stored as given.
		TrapEvaded();
	}

	public void Unlock()
	{
		if (padOpen == true && flapOneOpen == true && flapTwoOpen == true)
		{
			if (onUnlock != null) onUnlock.Invoke();
			// After unlocking, the hover and drag handlers take effect.
			unlocked = true;
		}
	}

	public void PadUnlock()
	{
		if (onPadUnlock != null) onPadUnlock.Invoke();
	}

	public void Opened()
	{
		if (onOpened != null) onOpened.Invoke();
	}
	
	public void OpenThreeFour()
	{
		if (onOpenThreeFour != null) onOpenThreeFour.Invoke();
	}

	public void OpenTwo()
	{
		if (onOpenTwo != null) onOpenTwo.Invoke();
	}

	public void TrapEvaded()
	{
		if (onTrapEvaded != null) onTrapEvaded.Invoke();
	}

	#endregion
}
