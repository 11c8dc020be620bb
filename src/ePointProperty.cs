/*
 * Holds a static score and color and writes each assignment into the Text on the object that ran
 * Awake last; reading needs no instance, but setting does.
 */
using UnityEngine;
using UnityEngine.UI;

class ePointProperty : MonoBehaviour {

	#region Variable
	static int score = 0;
	static Color scoreColor = Color.white;
	private static GameObject instance = null;
	#endregion

	#region gameobject setting
	void Awake(){
		instance = this.gameObject;
	}
	#endregion

	#region property
	public static int Score{
		get {
			return score;
		}
		set {
			score = value;
			instance.gameObject.GetComponent<Text> ().text = score.ToString ();
		}
	}

	public static Color ScoreColor{
		get {
			return scoreColor;
		}
		set {
			scoreColor = value;
			instance.gameObject.GetComponent<Text> ().color = scoreColor;
		}
	}
	#endregion
}
