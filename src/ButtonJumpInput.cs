using UnityEngine;

/// <summary>
/// Jump input from the on-screen Jump button, or else from the input manager's button.
/// </summary>
public static class ButtonJumpInput
{
	/// <summary>Set by ButtonJump on release; consumed by the next GetInput.</summary>
	public static bool IsJump;

	public static bool GetInput(string buttonName)
	{
		if (IsJump)
		{
			IsJump = false;
			return true;
		}
		return Input.GetButtonDown(buttonName);
	}
}
