// Stand-in (stubs/): Unity's UnityEngine.Events (UnityEvent, UnityAction): runtime listeners only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] List<Delegate> calls;

		protected void Add(Delegate d) { (calls ??= new List<Delegate>()).Add(d); }
		// A copy, so listeners may add or remove listeners while being called.
		protected Delegate[] Calls() { return calls == null ? Array.Empty<Delegate>() : calls.ToArray(); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void Invoke() { foreach (Delegate d in Calls()) ((UnityAction)d)(); }
	}
}
