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
        Vector3 temp = collision.transform.forward;

        Vector3 normalizedVec = temp.normalized;

        // On each contact, adds an impulse along its own right axis scaled by horizontal input.
        // Zero input adds nothing.
        rigidbody.AddForce(transform.right * Input.GetAxisRaw("Horizontal") * accel, ForceMode.Impulse);
	}
}
