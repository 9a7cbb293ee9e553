using UnityEngine;

/// <summary>
/// A pickable diamond; the super coin prefab has value 10.
/// </summary>
public class CoinWorldObjectController : WorldObjectController
{
	public int value = 1;

	public override void OnReceiveHit()
	{
		base.OnReceiveHit();

		PlayerController.INSTANCE.playerState.coins += value;
	}
}
