/*
 * Shard that is blown outward from its own position on start and is destroyed after
 * destructInterval seconds. When it becomes visible to a camera, it is destroyed early if it is
 * farther than breakingDistance from the player, or if more than LimitShardQuantity objects tagged
 * Shard exist.
 */
using UnityEngine;

public class ShardBehaviour : MonoBehaviour
{
    public GameObject bomb;

    public float breakingDistance = 10.0f;
    public float destructInterval = 4.0f;
    public float explodeToShardForce = 500;        //破損時にn方向に吹き飛ぶ力

    private int LimitShardQuantity = 10;

    void Start()
    {
        rigidbody.AddExplosionForce(explodeToShardForce, this.transform.position, 1);
        Destroy(gameObject, destructInterval);
    }

    private void IsOverTheDistance()
    {
        float dist = Vector3.Distance(ManageCanvasGame.player.transform.position, this.transform.position);

        //distanceより遠くに行ったらObjectを消す
        if (dist > breakingDistance)
        {
            Destroy(gameObject);
        }
    }

    private void OnBecameVisible()
    {
        IsOverTheDistance();

        //Shardオブジェクトの数を設定より超えたら消滅
        GameObject[] shards = GameObject.FindGameObjectsWithTag("Shard");
        // For example, with the limit of 10, a shard that becomes visible while 11 tagged shards
        // exist, itself included, destroys itself.
        if (shards.Length > LimitShardQuantity)
        {
            Destroy(gameObject);
        }
    }
}
