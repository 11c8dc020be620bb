/*
 * Each LateUpdate eases the camera's height toward the target's height plus height, then turns it
 * to look at the target shifted by lookOffset.
 */
using UnityEngine;
 
 public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float  distance = 4.0f;
	public float  height = 3.0f;
	public float  heightDamping = 2.0f;
	public float  rotationDamping;
	public Vector3 lookOffset = new Vector3 (0, 2.0f, 0);
	
	void LateUpdate () {
		//target以外では何もしない
		if(!target)
			return;

		//今の状態とtargetの位置状態を取得
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		//徐々に回転と高さを補間する
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		// Lerp by heightDamping times deltaTime closes that fraction of the gap each frame:
		// damping 2 at 60 fps closes about 3.3%.
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		//位置をオイラー角からクォータニオンに変更
		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

		transform.position -= currentRotation * Vector3.forward * distance;

		var currentPosition = new Vector3();
		currentPosition.x = 0;
		currentPosition.y = currentHeight; 
		currentPosition.z = 0;
		transform.position = currentPosition;
		// With the default lookOffset, the camera aims 2 units above the target's pivot.
		transform.LookAt(new Vector3 (target.transform.position.x+lookOffset.x, target.transform.position.y + lookOffset.y, target.transform.position.z+lookOffset.z));
	}
}
