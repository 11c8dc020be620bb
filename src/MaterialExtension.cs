using UnityEngine;

public static class MaterialExtension
{
	/// <summary>
	/// Keeps the material's colour and sets only its alpha.
	/// </summary>
	public static void SetAlpha(this Material material, float alpha)
	{
		Color color = material.color;
		color.a = alpha;
		material.color = color;
	}
}
