/*
 * Runs a page carousel inside a ScrollRect. index picks the page and changes on the left and right
 * buttons or on a horizontal drag. While not dragging, Update eases the content toward that page
 * and passes index to the dot indicator.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class UISwipePageController : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
	public DotIndicatorController indicatorController;
	public List<RectTransform> pages;
	public ScrollRect scrollRect;

	public int index
	{
		get;private set;
	}
	public float pullStrength;
	public float minimumDragPercentage;
	public bool isDragging{
		get;private set;
	}

	public Button buttonLeft;
	public Button buttonRight;

	protected float dragStartX;

	void Awake(){
		buttonLeft.onClick.AddListener(this.MoveLeft);
		buttonRight.onClick.AddListener(this.MoveRight);
	}

	void Update () {
		if(pages == null || pages.Count == 0){return;}

		if(!isDragging){
			Vector2 pos = scrollRect.content.anchoredPosition;
			float firstPageX = pages[0].anchoredPosition.x;
			// The target is the page's offset from the first page, and the content moves the
			// opposite way. With pages at x 0 and 800 and index 1, content x is pulled toward
			// -800.
			float targetX = pages[this.index].anchoredPosition.x - firstPageX;
			// Each frame closes a fraction pullStrength times deltaTime of the remaining gap, so
			// the content approaches the page smoothly.
			pos.x = Mathf.Lerp(pos.x, -targetX, pullStrength * Time.unscaledDeltaTime);
			scrollRect.content.anchoredPosition = pos;
		}

		//indicator
		indicatorController.activeIndex = this.index;
	}

	void MoveLeft(){
		if(index > 0){
			index--;
		}
	}
	void MoveRight(){
		if(index < (pages.Count - 1)){
			index++;
		}
	}

	public void OnBeginDrag(PointerEventData eventData){
		this.dragStartX = eventData.position.x;
		isDragging = true;
	}

	public void OnEndDrag(PointerEventData eventData){
		// The drag distance is measured as a fraction of screen width. A rightward drag beyond
		// minimumDragPercentage goes to the previous page and a leftward one to the next, and
		// index stays within the page range.
		float p = (eventData.position.x - dragStartX) / Screen.width;
		if(p > minimumDragPercentage && index > 0){
			index--;
		}
		else if(p < -minimumDragPercentage && index < (pages.Count - 1)){
			index++;
		}
		isDragging = false;
	}
}
