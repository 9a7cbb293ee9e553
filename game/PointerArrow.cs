using UnityEngine;

/// <summary>
/// A tutorial step's arrow; placed inactive in the scene and shown while its step waits.
/// </summary>
public class PointerArrow : MonoBehaviour
{
	public void SetArrowEnabled(bool enabled)
	{
		gameObject.SetActive(enabled);
	}
}
