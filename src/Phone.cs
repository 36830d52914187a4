using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Phone.
/// Used when the random dialogue is needed, or static dialogue.
/// </summary>
public class Phone : MonoBehaviour 
{
	public string[] dialogue;		//Array of dialogue - self explanatory
	public Text txt;				//Text reference
	public float waitTime;		//Wait time
	public bool randomMode;	//randomMode ? random : static

	//Reference
	private Animator anim;

	#region Unity Methods
	// Use this for initialization
	void Start () 
	{
		anim = GetComponent<Animator>();
		txt.fontSize = txt.fontSize * Screen.width / 1000;

		if (randomMode == true)
		{
			StartCoroutine(RandomMode());
		}
		else
		{
			// Static mode shows only the first line. Later lines need calls to NextDialogue.
			NextDialogue(0);
		}
	}

	#endregion

	#region Private Methods
	public void NextDialogue(int num)
	{
		anim.SetTrigger("SMS");
		txt.text = dialogue[num];
	}

	/// <summary>
	/// Random Mode.
	/// </summary>
	/// <returns>The mode enumerator.</returns>
	private IEnumerator RandomMode()
	{
		yield return new WaitForSeconds(waitTime);
		anim.SetTrigger("SMS");
		txt.text = dialogue[Random.Range(0, dialogue.Length)];
		// Each pass starts a new coroutine, so messages repeat every waitTime seconds for as long
		// as the object lives.
		StartCoroutine(RandomMode());
	}

	#endregion
}
