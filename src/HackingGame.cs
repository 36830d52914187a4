using UnityEngine;

/// <summary>
/// Hacking Game.
/// This srcipt instructs how the hacking game behaves.
/// </summary>
public class HackingGame : MonoBehaviour 
{
	public Transform[] numberSpots;		//Number spots where the Cursor lands
	public Sprite[] numberSprites;		//Number sprites potentially used in spots
	public int[] numbers;
	public Sprite correct;				//Sprite toggled when the correct input is given
	public ReceivingPlug rPlug;			//Ref
	public Bomb bomb;					//Ref

	private int num;
	/// <summary>
	/// This large start value keeps the cursor still until StartGame sets it to 3.
	/// </summary>
	private float timer = 10000000;		//Just a high number, because I feel this is a better than some magic number, quite readable as well.
	private bool gotInput;
	private bool won;

	// Use this for initialization
	void Start () 
	{
		numbers = new int[numberSpots.Length];

		for (int i = 0; i < numberSpots.Length; i++)
		{
			numbers[i] = Random.Range(0, numberSprites.Length);		//Get randomly 
			numberSpots[i].GetComponent<SpriteRenderer>().sprite = numberSprites[numbers[i]];
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Countdown to start
		timer -= Time.deltaTime;

		if (timer <= 0 && won == false)
		{
			// Uses num + 1 before incrementing, so num must stay below numberSpots.Length - 1. The
			// win check further down keeps it there.
			transform.position = new Vector2(numberSpots[num + 1].position.x, transform.position.y);
			num++;

			// A step that passes with no input restarts the whole sequence.
			if (gotInput == false)
			{
				Reset();
			}

			// The last spot is never checked against input. Reaching it counts as done.
			if (num >= numberSpots.Length - 1)
			{
				bomb.Hack(true);
				won = true;
				// This removes only the component, not the GameObject.
				Destroy(this);
				print("You win!");
			}
			// A reset keeps its own 3 second pause.
			if (gotInput == true) timer = 1.5f;
			print(num);
			gotInput = false;
		}
	}

	#region Public Methods
	/// <summary>
	/// Function for player input.
	/// </summary>
	/// <param name="number">Number this function process.</param>
	public void Input(int number)
	{
		// Input is ignored until the hacking plug is inserted.
		if (rPlug.isPlugged == true)
		{
			gotInput = true;
			if (number == numbers[num])			//If correct.
			{
				numberSpots[num].GetComponent<SpriteRenderer>().sprite = correct;
				print("CORRECT");
			}
			else	//If not
			{
				print("FAILED! Was: " + numbers[num] + " you typed: " + number);
				Reset();
			}
		}
	}	

	/// <summary>
	/// Resets the whole minigame if the wrong number is pressed.
	/// </summary>
	private void Reset()
	{
		transform.position = new Vector2(numberSpots[0].position.x, transform.position.y);
		num = 0;
		// After a reset, there is a 3 second pause before the cursor moves again.
		timer = 3;

		for (int i = 0; i < numberSpots.Length; i++)
		{
			numbers[i] = Random.Range(0, numberSprites.Length);
			numberSpots[i].GetComponent<SpriteRenderer>().sprite = numberSprites[numbers[i]];
		}
	}

	public void StartGame()
	{
		timer = 3;
	}
	#endregion
}
