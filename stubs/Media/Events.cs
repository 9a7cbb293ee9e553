// Stand-in (stubs/): Unity's UnityEngine.Events (UnityEvent, UnityAction): runtime listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] List<Delegate> calls;

		protected void Add(Delegate d) { (calls ??= new List<Delegate>()).Add(d); }
		protected void Remove(Delegate d) { calls?.Remove(d); }
		public void RemoveAllListeners() { calls?.Clear(); }
		// A copy, so listeners may add or remove listeners while being called.
		protected Delegate[] Calls() { return calls == null ? Array.Empty<Delegate>() : calls.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { foreach (Delegate d in Calls()) ((UnityAction)d)(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { foreach (Delegate d in Calls()) ((UnityAction<T0>)d)(arg0); }
	}
}
