/*
 * Each frame, the vertical axis moves a CharacterController-driven character forward or back and
 * drives the Animator "Speed" parameter, and the horizontal axis turns it about Y.
 */
using UnityEngine;

public class CharacterSetup : MonoBehaviour 
{
	Vector3 moveDirection = Vector3.zero;
	CharacterController character;
	Animator animator;

	private float speed = 6.0f;

	void Start()
	{
		character = GetComponent<CharacterController>();
		animator = GetComponent<Animator>();
	}

	void Update()
	{
		// While vertical input is zero, the character stands still.
		if(Input.GetAxis("Vertical") != 0.0f)
		{
			float num = Input.GetAxis ("Vertical");
			animator.SetFloat ("Speed", num);
			moveDirection = new Vector3(0.0f, 0.0f, num);
			// TransformDirection turns local +Z into world space so the character walks where it
			// faces; with input 0.5 and speed 6 it moves 3 units per second.
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
		}
		else
		{
			animator.SetFloat ("Speed", 0.0f);
			moveDirection = Vector3.zero;
		}
		if (Input.GetAxis("Horizontal") != 0.0f)
		{
			// Full horizontal input turns 100 degrees per second, independent of frame rate.
			transform.Rotate(0, 100 * Time.deltaTime * Input.GetAxis("Horizontal"), 0);
		}

		character.Move(moveDirection * Time.deltaTime);
	}
}
