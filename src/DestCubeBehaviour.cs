/*
 * On start, tints the material with changeColor at full alpha, adds a Trigger from the Destruction
 * library, fires TriggerDestruction at this object's position, and then destroys this object.
 */
using UnityEngine;
using Destruction;
using Destruction.Standard;

public class DestCubeBehaviour : MonoBehaviour {

    public Color changeColor = Color.green;
    public float breakingDistance = 5.0f;
    public float destructInterval = 4.0f;
    public float explodeToShardForce = 500;        //破損時にn方向に吹き飛ぶ力

    void Start () {
        renderer.material.color = new Color(changeColor.r, changeColor.g, changeColor.b);
        
        Trigger trigger = this.gameObject.AddComponent<Trigger>();
        trigger.TriggerDestruction(this.transform.position, 0.1f);

        Destroy(this.gameObject);
	}
}
