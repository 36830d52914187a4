using UnityEngine;

/// <summary>
/// Sprite changer.
/// Changes GameObject's Sprite.
/// </summary>
public class SpriteChanger : MonoBehaviour 
{
	public Sprite[] sprites;		//Holds the sprites. Can be any length
	public int num;			//Current index of sprite

	private SpriteRenderer sr;

	#region Unity Methods

	void Awake()
	{
		sr = GetComponent<SpriteRenderer>();
		// Slot 0 is overwritten with the sprite the renderer starts with, so the array needs at
		// least one entry.
		sprites[0] = sr.sprite;		//Asigns the first sprite for anyone confused as to what is the :0th.
	}

	#endregion
	#region Public Methods
	/// <summary>
	/// Changes the sprite. By incrementing it.
	/// </summary>
	public void ChangeSprite()
	{
		num++;
		// At the last index, the next change goes back to 0.
		if (num > sprites.Length - 1) num = 0;				//Wrap around so you don't go out of bounds
		sr.sprite = sprites[num];
	}

	/// <summary>
	/// Sets the sprite to the given index.
	/// </summary>
	/// <param name="spriteNum">Sprite number.</param>
	public void ChangeSpriteOverride(int spriteNum)
	{
		num = spriteNum;
		// No bounds check. The index must be below sprites.Length.
		sr.sprite = sprites[spriteNum];
	}

	/// <summary>
	/// Randomizes the color
	/// </summary>
	public void RandomizeColor()
	{
		// Alpha stays 1, so only the hue changes.
		sr.color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f);
	}

	#endregion
}
