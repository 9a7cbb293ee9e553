/*
 * Tints this particle system's start colour with the current level's coin colour. The system's own
 * alpha is kept unless the coin colour's alpha is zero.
 */
using UnityEngine;

public class ParticleCoinController : MonoBehaviour
{
	ParticleSystem particles;

	void Awake()
	{
		particles = gameObject.GetComponent<ParticleSystem>();

		if (particles != null)
		{
			// A MainModule is a handle, so setting startColor on this copy changes the system.
			var main = particles.main;
			Color mainColor = LevelCoinColorController.GetCoinColor();

			if (mainColor.a != 0)
			{
				mainColor.a = main.startColor.color.a;
			}

			main.startColor = mainColor;
		}
	}
}
