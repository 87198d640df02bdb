/*
 * Restores a group of child objects. RunResetAll turns every child BoxCollider back on, then calls
 * CancelFade on each SpriteFadeOnEnable, SpriteFadeOff and SpriteColorLerp before calling
 * LerpColorOn on each SpriteColorLerp.
 */
using UnityEngine;

public class BoolWinOrderResetChildren : MonoBehaviour {

	public void RunResetAll(){
		AllColTouchOff ();
		AllColorChanges ();
	}

	void AllColTouchOff(){
		BoxCollidersOn ();
	}

	void BoxCollidersOn(){
		// GetComponentsInChildren includes this object and, in this overload, skips inactive
		// children, so components on hidden objects are not reset.
		BoxCollider[] colArray = GetComponentsInChildren<BoxCollider> ();
		foreach (BoxCollider col in colArray) {
			col.enabled = true;
		}
	}

	void AllColorChanges(){
		SpriteFadeEnableCancel ();
		SpriteFadeOffCancel ();
		// Cancelling comes first so LerpColorOn starts after any fade already running is stopped.
		SpriteCancelColorLerp ();
		SpriteColorLerp ();
	}

	void SpriteFadeEnableCancel(){
		SpriteFadeOnEnable[] spriteOnEnable = GetComponentsInChildren<SpriteFadeOnEnable> ();
		foreach (SpriteFadeOnEnable spriteFadeOn in spriteOnEnable) {
			spriteFadeOn.CancelFade ();
		}
	}

	void SpriteFadeOffCancel(){
		SpriteFadeOff[] spriteOff = GetComponentsInChildren<SpriteFadeOff> ();
		foreach (SpriteFadeOff spriteFadeOff in spriteOff) {
			spriteFadeOff.CancelFade ();
		}
	}

	void SpriteCancelColorLerp(){
		SpriteColorLerp[] spriteColorLerp = GetComponentsInChildren<SpriteColorLerp> ();
		foreach (SpriteColorLerp sprite in spriteColorLerp) {
			sprite.CancelFade ();
		}
	}

	void SpriteColorLerp(){
		SpriteColorLerp[] spriteColorLerp = GetComponentsInChildren<SpriteColorLerp> ();
		foreach (SpriteColorLerp sprite in spriteColorLerp) {
			sprite.LerpColorOn ();
		}
	}
}
