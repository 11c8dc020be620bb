/*
 * Typed shortcuts that pass a path to the class's generic Load and return the asset as a Texture,
 * GameObject, Material or TextAsset.
 */
using UnityEngine;

public static partial class ResourcesCommon
{
	public static Texture LoadTexture(string path)
	{
		return Load<Texture>(path);
	}
	
	public static GameObject LoadPrefab(string path)
	{
		return Load<GameObject>(path);
	}

	public static Material LoadMaterial(string path){
		return  Load<Material>(path);
	}

	public static TextAsset LoadTextAsset(string path)
	{
		return Load<TextAsset>(path);
	}
}
