using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using System.Collections.Generic;

/// <summary>
/// Bomb Game.
/// This instructs how the bomb behaves.
/// </summary>
public class Bomb : MonoBehaviour 
{
	[SerializeField] private int[] digits;
	public bool diffused;
	public int number;						//How many seconds the bomb has left
	public List<GameObject> wires = new List<GameObject>();			//Wires inserted
	public List<GameObject> wiresNeeded = new List<GameObject>();	//Wires needed to defuse the bomb
	public bool hackDone = true;
	public bool overloadDone = true;
	public SpriteChanger[] timerNumbers;
	public ParticleSystem[] sweat;
	public GameObject explosion;	
	public UnityEvent onWin;		//Event invoked on the win
	public UnityEvent onLose;		//Event invoked on the lose
	public bool dirSpecific;		//Variable used to determine wether the order of needed wires preserved or not
	private int fullTime;
	private float timer;
	private int wiresMatched;		//How many needed wires have been matched

	// Use this for initialization.
	void Start () 
	{
	
	}
	
	//Update is called once per frame.
	void Update () 
	{
		// While armed and not exploded, the countdown ticks once per second; once defused, the same
		// timer drives a 0.2 second blink of the digits.
		if(diffused != true)
		{
			timer -= Time.deltaTime;

			if (timer <= 0 && explosion.activeInHierarchy == false)
			{
				Timer();
				// Resetting to exactly one second, rather than adding, drops any leftover fraction
				// of the frame.
				timer = 1;
			}
		}
		else
		{
			timer -= Time.deltaTime;

			if (timer <= 0)
			{
				for (int i = 0; i < timerNumbers.Length; i++)
				{
					// Toggling each digit's active state makes the defused timer flash on and off.
					timerNumbers[i].gameObject.SetActive(!timerNumbers[i].gameObject.activeInHierarchy);
				}

				timer = 0.2f;
			}
		}
	}
	#region Public Methods
	/// <summary>
	/// Timer function for the numbers
	/// </summary>
	private void Timer()
	{
		// Rebuilds the count from the displayed digits and then subtracts one second. For example,
		// number 42 becomes digits [2,4], giving fullTime 42 and then 41.
		fullTime = 0;		//Reset the fulltime
		char[] nums = number.ToString().ToCharArray();	//Seperates the number into characters
		System.Array.Reverse(nums);	//Reverses it
		// Sized to the display, so a number with more digits than timerNumbers would throw here.
		// Digits beyond the number's length stay zero, which shows leading zeros.
		int[] digits = new int[timerNumbers.Length];

		for (int i = 0; i < nums.Length; i++)
		{
			digits[i] = int.Parse(nums[i].ToString());

			// Each digit is weighted by its place: index 0 counts ones, index 1 counts tens, and
			// so on.
			fullTime += Mathf.CeilToInt(Mathf.Pow(10,i) * digits[i]);
		}

		for (int i = 0; i < timerNumbers.Length; i++)
		{
			//Seperate snum into digits and asign it to the sprites.
			timerNumbers[i].ChangeSpriteOverride(digits[i]);
		}

		fullTime-= 1;
		number = fullTime;	//Bind whole number with the number int
		for (int i = 0; i < sweat.Length; i++)
		{
			// Sweat emission grows by 0.2 per second, so it builds up as time runs out.
			sweat[i].emissionRate += 0.2f;
		}
		
		// Reaching zero explodes the bomb and invokes the lose event in that same tick.
		if (number <= 0)
		{
			//Explode and invoke a lose event
			Explode(); 
			Lose();
		}
	}

	/// <param name="wire">This GameObject.</param>
	public void AddWire(GameObject wire)
	{
		wires.Add(wire);
		if (dirSpecific == true)
		{
			// In order mode, every wire inserted so far must match the needed wire at the same
			// position. The first mismatch loses.
			for (int i = 0; i < wires.Count && i < wiresNeeded.Count; i++)
			{
				if (wires[i] != wiresNeeded[i] && explosion.activeInHierarchy == false)
				{
					Explode();
					Lose();
				}
			}

			// Winning also needs no explosion shown and the hack and overload both done. Those
			// default to true, so levels without them don't block a win.
			if (wires.Count == wiresNeeded.Count && explosion.activeInHierarchy == false && hackDone == true && overloadDone == true)
			{
				Win();
			}
		}
		else
		{
			// In any-order mode, matched wires are removed from the list. An unmatched wire left
			// behind means a wrong wire and a loss, once.
			for (int i = 0; i < wires.Count; i++) 
			{
				for (int j = 0; j < wiresNeeded.Count; j++)
				{
					if (wires[i] == wiresNeeded[j])
					{
						wires.Remove(wires[i]);
						// Winning needs wiresMatched to reach wiresNeeded.Count.
						wiresMatched++;	//With this we can't have number the same wire twice
						break;
					}
				}
			}

			if (wires.Count == 0)
			{
				print("NOT DEAD YET");
			}
			else if (explosion.activeInHierarchy == false)
			{
				Explode();
				Lose();
			}

			if (wiresMatched == wiresNeeded.Count && explosion.activeInHierarchy == false && hackDone == true && overloadDone == true)
				{
					Win();
				}
		}
	}
	/// <summary>
	/// Invoked from a separate game to get a feedback of sorts
	/// </summary>
	/// <param name="isHacked">If set to <c>true</c> is hacked.</param>
	public void Hack(bool isHacked)
	{
		hackDone = isHacked;
		// Hack or overload may finish after the last wire, so the win is rechecked here too.
		CheckIfWon();
	}

	/// <summary>
	/// Invoked from a separate game to get a feedback of sorts
	/// </summary>
	/// <param name="isOverloaded">If set to <c>true</c> is overloaded.</param>
	public void Overload(bool isOverloaded)
	{
		overloadDone = isOverloaded;
		CheckIfWon();
	}
	/// <summary>
	/// Checks if we win
	/// </summary>
	private void CheckIfWon()
	{
		if (dirSpecific == true)
		{
			if (wires.Count == wiresNeeded.Count && explosion.activeInHierarchy == false && hackDone == true && overloadDone == true)
			{
				Win();
			}
		}
		else
		{
			if (wiresMatched == wiresNeeded.Count && explosion.activeInHierarchy == false && hackDone == true && overloadDone == true)
			{
				Win();
			}
		}
	}
	/// <summary>
	/// What happens when bomb explodes.
	/// </summary>
	public void Explode()
	{
		explosion.SetActive(true);
		// The bomb object is hidden one second later, after the explosion has shown.
		StartCoroutine(WaitForExplosion());
	}

	private IEnumerator WaitForExplosion()
	{
		yield return new WaitForSeconds(1);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Invokes onLose event
	/// </summary>
	public void Lose()
	{
		if (onLose != null) onLose.Invoke();
	}

	/// <summary>
	/// Invokes onWin event.
	/// </summary>
	public void Win()
	{ 
		// A bomb is won only once, however often the hack or overload reports again.
		if (diffused == true) return;
		// Setting diffused switches Update from counting down to blinking, so the timer stops.
		diffused = true;
		if (onWin != null) onWin.Invoke();
	}

	#endregion
}
