using UnityEngine;


/// <summary>
/// 　シーン中に1つだけ存在する　GameObject のcomponentに持たせるクラス
///  使い方：public class MyClass : SingletonMonobehaviour< MyClass > {}
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour
		where T : MonoBehaviour
{
	private static T instance;

	/// <summary>
	/// Finds the component in the scene on first use and caches it. Logs and returns null when
	/// there is none.
	/// </summary>
	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType (typeof(T));
				if (instance == null) {
					Debug.LogError (typeof(T) + "is nothing");
				}
			} 
			return instance;
		}
	}
}
