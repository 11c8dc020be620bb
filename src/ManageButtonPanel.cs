/*
 * Handles pointer input on the game UI each frame: it finds the 2D collider under the pointer and
 * picks an action by the hit object's name (retry, exit, sound toggle, camera switch, ranking, or
 * joystick), keyed to mouse-button down or up. Static fields keep state across frames: the hit
 * collider, its name, whether the ranking is shown, and a queue of pressed direction-button names.
 * That queue is filled outside this class. Here, two conflicting entries reset every direction
 * button, and with nothing hit, extra entries are dropped oldest first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// 押すボタンの種類の判定
/// </summary>
public class ManageButtonPanel : ManageCanvasGame
{
	/// <summary>
	/// Cleared at the start of every Update, so it only ever holds this frame's hit.
	/// </summary>
	private static Collider2D btnCollider2d;
	public static Collider2D BtnCollider2d{
		get{
			return btnCollider2d;
		}
		private set{
			btnCollider2d = value;
		}
	}

	/// <summary>
	/// Fade duration handed to FadeManager.LoadLevel when retrying.
	/// </summary>
	public static float FadeOutTime = 2f;

	//mainViewのshotボタンの位置
	public static Vector3 posMainViewShotBtn = new Vector3(0.15f,0.15f,0f);
	//highViewShotのボタン位置
	public static Vector3 posHighShotBtnBottomCenterAnchored = new Vector3(0f,180f,0f);

	//押された方向ボタンの順序
	public static Queue<string> queDirectionButtonTrue = new Queue<string>();

	private static string buttonName = string.Empty;
	public static string ButtonName{
		get{
			return buttonName;
		}
		set{
			buttonName = value;
		}
	}

	//ランキング表示中フラグ
	private static bool flagRankingShowing = false;

	/// <summary>
	/// The ISIDLE bool is set false first and set true only when a collider is hit, so it mirrors
	/// "pointer over a button" every frame.
	/// </summary>
	protected override void Update(){
		AndroidKeyCode();
		BtnCollider2d = null;

		//タッチ検知 → アニメーション用トリガー移動
		ManageCanvasGame.animator.SetBool(ManageCanvasGame.DicAnimParam[ManageCanvasGame.AnimatorParam.ISIDLE], false);
		//CameraChange用のAnimator取得
		Animator uiCanvasGameAnimator = ManageCanvasGame.uiCanvasGame.GetComponent<Animator>();

		//touch座標 → 2D空間へ射影
		Vector3 mousePosition = Input.mousePosition;
		// The result, a collider or null, picks between the button branch and the release branch
		// below.
		BtnCollider2d = Physics2D.OverlapPoint(mousePosition);

		if (BtnCollider2d != null) {
			//ボタンドラッグ→押下状態に
			ManageCanvasGame.animator.SetBool(ManageCanvasGame.DicAnimParam[ManageCanvasGame.AnimatorParam.ISIDLE], true);

			// Matched against the names in DicBtnNameCol2d, so renaming a button object silently
			// stops its branch from running.
			ButtonName = BtnCollider2d.gameObject.name;

			//押したボタンリトライ
			if(ButtonName == DicBtnNameCol2d[BtnNameString.RETRY]) {
				// The reload runs on release, while press only plays the voice, so one full click
				// plays the voice and then reloads.
				if (Input.GetMouseButtonUp (0)) {
					//ゲームスタートへ
					uiCanvasGameAnimator.ResetTrigger (DicAnimParam [AnimatorParam.ISENLARGE]);	
					uiCanvasGameAnimator.ResetTrigger (DicAnimParam [AnimatorParam.ISENSMALL]);	
					uiCanvasGameAnimator.SetTrigger (DicAnimParam [AnimatorParam.ISEMPTY]);
					uiCanvasGameAnimator.SetTrigger (DicAnimParam [AnimatorParam.ISENSMALL]);

					//広告削除
					ads = GameObject.FindGameObjectsWithTag ("Ad");
					// Removes every object tagged "Ad" before the scene is reloaded.
					foreach (GameObject x in ads) {
						Destroy (x);
					}
					//マップ作成後のゲームSEをループ再生設定に変更リトライ
					SoundManager.Instance.GetComponent<AudioSource> ().loop = true;
					//LoadLevel に変更リトライ
					SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel (gameSceneName, FadeOutTime);

					//今まで読み込んだアセットを破棄　pic
					Resources.UnloadUnusedAssets ();

				}
				if (Input.GetMouseButtonDown (0)) {
					//リトライボタン音声
					SoundManager.Instance.PlayVoice(5);

				}
			}
			//押したボタンEXIT
			else if (BtnCollider2d.gameObject.name == DicBtnNameCol2d [BtnNameString.EXIT]) {
				if (Input.GetMouseButtonUp (0)) {

					DialogManager.Instance.SetLabel("Yes", "No", "Close");
					// The callback runs once the dialog is answered; only a true result resets the
					// score and quits.
					DialogManager.Instance.ShowSelectDialog("Quit?", "Do you want to quit?", delegate (bool result) {
						Debug.Log("result:" + result.ToString());
						if(result){
							gPrintScore.Score = 0;

							//今まで読み込んだアセットを破棄
							Resources.UnloadUnusedAssets();
							//アプリ終了
							Application.Quit ();
						}
					});
				}
				if (Input.GetMouseButtonDown (0)) {
					//終了ボタン音声
					SoundManager.Instance.PlayVoice(7);
				}
			}
			//押したボタンSOUND
			else if (BtnCollider2d.gameObject.name == DicBtnNameCol2d [BtnNameString.SOUND_ONOFF]) {
				// "Mute" stores 0 for sound on and 1 for muted, and a missing key reads as 0.
				// Example: with no stored key, the first press sets volume 0 and stores 1.
				if (Input.GetMouseButtonDown (0)) {
					//出力切り替え
					if (PlayerPrefs.GetInt("Mute",0) == 0 )
					{
						AudioListener.volume = 0;
						PlayerPrefs.SetInt("Mute",1);
						//音切り替え
						soundOFF.SetActive(true);
						soundON.SetActive(false);
					} else {
						AudioListener.volume = 1f;
						PlayerPrefs.SetInt("Mute",0);
						soundON.SetActive(true);
						soundOFF.SetActive(false);
					}
				}
			}
			//押したボタンCAM　trueの時にハイカメラ
			else if (ButtonName == DicBtnNameCol2d [BtnNameString.CAMERA_CHANGE]) {
				if (Input.GetMouseButtonDown (0)) {
					// The enabled state of the main camera decides the direction, so each press
					// flips between the two views.
					if (ManageCanvasGame.mainCamera.enabled) {
						CameraChangeHigh ();
					//falseの時にメインカメラに
					} else {
						CameraChangeMain ();
					}
				}
			}
			//押したボタンRANKING
			else if (ButtonName == DicBtnNameCol2d [BtnNameString.RANKING]) {
				// Both triggers are cleared on every frame the pointer rests on this button,
				// before a press can set one of them.
				uiCanvasGameAnimator.ResetTrigger(DicAnimParam[AnimatorParam.ISENLARGE]);
				uiCanvasGameAnimator.ResetTrigger(DicAnimParam[AnimatorParam.ISENSMALL]);
				if (Input.GetMouseButtonDown (0)) {
					//ランキングボタン拡大フラグ falseなら
					if(!flagRankingShowing){
						uiCanvasGameAnimator.SetTrigger(DicAnimParam[AnimatorParam.ISENLARGE]);
						flagRankingShowing = true;
					//ランキングボタン縮小フラグ
					}else{
						uiCanvasGameAnimator.SetTrigger(DicAnimParam[AnimatorParam.ISENSMALL]);
						//falseに戻す
						flagRankingShowing = false;
					}
				}
			}
			else if (ButtonName == "Joystick"&& Input.GetMouseButtonDown (0)) {
				// The input is the graphic's offset from the joystick base, taken only on the
				// frame the press begins.
				PlayerControl.inputX = ManageCanvasGame.joystickGraphic.transform.position.x - ManageCanvasGame.joystick.transform.position.x;
				PlayerControl.inputY = ManageCanvasGame.joystickGraphic.transform.position.y - ManageCanvasGame.joystick.transform.position.y;
			}

			//touch順序保持すべき要素数2以上なら
			if (queDirectionButtonTrue.Count >= 2) {
				CheckOppositeDirectionDeque ();
			}
		//押していないとき
		} else {
			//ALL操作リセット
			uiCanvasGameAnimator.ResetTrigger(DicAnimParam[AnimatorParam.ISENLARGE]);
			uiCanvasGameAnimator.ResetTrigger(DicAnimParam[AnimatorParam.ISENSMALL]);
			//離したときの処理
			if(Input.GetMouseButtonDown(0)){
				//ジョイスティック止める
				PlayerControl.inputX = 0f;
				PlayerControl.inputY = 0f;
				//ボタンのバナーSE
				SoundManager.Instance.PlaySE(10);
				//もし操作していれば
				if(queDirectionButtonTrue.Count > 0){
					//死ぬ操作用初期化(安全措置)
					DirectButtonAllInit();
				}
				//ランキングが出ているなら消す
				if(flagRankingShowing){
					uiCanvasGameAnimator.SetTrigger(DicAnimParam[AnimatorParam.ISENSMALL]);
					flagRankingShowing = false;
				}
			}
			// With nothing hit, one name is dropped per frame while three or more are queued.
			// Example: four queued names shrink to two after two frames.
			if (queDirectionButtonTrue.Count >= 3) {
				DirectButtonDeque ();
			}

		}//押したとき，あるいは押していない時
	}//update

	//dequeの操作矛盾チェック
	void CheckOppositeDirectionDeque (){
		// Counts vertical and horizontal names among the first two queued. Example: [UP, DOWN]
		// gives cnt_up_down 2 and resets everything, and [UP, UP] does too; [UP, LEFT] gives 1 and
		// 1 and is kept.
		int cnt_up_down = 0;
		int cnt_right_left = 0;
		string[] queued = queDirectionButtonTrue.ToArray();
		//チェックすべき要素数だけループ
		for(int i = 0 ; i < 2 ; i++){
			string buf = queued[i];
			//上下判定
			if (buf == DicBtnNameCol2d [BtnNameString.UP] || buf == DicBtnNameCol2d [BtnNameString.DOWN]) {
				//上下の数
				cnt_up_down++;
			}
			//左右判定
			if (buf == DicBtnNameCol2d [BtnNameString.LEFT] || buf == DicBtnNameCol2d [BtnNameString.RIGHT]) {
				//左右の数
				cnt_right_left++;
			}
		}
		if (cnt_up_down > 1 || cnt_right_left > 1) {
			//矛盾した操作だったら、全部emptyにしてSE
			DirectButtonAllInit ();
			SoundManager.Instance.PlaySE(8);
		}
	}

	//3つ以上押したとき矛盾しない押し直し→最後に押した上下左右を消す
	void DirectButtonDeque(){
		// Dequeue removes the earliest entry, and its pressed flag in DicDirectPairs is set false
		// to match.
		string button = queDirectionButtonTrue.Dequeue ();
		//ボタンは無くなるので、真理値配列もfalseに
		DicDirectPairs[button] = false;
		//キャンセルSE
		SoundManager.Instance.PlaySE(9);
	}
	//操作リセット or 使命リセット
	void DirectButtonAllInit(){
		//死ぬ
		player.SendMessage (DicBtnMessage[BtnDirectState.ALL_INITIALIZE]);
		//carq
		queDirectionButtonTrue.Clear ();
		//dictionary中身入替用に
		List<string> keys = new List<string>(DicDirectPairs.Keys);

		//DicDirectPairsの中身入れ替え
		foreach( string key in keys ) {
			// Each key must name a child of uiPanelDirectBtn. The keys were copied into a list
			// first because assigning values while enumerating DicDirectPairs.Keys would
			// invalidate that enumerator.
			GameObject directButton = uiPanelDirectBtn.transform.FindChild (key).gameObject;
			//true→falseに入れ替え
			DicDirectPairs[key] = false;
			//alpha0のinit色に戻す
			directButton.GetComponent<Image>().color = directButton.GetComponent<ButtonDirection>().buttonInitColor;

		}
		//押されたボタン操作終了SE
		SoundManager.Instance.PlaySE(10);
	}
}
