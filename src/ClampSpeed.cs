/*
 * Each physics step, once the rigidbody's speed passes maxSpeed, it is capped at SAFETY_MAX_SPEED;
 * with the defaults 300 becomes 250, while 220 is left unchanged.
 */
using UnityEngine;
 
public class ClampSpeed : MonoBehaviour
{
    private Rigidbody myRigidbody;
    public float maxSpeed = 200;
    public float SAFETY_MAX_SPEED = 250;
 
    void Awake()
    {
        myRigidbody = this.rigidbody;
    }
 
    void FixedUpdate()
    {
        if(this.rigidbody.velocity.magnitude > maxSpeed)
        {
            myRigidbody.velocity = Vector3.ClampMagnitude(myRigidbody.velocity, SAFETY_MAX_SPEED);
        }
    }
}
