/*
 * Makes a Rigidbody jump once IsJump has been called and it has touched a Floor-tagged object; a
 * request made in the air waits for the next landing.
 */
using UnityEngine;

public class PlayerButtonJump : MonoBehaviour {

	public bool isJump ;		// ジャンプしていいか
	public bool isLanding ;		// 着地
	public float height = 3.0f;	// ジャンプの高さの調整を行う

	void Start () {
	}

	void Update () {
		if(isLanding && isJump) {
			isLanding = false;	// 着地判定を戻す
			// Takeoff speed for the wanted height: height 3 with gravity 9.81 gives about 7.7
			// units per second.
			float jumpValue = Mathf.Sqrt(2 * Mathf.Abs(Physics.gravity.y) * height);
			rigidbody.velocity = Vector3.up * jumpValue;
			Debug.Log(jumpValue);
			isJump = false;
		}
	}

	// 地面に触れたら着地とする
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "Floor") {
			isLanding = true;
		}
	}

	public void IsJump(){
		isJump = true;
	}
}
