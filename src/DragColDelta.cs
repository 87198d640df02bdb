/*
 * Shifts a BoxCollider's center by how far a dragged transform has moved along one local axis
 * since StorePos, scaled by multiplier.
 */
using UnityEngine;

public class DragColDelta : MonoBehaviour
{
	public Transform dragObj;
	public bool useDragObjX;
	public bool useDragObjY;
	public BoxCollider moveCol;
	public bool useMoveColX;
	public bool useMoveColY;
	public float multiplier = 1f;
	/// <summary>
	/// Move measures offsets from this value, which StorePos sets.
	/// </summary>
	private float dragObjStartPos;
	public void Move()
	{
		if (this.useMoveColX)
		{
			// Offset counts from the stored start, not the previous Move: start 2, now 3,
			// multiplier 0.5 adds 0.5 to center.x. Center z is set to 0.
			float delta = ((this.useDragObjY && !this.useDragObjX ? this.dragObj.localPosition.y : this.dragObj.localPosition.x) - this.dragObjStartPos) * this.multiplier;
			this.moveCol.center = new Vector3(this.moveCol.center.x + delta, this.moveCol.center.y, 0f);
		}
		else
		{
			// Only checked when useMoveColX is false.
			if (this.useMoveColY)
			{
				float delta = ((this.useDragObjX ? this.dragObj.localPosition.x : this.dragObj.localPosition.y) - this.dragObjStartPos) * this.multiplier;
				this.moveCol.center = new Vector3(this.moveCol.center.x, this.moveCol.center.y + delta, 0f);
			}
		}
	}
	public void StorePos()
	{
		// With neither flag set, the stored value stays unchanged.
		if (this.useDragObjX)
		{
			this.dragObjStartPos = this.dragObj.localPosition.x;
		}
		else
		{
			if (this.useDragObjY)
			{
				this.dragObjStartPos = this.dragObj.localPosition.y;
			}
		}
	}
}
