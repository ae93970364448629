// Stand-in for UnityEngine.Events: the UI's events, holding listeners as delegates so that Instantiate can point
// a clone's listeners into the clone.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal List<Delegate> calls = new List<Delegate>();

		internal UnityEventBase Copy()
		{
			var copy = (UnityEventBase)MemberwiseClone();
			copy.calls = new List<Delegate>(calls);
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { calls.Add(call); }

		public void Invoke()
		{
			foreach (Delegate d in calls.ToArray()) Engine.Guard(() => ((UnityAction)d)());
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in calls.ToArray()) Engine.Guard(() => ((UnityAction<T0>)d)(arg0));
		}
	}
}
