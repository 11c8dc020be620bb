/*
 * Moves a CharacterController relative to the main camera's horizontal view, adding the held
 * on-screen direction buttons to the static joystick values inputX and inputY. Each Update builds
 * a ground direction, turns toward it, applies jump or gravity to a vertical speed, then moves and
 * keeps the collision flags that the next frame's IsGrounded reads. Button handlers only set or
 * clear held ±1 values.
 */
using UnityEngine;


[RequireComponent (typeof (CharacterController))]
public class PlayerControl : MonoBehaviour {

	//==========================[Variable]==========================//
	public float jumpHeight = 30.0f;
	public float speed = 5.0f;
	public float crawlSpeed = 5.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 9.8f;
	private CharacterController controller;
	private float f_verticalSpeed ;
	private Vector3 v3_moveDirection = Vector3.zero;
	private float f_moveSpeed;
	private bool canjump;
	private Quaternion q_currentRotation;
	private Quaternion q_rot;
	private Vector3 v3_forward;
	private Vector3 v3_right;
	private Vector3 v3_movement;
	private CollisionFlags c_collisionFlags;
	private float f_rotateSpeed = 1.0f;
	private float f_inAirTime ;
	private float f_inAirStartTime ;
	private float f_minAirTime =  0.15f;
	private float f_hor ;
	private float f_ver ;
	private float horizonButtonTouch;
	private float verticalButtonTouch;
	public static float inputX;
	public static float inputY;
	//==========================[/Variable]==========================//

	//==========================[プレイヤー映像設定]==========================//
	public void Awake() {
		controller = GetComponent<CharacterController> ();
		f_moveSpeed = speed;
		// Starting as if on the ground lets the first Update treat the player as grounded before
		// any Move has run.
		c_collisionFlags = CollisionFlags.CollidedBelow;
		canjump = true;
	}

	public void Start() {
		f_inAirStartTime = Time.time ;
	}

	public void Update (){
		Transform cameraTransform = Camera.main.transform;
		Animator animator = GetComponent<Animator> ();

		v3_forward = cameraTransform.TransformDirection (Vector3.forward);
		v3_forward.y = 0;//v3_forwardを水平にしておく
		// Forward turned 90 degrees clockwise about the up axis: forward (0,0,1) gives right
		// (1,0,0).
		v3_right = new Vector3 (v3_forward.z, 0, -v3_forward.x);
		f_hor = horizonButtonTouch;
		f_ver = verticalButtonTouch;

		// The joystick adds to the direction buttons.
		f_hor += inputX;
		f_ver += inputY ;
		Vector3 groundMove = f_hor * v3_right + f_ver * v3_forward;
		if(groundMove!=Vector3.zero){
			// Turns gradually toward the input and then normalizes, so travel speed does not
			// depend on how far the stick is pushed.
			v3_moveDirection = Vector3.Slerp(v3_moveDirection, groundMove, f_rotateSpeed * Time.deltaTime);
			v3_moveDirection = v3_moveDirection.normalized ;
		}else{
			v3_moveDirection = Vector3.zero;
		}

		if (IsGrounded ()) {
			animator.SetBool ("isgrounded", true);
			// Air time restarts on every grounded frame. Vertical speed keeps one step of gravity,
			// so the next Move still presses on the ground and reports it below.
			f_verticalSpeed = -gravity * Time.deltaTime;
			f_inAirTime = 0;
			f_inAirStartTime = Time.time;
			// canjump is cleared on takeoff and set again only inside IsGrounded, so a jump needs
			// a later grounded check before it can fire again.
			if(canjump && ButtonJumpInput.GetInput("Jump")) {
				Resources.UnloadUnusedAssets();
				canjump = false;
				animator.Play("jump");
				// Takeoff speed for the wanted height: jumpHeight 30 with Physics.gravity.y at
				// -9.81 gives about 24.3 units per second.
				f_verticalSpeed = Mathf.Sqrt(2 * Mathf.Abs(Physics.gravity.y) * jumpHeight);
			}else{ 
				animator.SetBool("dojump" , false );
			}
		} else {
			f_verticalSpeed -= gravity * Time.deltaTime;
			f_inAirTime = Time.time - f_inAirStartTime;
			animator.SetBool ("isgrounded", false);
		}
		v3_movement = (v3_moveDirection * f_moveSpeed + new Vector3(0, f_verticalSpeed, 0)) * Time.deltaTime;
		c_collisionFlags = controller.Move (v3_movement);

		if (v3_moveDirection != Vector3.zero) {
			transform.rotation = Quaternion.LookRotation (v3_moveDirection);
		}
		// The animator's speed is the squared input length, e.g. 2 when both axes read 1.
		animator.SetFloat ("speed", f_hor * f_hor + f_ver * f_ver);
	}
	//==========================[/プレイヤー映像設定]==========================//


	//==========================[プレイヤー動作設定]==========================//
	public bool IsGrounded (){
		// Besides reporting ground contact from the last Move, this re-arms jumping.
		if ((c_collisionFlags & CollisionFlags.CollidedBelow) != 0) {
			canjump = true;
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// True only once the player has been off the ground longer than 0.15 seconds.
	/// </summary>
	public bool IsAir () {
		return f_inAirTime > f_minAirTime ;
	}

	public void VerticalUp(){
		verticalButtonTouch = 1f;
	}
	
	public void VerticalDown(){
		verticalButtonTouch = -1f;
	}
	
	public void HorizonLeft(){
		horizonButtonTouch = -1f;
	}
	
	public void HorizonRight(){
		horizonButtonTouch = 1f;
	}

	/// <summary>
	/// Release handlers; until one of these runs, a pressed direction keeps being applied every
	/// frame.
	/// </summary>
	public void DirectionAllInitialize(){
		verticalButtonTouch = 0;
		horizonButtonTouch = 0;		
	}
	
	public void DirectionVerticalInitialize(){
		verticalButtonTouch = 0;
	}
	
	public void DirectionHorizonInitialize(){
		horizonButtonTouch = 0;
	}
	//==========================[/プレイヤー動作設定]==========================//

}
