/*
 * Collects pickups tagged Shard or Egg on contact: plays a sound, spawns a points popup under the
 * score panel at the pickup's screen position, adds the GameManager's point value for that kind to
 * NaturalScore and destroys the pickup.
 */
using UnityEngine;

public class PlayerOnCollision : MonoBehaviour {

	public GameObject pointsShard; 
	public GameObject pointsEgg;
	public Color shardPointColor = Color.green;
	public float pushPower = 1.0f;
	public GameObject destCube;
	GameObject uiTextPanel;

	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "Shard") {
			SoundManager.Instance.PlaySE(4);
			uiTextPanel = GameObject.Find ("CanvasGame/PanelUIText/PanelScore").gameObject;
			GameObject s = Instantiate(pointsShard, Camera.main.WorldToScreenPoint(collision.gameObject.collider.transform.position) , pointsShard.transform.rotation) as GameObject;
			// The += reads and then assigns NaturalScore.Score, so its setter runs and may update
			// the best-score label.
			NaturalScore.Score += GameObject.Find("GameManager").gameObject.GetComponent<GameManager>().shardPoint;
			s.transform.parent = uiTextPanel.transform;
			Destroy(collision.gameObject);
		} else if (collision.gameObject.tag == "Egg") {
			SoundManager.Instance.PlaySE(3);
			uiTextPanel = GameObject.Find ("CanvasGame/PanelUIText/PanelScore").gameObject;
			GameObject e = Instantiate(pointsEgg, Camera.main.WorldToScreenPoint(collision.gameObject.collider.transform.position)  , pointsEgg.transform.rotation) as GameObject;
			NaturalScore.Score += GameObject.Find("GameManager").gameObject.GetComponent<GameManager>().eggPoint;
			e.transform.parent = uiTextPanel.transform;
			Destroy(collision.gameObject);
		}
	}
}
