/*
 * Tints this particle system's start colour with the water effect colour. The system's own alpha
 * is kept unless the water colour's alpha is zero.
 */
using UnityEngine;

public class ParticleWaterController : MonoBehaviour
{
	ParticleSystem particles;

	void Awake()
	{
		particles = gameObject.GetComponent<ParticleSystem>();

		if (particles != null)
		{
			var main = particles.main;
			Color mainColor = WaterColorController.GetWaterEffectColor();

			if (mainColor.a != 0)
			{
				mainColor.a = main.startColor.color.a;
			}

			main.startColor = mainColor;
		}
	}
}
