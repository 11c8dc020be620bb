/*
 * Changes scenes behind a black fade. LoadLevel starts a coroutine that raises fadeAlpha from 0 to
 * 1 over interval seconds, loads the scene, then lowers fadeAlpha back to 0. OnGUI draws the
 * full-screen overlay only while isFading is set.
 */
using UnityEngine;
using System.Collections;

public class FadeManager : SingletonMonoBehaviour<FadeManager> {
	
	//黒テクスチャ
	private Texture2D blackTexture;
	
	//アルファ値
	private float fadeAlpha;
	
	//フェード中かどうか
	private bool isFading;
	
	public void Awake(){
		// A component other than Instance removes only itself, not its GameObject, so one fader
		// survives scene loads.
		if (this != SingletonMonoBehaviour<FadeManager>.Instance) {
			Destroy(this);
			return;
		}
		//フェードを消さないようにする
		DontDestroyOnLoad(this.gameObject);		
		//32x32の黒テクスチャを作る
		blackTexture = new Texture2D(32, 32, TextureFormat.RGB24, false);
		blackTexture.ReadPixels(new Rect(0, 0, 32, 32), 0, 0, false);
		blackTexture.SetPixel(0, 0, Color.white);
		blackTexture.Apply();
	}
	
	//シーンを変更する
	public void LoadLevel(string scene, float interval)
	{
		StartCoroutine(TransScene(scene, interval));
	}
	
	private IEnumerator TransScene(string scene, float interval)
	{
		//だんだん暗く
		isFading = true;
		float time = 0;
		while(time <= interval)
		{
			// With interval 2, alpha is 0.25 after 0.5 seconds.
			fadeAlpha = Mathf.Lerp(0f,1f,time/interval);
			time += Time.deltaTime;
			yield return 0;
		}		
		//シーン切替
		Application.LoadLevel(scene);		
		//だんだん明るく
		time = 0;
		while(time <= interval) {
			fadeAlpha = Mathf.Lerp(1f,0f,time/interval);
			time += Time.deltaTime;
			yield return 0;
		}		
		isFading = false;
	}
	
	public void OnGUI(){
		// Outside a transition nothing is drawn, so the overlay costs nothing between scene
		// changes.
		if (!isFading) return;
		
		//透明度を更新して黒テクスチャを描画
		GUI.color = new Color(0, 0, 0, fadeAlpha);
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), blackTexture);
	}
}
