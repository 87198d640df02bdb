/*
 * Sets the assigned Animator's playback speed from the speed field whenever AnimSpeed is called.
 */
using UnityEngine;

public class AnimSpeedChange : MonoBehaviour {


	public Animator anim;
	public float speed=1;
	

	public void AnimSpeed(){

		anim.speed = speed;
	}





}
