/*
 * Wobbles the x anchored position of two lists of RectTransforms in opposite directions on a sine
 * wave. It uses unscaled time, so the motion continues while Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISwipeIndicatorWobbleController : MonoBehaviour
{
	public float frequency;
	public float strength;
	float p;
	public List<RectTransform> targetsLeft;
	public List<RectTransform> targetsRight;
	void Update(){
		// p advances by frequency radians per second, and strength is the peak offset in either
		// direction.
		p += frequency * Time.unscaledDeltaTime;
		float v = Mathf.Sin(p) * strength;
		for(int i = 0; i < targetsLeft.Count; i++){
			Vector3 vec = targetsLeft[i].anchoredPosition;
			vec.x = v;
			targetsLeft[i].anchoredPosition = vec;
		}
		for(int i = 0; i < targetsRight.Count; i++){
			Vector3 vec = targetsRight[i].anchoredPosition;
			vec.x = -v;
			targetsRight[i].anchoredPosition = vec;
		}
	}
}
