using UnityEngine;

/// <summary>
/// Empty HUD component, kept as a holder on the HUD object.
/// </summary>
public class UIHudController : MonoBehaviour
{

	// Use this for initialization
	void Awake ()
	{
	
	}
}
