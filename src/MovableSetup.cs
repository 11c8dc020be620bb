/*
 * When a Player-tagged object hits this body, it plays a sound and is sent along the player's
 * facing direction at accel units per second.
 */
using UnityEngine;

public class MovableSetup : MonoBehaviour {

	public float accel = 10;

	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Player") {
			//=============[SE_06:プレイヤーがヒット（reflect)]=============//
			SoundManager.Instance.PlaySE(6);
			this.rigidbody.velocity = collision.transform.forward.normalized * accel;
		}
	}
}
