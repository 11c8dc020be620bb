/*
 * Holds a static score and, on every assignment, logs it and writes it into the Text on the object
 * that ran Awake last.
 */
using UnityEngine;
using UnityEngine.UI;

class gPrintScore : MonoBehaviour {
	private static GameObject instance = null;
	private static int score;
	void Awake(){
		instance = this.gameObject;
	}
		
	public static int Score{
		get {
			return score;
		}
		set {
			score = value;
			Debug.Log (score);
			Debug.Log (score.ToString());
			instance.gameObject.GetComponent<Text> ().text = score.ToString ();
		}
	}
}
