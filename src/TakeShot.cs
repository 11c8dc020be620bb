/*
 * Saves a screenshot with the child named Capture hidden, upscaled so the longer screen side comes
 * near maxScale pixels.
 */
using UnityEngine;

public class TakeShot : MonoBehaviour {

	GameObject capture;
	public float maxScale = 2048f;

	void Start () {
		capture = transform.FindChild ("Capture").gameObject;
	}

	#region ButtonClick
	public void Click(){
		capture.SetActive (false);
		var maxpix = Mathf.Max(Screen.width,Screen.height);
		// E.g. a 1024-pixel side gives 2048/1024 = 2; a side over 4096 pixels rounds to 0.
		var scaleup = Mathf.RoundToInt(maxScale / maxpix);
		Application.CaptureScreenshot("image.png",scaleup);
	}
	#endregion
}
