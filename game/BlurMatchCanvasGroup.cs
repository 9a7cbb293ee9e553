/*
 * Keeps this Image's material "_Size" blur at the parent CanvasGroup's alpha times maxBlur,
 * checking once per frame after Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlurMatchCanvasGroup : MonoBehaviour
{
	CanvasGroup canvasGroup;
	Image blurImage;
	float lastAlpha;
	public float maxBlur = 2;

	void Awake () {
		// Starting at -1, below any CanvasGroup alpha, makes the first UpdateBlurImage call always
		// write the material.
		this.lastAlpha = -1;
		this.canvasGroup = this.gameObject.GetComponentInParent<CanvasGroup>();
		this.blurImage = this.gameObject.GetComponent<Image>();
		this.UpdateBlurImage();
	}

	void LateUpdate () {
		this.UpdateBlurImage();
	}
	void UpdateBlurImage () {
		if(this.lastAlpha != this.canvasGroup.alpha){
			this.lastAlpha = this.canvasGroup.alpha;
			this.blurImage.material.SetFloat("_Size", this.canvasGroup.alpha * this.maxBlur);
		}
	}
}
