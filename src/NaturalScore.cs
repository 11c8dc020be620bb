/*
 * Keeps the current score in static state and a Text label that shows the best score, which turns
 * red with an animation and a sound once beaten. Awake must run before any other member is used,
 * since every static member reaches the label through the stored object.
 */
using UnityEngine;
using UnityEngine.UI;

public class NaturalScore : MonoBehaviour {
	private static GameObject instance = null;
	private static int naturalScore;
	private static int bestScore;
	void Awake(){
		instance = this.gameObject;
	}

	void Start () {
		int[] ranking = RankingPlayerPrefs.GetRanking ();
		if(ranking [0] != 0){
			instance.gameObject.GetComponent<Text> ().text = ranking [0].ToString ();
		}
	}

	public static int Score{
		get {
			return naturalScore;
		}
		set {
			naturalScore = value;
			// The best score is read back from the label text on every assignment, so during play
			// the label itself is the only record of the best.
			bestScore = int.Parse(instance.gameObject.GetComponent<Text> ().text);
			if(naturalScore > bestScore){
				instance.gameObject.GetComponent<Text> ().text = naturalScore.ToString ();
				ManageCanvasGame.uiPanelText.GetComponent<Animator>().Play(ManageCanvasGame.DicAnimPlay[ManageCanvasGame.AnimatorState.BESTSCORE_CHANGE]);
				instance.gameObject.GetComponent<Text> ().color = Color.red;
				SoundManager.Instance.PlaySE(11);
			}
		}
	}

	public static void Initialize(){
		gPrintScore.Score = 0;
		naturalScore = 0;
		// The best-score label starts again from the highest saved score.
		instance.gameObject.GetComponent<Text> ().text = RankingPlayerPrefs.GetRanking () [0].ToString ();
	}

	public static void Save(){
		RankingPlayerPrefs.SaveRanking(naturalScore);
	}
		
}
