/*
 * On every collision, pushes the rigidbody along its local right axis with an impulse of the raw
 * horizontal input times accel.
 */
using UnityEngine;

public class BallSetup : MonoBehaviour {
	
	public float accel = 10;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{

	}

	//他のコライダーに触れた時
	void OnCollisionEnter(Collision collision)
	{
        rigidbody.AddForce(transform.right * Input.GetAxisRaw("Horizontal") * accel, ForceMode.Impulse);
	}
}
