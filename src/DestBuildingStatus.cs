/*
 * Each physics step, the block is first removed if it is too far from the player. If
 * SetIsBreak(true) was called, it is then recoloured, a bomb is spawned, a Destruction trigger is
 * added and nearby shards are pushed outward.
 */
using UnityEngine;

public class DestBuildingStatus : MonoBehaviour 
{
	private enum State
	{
		INITIALIZE,
		DESTROY,
	}

	public GameObject bomb;
	/// <summary>
	/// Starts as INITIALIZE, the enum's zero value, so nothing breaks until SetIsBreak(true) is
	/// called.
	/// </summary>
	private State destBuildingState;
	public Color changeColor = Color.green;
	GameObject bullet;
	public float breakingDistance = 20;
	public float destructInterval = 4;

	public float explodeToShardForce = 500;

	void FixedUpdate()
	{
		IsOverTheDistance();
		// Destroy takes effect at the end of the frame, so a pending break still runs in the same
		// step as a removal.
		DestroyBuilding();
	}
	
	void IsOverTheDistance()
	{
		float distance = Vector3.Distance (ManageCanvasGame.player.transform.position,this.transform.position);
		if(distance > breakingDistance)
		{
			// With breakingDistance 20, a player 25 units away removes this block.
			Destroy (gameObject);
		}
	}

	void DestroyBuilding()
	{
		// Breaks once per SetIsBreak(true): the state returns to INITIALIZE here.
		if(destBuildingState == State.DESTROY)
		{
			destBuildingState = State.INITIALIZE;
			// Building the colour from r, g and b alone gives alpha 1, whatever alpha changeColor
			// has.
			this.gameObject.renderer.material.color = new Color (changeColor.r,changeColor.g,changeColor.b);
			Instantiate (bomb,this.transform.position,this.transform.rotation);
			Destruction.Standard.Trigger trigger = gameObject.AddComponent<Destruction.Standard.Trigger>();
			trigger.TriggerDestruction(transform.position, 0.1f);

			// Only colliders tagged Shard within 5 units are pushed, by explodeToShardForce
			// centred on the block; the hit check skips destroyed colliders.
			Collider[] cs = Physics.OverlapSphere (transform.position,5);
			foreach (var hit in cs) 
			{
				if(hit && hit.tag == "Shard")
				{
					hit.rigidbody.AddExplosionForce(explodeToShardForce,transform.position,1);
				}
			}
		}
	}

	/// <summary>
	/// Passing false changes nothing; the next physics step breaks the block and returns the state
	/// to INITIALIZE.
	/// </summary>
	public void SetIsBreak(bool isBreak)
	{
		if(isBreak == true)
		{
			this.destBuildingState = State.DESTROY;
		}
	}
}
