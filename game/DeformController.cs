using UnityEngine;

/// <summary>
/// Holds how far the world bends with depth; world objects read it each frame.
/// </summary>
public class DeformController : MonoBehaviour
{
	public static DeformController INSTANCE;

	// Offset and rotation at a depth of 10, growing with the square of depth for the offset.
	public Vector3 posOverDist;
	public Vector3 rotOverDist;

	void Awake()
	{
		INSTANCE = this;
	}
}
