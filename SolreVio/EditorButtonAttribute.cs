using System;

namespace SolreVio
{
	/// <summary>
	/// Editor-only marker: shows the method as a button in the inspector. Does nothing at runtime.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class EditorButtonAttribute : Attribute
	{
	}
}
