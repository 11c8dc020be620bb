// Stand-in for the destruction asset (Destruction.Standard.Trigger): breaks its object into 8 box shards filling
// its bounds, each tagged Shard with a BoxCollider, a Rigidbody pushed away from the point and a MeshRenderer of
// the object's colour; the shards go after 4 s. Removing the original is left to the caller.
using UnityEngine;

namespace Destruction.Standard
{
	public class Trigger : MonoBehaviour
	{
		public float shardLifetime = 4f;
		public float pushSpeed = 2f;

		public void TriggerDestruction(Vector3 point, float radius)
		{
			Bounds box = renderer != null ? renderer.bounds : new Bounds(transform.position, transform.lossyScale);
			Color color = renderer != null ? renderer.material.color : Color.white;
			Vector3 quarter = box.size / 4f;
			for (int i = 0; i < 8; i++)
			{
				Vector3 offset = new Vector3((i & 1) == 0 ? -quarter.x : quarter.x, (i & 2) == 0 ? -quarter.y : quarter.y, (i & 4) == 0 ? -quarter.z : quarter.z);
				var shard = new GameObject(name + " shard") { tag = "Shard", layer = gameObject.layer };
				shard.transform.position = box.center + offset;
				shard.transform.rotation = transform.rotation;
				shard.transform.localScale = box.size / 2f;
				shard.AddComponent<BoxCollider>();
				shard.AddComponent<MeshRenderer>().material.color = color;
				shard.AddComponent<Rigidbody>().AddForce((shard.transform.position - point).normalized * pushSpeed, ForceMode.VelocityChange);
				Destroy(shard, shardLifetime);
			}
		}
	}
}
