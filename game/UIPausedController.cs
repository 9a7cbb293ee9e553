using UnityEngine;

/// <summary>
/// Pause panel in the HUD; starts inactive. The continue button calls OnClickContinue.
/// </summary>
public class UIPausedController : MonoBehaviour
{
	public void Open()
	{
		Time.timeScale = 0f;
		gameObject.SetActive(true);
	}

	public void OnClickContinue()
	{
		Time.timeScale = 1f;
		gameObject.SetActive(false);
	}
}
