using UnityEngine;

/// <summary>
/// Generator.
/// A simple script that handles awhat happens with the Generator sprite.
/// </summary>
public class Generator : MonoBehaviour 
{
	public float number;					//We can overload the bomb by reaching over 100, so this just gives that variable
	public ReceivingPlug receiverPlug; 
	public Bomb bomb;
	public GameObject sparks;
	public SpriteChanger[] timerNumbers;	
	[SerializeField] private int[] digits;
	private bool over;
	private int fullTime;
	private float timer;

	#region Unity Methods

	void OnMouseEnter()
	{
		over = true;
	}

	void OnMouseExit()
	{
		over = false;
	}

	void Update()
	{
		if (over == true)
		{
			// While hovered, the value drains at 25 per second, so it must be pumped back up
			// faster than that.
			number -= Time.deltaTime * 25;

			if (number < 0)
			{
				// Clamped to just above zero instead of to zero.
				number = 0.1f;
			}
		}
	}

	#endregion
	#region Public Methods

	public void AddToNumber(float num)
	{
		number += num;
		Timer();							//Call the Timer function on every increment and setting of the number, so it doesn't ever lag behind

		// Overloading needs the value above 99 and the generator's plug to be in place. Each later
		// add while still above 99 calls Overload again.
		if (number > 99 && receiverPlug.isPlugged == true)
		{
			bomb.Overload(true);			//Overload function of current bomb (bomb on this canvas) called and set to true
			sparks.SetActive(true);
		}
	}

	#endregion
	#region Private Methods

	private void Timer()
	{
		for (int i = 0; i < timerNumbers.Length; i++)
		{
			//Technically, every button that changes the number of  Generator (Add/Sub) only deal with numbers
			//up to 10 therefore no overflow should be possible. Thus I can set the numbers here randomly with
			//the same range as number of sprites for each SpriteChanger.
			timerNumbers[i].ChangeSpriteOverride(Random.Range(0, timerNumbers[i].sprites.Length));
		}
	}

	#endregion
}
