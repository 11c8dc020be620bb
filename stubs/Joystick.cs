// Stand-in for the scene's virtual joystick asset (on Canvas/Joystick): while a press that began on its collider
// lasts, JoystickGraphic follows the pointer within the radius around the centre; on release it returns to the
// centre. It must be made before ManageButtonPanel, which reads the offset on the press's first frame.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public float radius = 60f;
	Transform graphic;
	bool pressing;

	void Start()
	{
		graphic = transform.FindChild("JoystickGraphic");
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0)) pressing = Physics2D.OverlapPoint(Input.mousePosition) == GetComponent<Collider2D>();
		if (pressing && Input.GetMouseButton(0))
		{
			Vector3 offset = Input.mousePosition - transform.position;
			offset.z = 0;
			graphic.position = transform.position + Vector3.ClampMagnitude(offset, radius);
		}
		else
		{
			pressing = false;
			graphic.position = transform.position;
		}
	}
}
