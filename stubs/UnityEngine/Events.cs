// Stand-in for Unity's UnityEngine.Events (the engine is not available here): UnityEvent and
// UnityEvent<T0> call the listeners added with AddListener, in the order added. Persistent
// (inspector) listeners do not exist here; the start wires controls with AddListener.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> calls = new List<Delegate>();


		// For Instantiate: the clone's own event, whose listeners on objects of the original
		// hierarchy call the matching cloned objects, as Unity's clones call their own copies.
		internal UnityEventBase CopyFor(IDictionary<object, object> clones)
		{
			var copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (var call in calls)
				copy.calls.Add(call.Target != null && clones.TryGetValue(call.Target, out var clone)
					? Delegate.CreateDelegate(call.GetType(), clone, call.Method)
					: call);
			return copy;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => calls.Add(call);

		// Listeners added or removed by a listener take effect from the next Invoke.
		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray()) call();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => calls.Add(call);

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
		}
	}
}
