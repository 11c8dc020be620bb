using UnityEngine;

public static partial class ResourcesCommon
{
	/// <summary>
	/// Loads an asset under a Resources folder; path is relative to it, without extension.
	/// </summary>
	public static T Load<T>(string path) where T : Object
	{
		return Resources.Load<T>(path);
	}
}
