/*
 * Runs one play scene. At start it plays music and a voice, finds the score widget, spawns the
 * shard pool and starts the scoring coroutine. Every frame it clamps the player and all objects
 * tagged Shot, Egg, Shard and Enemy inside a fixed box. The coroutine loops forever: it gives each
 * active PointsEgg and PointsShard label a fixed score, hides the label after a delay and adds
 * that score to gPrintScore.Score.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{	
	public GameObject createStage;
	public GameObject shardPool;
	
	GameObject player;
	GameObject[] bullets;
	GameObject[] shards;
	GameObject[] eggs;
	GameObject[] cubes;
	GameObject uiDestination;
	Vector3 uiWidgetPos;
	Vector3 temp;
	float minY;
	
	//bias of generate volume / 作成量の偏り
	public float radius = 25.0f;
	//paramater of generate point / 作成位置のパラメータ
	public Vector3 centerPt = new Vector3(0.0f, 0.0f, 0.0f);
	//show point interval /　獲得ポイント表示間隔
	public float loopPointShowInterval = 0.2f;
	//window of show point erase interval /　獲得ポイント表示消去間隔
	public float erasePointInterval = 1.0f;
	//use score parameter / スコア
	public int eggPoint = 100;
	public Color eggPointColor = Color.red;
	public int shardPoint = 10;
	public Color shardPointColor = Color.green;
	public float scaleRate = 1.5f;
	public float colorTime = 0.5f;
	public float scaleTime = 0.5f;
	//move parameter and volume of onLinePoint / 獲得ポイントの移動と移動量
	public float moveUpTime = 0.5f;
	public float eMoveUpDelayTime = 1.0f;
	public float sMoveUpDelayTime = 1.0f;
	public float moveUpOffset = 10.0f;
	//void bound parameter / 移動できる範囲
	float minX = -68;
	float maxX = -0.5f;
	float maxY = 10;
	float minZ = -55; 
	float maxZ = -0.5f;
	float itemMinY = 1.0f;

	void Start ()
	{	
		SoundManager.Instance.PlayBGM(0);
		uiDestination = GameObject.Find("CanvasGame/PanelUIText/PanelScore/Score");	
		Instantiate(shardPool, shardPool.transform.position, shardPool.transform.rotation);
		SoundManager.Instance.PlayVoice(0);
		// ScorePointLabels loops forever, so ScorePoints never finishes.
		StartCoroutine("ScorePoints");
	}
	
	void Update () 
	{	
		uiWidgetPos = uiDestination.transform.position;
		// These tag lookups run every frame and return only active objects.
		bullets = GameObject.FindGameObjectsWithTag("Shot");
		eggs = GameObject.FindGameObjectsWithTag("Egg");
		shards = GameObject.FindGameObjectsWithTag("Shard");
		cubes = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject[] sakura = GameObject.FindGameObjectsWithTag("AKIHABARA");
		
		// The shared temp is overwritten on all three axes before each assignment, so no value
		// carries over between objects; x runs -68 to -0.5 and z -55 to -0.5.
		temp.x = Mathf.Clamp(ManageCanvasGame.player.transform.position.x, minX, maxX);
		// The player may go down to minY, which this class never assigns and so stays 0, while the
		// other objects stop at itemMinY, which is 1.
		temp.y = Mathf.Clamp(ManageCanvasGame.player.transform.position.y, minY, maxY);
		temp.z = Mathf.Clamp(ManageCanvasGame.player.transform.position.z, minZ, maxZ);
		
		ManageCanvasGame.player.transform.position = temp;
		
		foreach(GameObject bullet in bullets)
		{
			temp.x = Mathf.Clamp(bullet.transform.position.x, minX, maxX);
			temp.y = Mathf.Clamp(bullet.transform.position.y, itemMinY, maxY);
			temp.z = Mathf.Clamp(bullet.transform.position.z, minZ, maxZ);
			
			bullet.transform.position = temp;			
		}
		
		foreach(GameObject egg in eggs)
		{
			temp.x = Mathf.Clamp(egg.transform.position.x, minX, maxX);
			temp.y = Mathf.Clamp(egg.transform.position.y, itemMinY, maxY);
			temp.z = Mathf.Clamp(egg.transform.position.z, minZ, maxZ);
			
			egg.transform.position = temp;	
		}
		
		foreach(GameObject shard in shards)
		{
			temp.x = Mathf.Clamp(shard.transform.position.x, minX, maxX);
			temp.y = Mathf.Clamp(shard.transform.position.y, itemMinY, maxY);
			temp.z = Mathf.Clamp(shard.transform.position.z, minZ, maxZ);
			
			shard.transform.position = temp;	
		}
		
		foreach(GameObject cube in cubes)
		{
			temp.x = Mathf.Clamp(cube.transform.position.x, minX, maxX);
			temp.y = Mathf.Clamp(cube.transform.position.y, itemMinY, maxY);
			temp.z = Mathf.Clamp(cube.transform.position.z, minZ, maxZ);
			
			cube.transform.position = temp;	
		}
	}

	IEnumerator ScorePoints()
	{
		yield return StartCoroutine("ScorePointLabels");
	}
	
	IEnumerator ScorePointLabels()
	{
		//点数獲得時に表示されるポイントのオブジェクトを取得する
		while(true)
		{
			// Labels are collected before the wait, so labels that appear during this pass are
			// handled on the next one.
			GameObject[] pointsEgg = GameObject.FindGameObjectsWithTag("PointsEgg");
			GameObject[] pointsShard = GameObject.FindGameObjectsWithTag("PointsShard");
			
			// Stepping the nested iterator by hand passes its WaitForSeconds up to Unity, so this
			// loop really pauses for loopPointShowInterval seconds.
			IEnumerator waitRoutine = Wait();
			while(waitRoutine.MoveNext())
			{
				yield return waitRoutine.Current;
			}
			
			//獲得時に表示し消えるポイントを作る
			foreach(GameObject egg in pointsEgg)
			{
				ePointProperty.Score = eggPoint;
				egg.GetComponent<UnityEngine.UI.Text>().text = ePointProperty.Score.ToString();
				//作成したポイントをWaitさせた後に消滅させる
				IEnumerator destRoutine = DestWait(egg);
				while(destRoutine.MoveNext())
				{
					yield return destRoutine.Current;
				}
				//消えたポイントのスコアを加算する
				gPrintScore.Score += ePointProperty.Score;
				//効果音
				SoundManager.Instance.PlaySE(7);
			}
			
			foreach(GameObject s in pointsShard)
			{
				sPointProperty.Score = shardPoint;
				s.GetComponent<UnityEngine.UI.Text>().text = sPointProperty.Score.ToString();
				//作成したポイントをWaitさせた後に消滅させる
				IEnumerator destRoutine = DestWait(s);
				while(destRoutine.MoveNext())
				{
					yield return destRoutine.Current;
				}
				//消えたポイントのスコアを加算する
				gPrintScore.Score += sPointProperty.Score;
			}
		}
	}
	
	IEnumerator Wait()
	{
		//遅延させる
		yield return new WaitForSeconds(loopPointShowInterval);
	}
	
	//ポイントをWaitさせてから非表示にする
	IEnumerator DestWait(GameObject g)
	{
		yield return new WaitForSeconds(erasePointInterval);
		// Hiding the label stops it being scored again, because FindGameObjectsWithTag skips
		// inactive objects.
		g.SetActive(false);
	}
}
