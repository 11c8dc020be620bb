/*
 * Launches the object along its forward axis at bulletSpeed on Start; each frame, while
 * isColorChange is true, it sets the material to changeColor with alpha forced to 1.
 */
using UnityEngine;

public class PlayerShotController : MonoBehaviour {
	
	bool isColorChange;
	public Color changeColor = Color.red;
	public float bulletSpeed = 5.0f;



	void Start () {
		rigidbody.velocity = transform.forward.normalized * bulletSpeed; 
	}
	
	void Update () {
		IsColoring();
	}
	
	void ForwardBullet(){
		transform.Translate (new Vector3(0, 0, bulletSpeed * Time.deltaTime));
	}
	
	void IsColoring(){
		if (isColorChange == true) {
			renderer.material.color = new Color (changeColor.r, changeColor.g, changeColor.b);
		}
	}
}
