using UnityEngine;

namespace SolreVio
{
	public static class VectorExtensions
	{
		/// <summary>
		/// A copy with x replaced.
		/// </summary>
		public static Vector2 WithX(this Vector2 v, float x)
		{
			v.x = x;
			return v;
		}

		/// <summary>
		/// A copy with y replaced.
		/// </summary>
		public static Vector3 WithY(this Vector3 v, float y)
		{
			v.y = y;
			return v;
		}
	}
}
