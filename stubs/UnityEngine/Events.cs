// A plain stand-in for the Unity engine, written from what src/ calls: events.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>
	/// A list of calls, made in the order they were added.
	/// </summary>
	public class UnityEvent
	{
		private List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			calls.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray()) call();
		}
	}
}
