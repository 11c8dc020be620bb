/*
 * Pushes the rigidbody on the XZ plane by the given axis, scaled by frame time and by 1000.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class MoveObject : MonoBehaviour {

	#region Public Methods

	public void Move(Vector2 axis)
	{
		rigidbody.AddForce(new Vector3(axis.x, 0, axis.y) * Time.deltaTime * 1000f);
	}

	#endregion Public Methods

}
