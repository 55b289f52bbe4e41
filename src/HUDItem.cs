/*
 * Places a renderer-bearing object against a reference, one axis at a time. A HUDContainer
 * reference supplies the camera's visible area, and a HUDItem reference supplies its own placed
 * renderer edges. Align measures how far this object's bounds reach from its pivot, derives a
 * target edge or centre from the reference plus margins, and writes a single local position. Where
 * an axis's mode is None or its reference is neither type, that coordinate stays as it was. A
 * reference item that is not yet aligned is aligned first, so chained items resolve on demand.
 */
using UnityEngine;

public class HUDItem:HUDBase
{
	/// <summary>
	/// A Renderer must exist on this object and on any HUDItem reference, since Align reads both
	/// bounds.
	/// </summary>
	public HUDBase verticalAlignObject;
	public HUDBase horizontalAlignObject;
	public VerticalAlign verticalAlign;
	public HorizontalAlign horizontalAlign;
	/// <summary>
	/// Set at the end of Align so PrepareAllChildren and dependent items skip an already placed
	/// item; Start clears it.
	/// </summary>
	bool aligned;

	public void Start()
	{
		aligned = false;
	}

	public virtual void Align()
	{
		float verticalAlignValue = transform.localPosition.y;
		float horizontalAlignValue = transform.localPosition.x;
		// These are distances from the pivot to each bounds side: with center x 1, extents 0.5 and
		// position 0.8, leftEdge is 0.3 and rightEdge 0.7.
		float leftEdge = Mathf.Abs (GetComponent<Renderer>().bounds.center.x 
									- GetComponent<Renderer>().bounds.extents.x - transform.position.x);
		float rightEdge = Mathf.Abs (GetComponent<Renderer>().bounds.center.x
		                           + GetComponent<Renderer>().bounds.extents.x - transform.position.x);
		float bottomEdge = Mathf.Abs (GetComponent<Renderer>().bounds.center.y 
									- GetComponent<Renderer>().bounds.extents.y - transform.position.y);
		float topEdge = Mathf.Abs (GetComponent<Renderer>().bounds.center.y
		                         + GetComponent<Renderer>().bounds.extents.y - transform.position.y);
		//align vertically
		if(verticalAlign == VerticalAlign.Top || verticalAlign == VerticalAlign.Bottom) {
			float topTarget = 0;
			float bottomTarget = 0;
			bool verticalTargetFound = true;
			HUDContainer verticalContainer = verticalAlignObject as HUDContainer;
			if(verticalContainer) {
				// Container targets are measured from local zero; with verticalSize 10 and margins
				// 0.5 and 0.2, topTarget is 4.3, so a topEdge of 0.7 puts the pivot at 3.6.
				bottomTarget = -verticalContainer.verticalSize / 2.0f + verticalContainer.marginBottom + marginBottom;
				topTarget = verticalContainer.verticalSize / 2.0f - verticalContainer.marginTop - marginTop;
			}
			else {
				HUDItem verticalItem = verticalAlignObject as HUDItem;
				if(verticalItem != null) {
					if(!verticalItem.IsAligned()) {
						verticalItem.Align();
					}
					// Against an item the sides swap: Top places this object under the reference,
					// its top touching the reference's bottom edge minus both margins, and Bottom
					// places it above.
					topTarget = verticalItem.transform.localPosition.y  
							- (Mathf.Abs (verticalItem.GetComponent<Renderer>().bounds.center.y
					   		- verticalItem.GetComponent<Renderer>().bounds.extents.y - verticalItem.transform.position.y))
									 - verticalItem.marginBottom - marginTop;
					
					bottomTarget = verticalItem.transform.localPosition.y
							 + (Mathf.Abs (verticalItem.GetComponent<Renderer>().bounds.center.y 
							+ verticalItem.GetComponent<Renderer>().bounds.extents.y - verticalItem.transform.position.y))
									 + verticalItem.marginTop + marginBottom;
				}
				else {
					verticalTargetFound = false;
				}
			}
			if(verticalTargetFound) {
				switch(verticalAlign) {
					case VerticalAlign.Top:
						verticalAlignValue = topTarget - topEdge;
						break;
					case VerticalAlign.Bottom:
						verticalAlignValue = bottomTarget + bottomEdge;
						break;
				}
			}
		}
		else if(verticalAlign != VerticalAlign.None) { // 'align' alignment
			float alignTarget = 0;
			float targetSize = 0;
			bool verticalTargetFound = true;
			HUDContainer verticalContainer = verticalAlignObject as HUDContainer;
			if(verticalContainer) {
				// Align modes keep the object inside the reference and apply no margins; a
				// container reference spans half the view on each side of zero.
				alignTarget = 0;
				targetSize = verticalContainer.verticalSize / 2.0f;
				
			}
			else {
				HUDItem verticalItem = verticalAlignObject as HUDItem;
				if(verticalItem != null) {
					if(!verticalItem.IsAligned()) {
						verticalItem.Align();
					}
					alignTarget = verticalItem.transform.localPosition.y;
					targetSize = verticalItem.GetComponent<Renderer>().bounds.extents.y;
				}
				else {
					verticalTargetFound = false;
				}
			}
			if(verticalTargetFound) {
				switch(verticalAlign) {
					case VerticalAlign.AlignTop:
						// AlignTop makes the top edges flush, AlignBottom the bottom edges, and
						// AlignMiddle puts the two pivots level.
						verticalAlignValue = alignTarget + targetSize - topEdge;
						break;
					case VerticalAlign.AlignMiddle:
						verticalAlignValue = alignTarget;
						break;
					case VerticalAlign.AlignBottom:
						verticalAlignValue = alignTarget - targetSize + bottomEdge;
						break;
				}
			}
			
		}

		//align horizontally
		if(horizontalAlign == HorizontalAlign.Left || horizontalAlign == HorizontalAlign.Right) {
			float leftTarget = 0;
			float rightTarget = 0;
			bool horizontalTargetFound = true;
			HUDContainer horizontalContainer = horizontalAlignObject as HUDContainer;
			if(horizontalContainer) {
				leftTarget = -horizontalContainer.horizontalSize / 2.0f  + horizontalContainer.marginLeft + marginLeft;
				rightTarget = horizontalContainer.horizontalSize / 2.0f - horizontalContainer.marginRight - marginRight;
			}
			else {
				HUDItem horizontalItem = horizontalAlignObject as HUDItem;
				if(horizontalItem != null) {
					if(!horizontalItem.IsAligned()) {
						horizontalItem.Align();
					}
					// Mirrors the vertical case: Right puts this object to the left of the
					// reference item and Left puts it to the right, with both margins between
					// them.
					rightTarget = horizontalItem.transform.localPosition.x
								- (Mathf.Abs (horizontalItem.GetComponent<Renderer>().bounds.center.x 
					             - horizontalItem.GetComponent<Renderer>().bounds.extents.x - horizontalItem.transform.position.x))
								- horizontalItem.marginLeft - marginRight;
					leftTarget = horizontalItem.transform.localPosition.x
						+ Mathf.Abs (horizontalItem.GetComponent<Renderer>().bounds.center.x 
					             + horizontalItem.GetComponent<Renderer>().bounds.extents.x - horizontalItem.transform.position.x)
								 + horizontalItem.marginRight + marginLeft;
				}
				else {
					horizontalTargetFound = false;
				}
			}
			if(horizontalTargetFound) {
				if(horizontalAlign == HorizontalAlign.Left) {
					horizontalAlignValue = leftTarget + leftEdge;
				}
				else { // HorizontalAlign.Right
					horizontalAlignValue = rightTarget - rightEdge;				
				}
			}
		}
		else if(horizontalAlign != HorizontalAlign.None) { // 'align' alignment
			float alignTarget = 0;
			float targetSize = 0;
			bool horizontalTargetFound = true;
			HUDContainer horizontalContainer = horizontalAlignObject as HUDContainer;
			if(horizontalContainer) {
				alignTarget = 0;
				targetSize = horizontalContainer.horizontalSize / 2.0f;
			}
			else {
				HUDItem horizontalItem = horizontalAlignObject as HUDItem;
				if(horizontalItem != null) {
					if(!horizontalItem.IsAligned()) {
						horizontalItem.Align();
					}
					alignTarget = horizontalItem.transform.localPosition.x;
					targetSize = horizontalItem.GetComponent<Renderer>().bounds.extents.x;
				}
				else {
					horizontalTargetFound = false;
				}
			}
			if(horizontalTargetFound) {
				switch(horizontalAlign) {
					case HorizontalAlign.AlignLeft:
						// With a container of width 16 and leftEdge 0.3, AlignLeft gives -8 + 0.3
						// = -7.7.
						horizontalAlignValue = alignTarget - targetSize + leftEdge;
						break;
					case HorizontalAlign.AlignCenter:
						horizontalAlignValue = alignTarget;
						break;
					case HorizontalAlign.AlignRight:
						horizontalAlignValue = alignTarget + targetSize - rightEdge;			
						break;
				}
			}
		}
		// Both axes are written together and z is kept, so an axis without a target keeps its
		// starting value.
		transform.localPosition = new Vector3(horizontalAlignValue, verticalAlignValue, transform.localPosition.z);
		aligned = true;
	}
	public bool IsAligned()
	{
		return this.aligned;
	}
}
