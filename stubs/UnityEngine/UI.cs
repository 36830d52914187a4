// A plain stand-in for the Unity engine, written from what src/ calls: UI image and text.
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		private float startAlpha, targetAlpha, duration, elapsed;

		#region Public Methods

		/// <summary>
		/// Moves the alpha from where it is to the target over the duration, frame by frame.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			startAlpha = color.a;
			targetAlpha = alpha;
			this.duration = duration;
			elapsed = 0;
			Host.fades.Add(this);
		}

		/// <summary>
		/// No layout to change here.
		/// </summary>
		public void SetNativeSize()
		{
		}

		#endregion

		/// <summary>
		/// One frame of the fade; true once it is done.
		/// </summary>
		internal bool Fade(float deltaTime)
		{
			elapsed += deltaTime;
			float part = duration > 0 ? System.Math.Min(1, elapsed / duration) : 1;
			color.a = startAlpha + (targetAlpha - startAlpha) * part;
			return part >= 1;
		}
	}

	public class Text : Component
	{
		public string text = "";
		public int fontSize = 14;
	}
}
