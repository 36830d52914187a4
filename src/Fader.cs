using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Fader.
/// This script is used multiple times to create a fading animation from an image
/// </summary>
public class Fader : MonoBehaviour 
{
	public bool fadeIn;
	public float time;
	public float wait;
	public Sprite s;
	public Color c;
	
	private float alpha;
	private Image img;

	#region Unity Methods

	// Use this for initialization
	void Start () 
	{
		RectTransform rect = GetComponent<RectTransform>();

		// Assumes an object tagged Canvas exists in the scene.
		transform.SetParent(GameObject.FindGameObjectWithTag(Tags.canvas).transform);	//Place this in canvas
		// Being the first sibling draws it behind the rest of the canvas.
		transform.SetAsFirstSibling();			//Set this GameObject first in hierarchy so it appears behind all else in canvas
		rect.anchoredPosition = new Vector2(0,0);	//Center this on the canvas
		// Scale follows screen width against a 1000 pixel base. At 1920 wide, for example, this
		// gives 2.304.
		rect.localScale = new Vector3(1.2f * Screen.width / 1000,1.2f * Screen.width / 1000, 1.2f);	//Scale it to fit the canvas, while keeping aspect ratio intact
		
		img = GetComponent<Image>();	//Getting references

		img.sprite = s;		//Applying the sprite
		img.color = c;		//Applying the color

		//Choosing the :alpha variable
		if (fadeIn == true)
		{
			// Here alpha is the target of the fade, not its start.
			alpha = 1; //END at full alpha
			img.CrossFadeAlpha(0, 0, true); //START at invisible alpha
		}
		else
		{
			alpha = 0; //END at invisible alpha
		}

		StartCoroutine(Wait());	//Starting the coroutine
	}

	#endregion
	#region Private Methods
	/// <summary>
	/// Wait function. Uses Unity Coroutine.
	/// </summary>
	/// <returns>The wait enumerator.</returns>
	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(wait);	//Wait for set time before fading

		Fade();	//Fade the image
	}
	/// <summary>
	/// Main function that actually performs the fading
	/// </summary>
	private void Fade()
	{
		// The last argument true makes the fade ignore Time.timeScale.
		img.CrossFadeAlpha(alpha, time, true);	//Cross fades from current image alpha to :alpha
	}

	/// <summary>
	/// Sets up the Fader
	/// </summary>
	/// <param name="fadingIn">If set to <c>true</c> then set :alpha to be opaque</param>
	/// <param name="fadeTime">Fade time.</param>
	/// <param name="waitTime">Wait time.</param>
	/// <param name="imgSprite">Image sprite.</param>
	/// <param name="imgColor">Image color.</param>
	public void Setup(bool fadingIn, float fadeTime, float waitTime, Sprite imgSprite, Color imgColor)
	{
		// Setup only stores values. Start reads them, so Setup must be called before Start runs.
		fadeIn = fadingIn;
		time = fadeTime;
		wait = waitTime;
		s = imgSprite;
		c = imgColor;
	}
	#endregion
}
