/*
 * Shows two flash images whenever PlayerController.onPlayerHit fires, then fades them out over
 * flashTime seconds of unscaled time and disables them.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIHitFlashController : MonoBehaviour
{

	public Image flashFull;
	public Image flashEdge;
	public float flashTime;
	protected float flashTimer;
	// Use this for initialization
	void Awake () {
		// Removed again in OnDestroy so the static event keeps no handler of a destroyed object.
		PlayerController.onPlayerHit += ShowFlash;
	}
	void OnDestroy(){
		PlayerController.onPlayerHit -= ShowFlash;
	}
	void ShowFlash () {
		flashTimer = flashTime;
		flashFull.enabled = true;
		flashEdge.enabled = true;
		this.UpdateAlpha(flashFull, 1);
		this.UpdateAlpha(flashEdge, 1);
	}

	void Update(){
		if(flashTimer > 0){
			flashTimer -= Time.unscaledDeltaTime;
			float v = flashTimer / flashTime;
			// The full image fades twice as fast as the edge: at v = 0.75 its alpha is 0.5, and it
			// reaches 0 halfway through the flash.
			this.UpdateAlpha(flashFull, (v - 0.5f) * 2f);
			this.UpdateAlpha(flashEdge, v);
			if(flashTimer <= 0){
				flashFull.enabled = false;
				flashEdge.enabled = false;
			}
		}
	}

	private void UpdateAlpha(Image img, float a){
		Color color = img.color;
		color.a = a;
		img.color = color;
	}
}
