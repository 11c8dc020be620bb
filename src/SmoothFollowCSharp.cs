/*
 * In LateUpdate, after targets have moved, places itself distance units behind the target's yaw at
 * the target's height plus height, easing both by their damping. It then aims at the target plus
 * lookOffset, and does nothing without a target.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollowCSharp : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float height;
    public float heightDamping;
    public float rotationDamping;
    public Vector3 lookOffset = new Vector3(0.0f, 2.0f, 0.0f);

	void LateUpdate(){
        if (!target)
            return;


        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;


        // Each frame covers damping × deltaTime of the remaining gap: rotationDamping 3 at 60 fps
        // covers 5% per frame, LerpAngle takes the short way around 360°, and a damping of 0 never
        // moves.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);


        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);


        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;

        // Only the horizontal position comes from the offset behind the target; the height is
        // replaced by the eased value.
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        transform.LookAt(new Vector3(target.transform.position.x + lookOffset.x, target.transform.position.y + lookOffset.y, target.transform.position.z + lookOffset.z));    
    }
}
