/*
 * Each frame, casts a ray along this object's forward, cut to the distance to the player's
 * collider. If the first hit is on a layer in transparentLayers, that object's materials switch to
 * Transparent/Diffuse at alphaValue. prevTransObject tracks the faded object so it gets
 * SetAlpha(1) when another object fades or a hit lands on an unlisted layer.
 */
using UnityEngine;
using System.Collections.Generic;

public class SemiTransParent : MonoBehaviour 
{
	Shader shaderTransparent;
	public LayerMask Mask;
	Transform prevTransObject;
	public float transMultiHitLength = 10;
	public float alphaValue = 0.5f;
	public List<int> transparentLayers = new List<int>();
	public float Length = 20;
	GameObject[] inVisibleObjects;
	List<RaycastHit> transHitList = new List<RaycastHit>();

	void Start()
	{
		shaderTransparent = Shader.Find("Transparent/Diffuse");
	}

	void Update()
	{
		transHitList.Clear();
		// bounds.min is the lowest corner of the player's collider box, so the ray ends near the
		// player and objects behind it are not hit.
		Vector3 Distance = transform.position - ManageCanvasGame.player.collider.bounds.min;
		float lengthOfDistance = Distance.magnitude;
		RaycastHit raycastHit;
		if(Physics.Raycast(transform.position, transform.forward, out raycastHit, lengthOfDistance))
		{
			if(transparentLayers.Contains(raycastHit.collider.gameObject.layer))
			{
				//Reset the transparency
				if(prevTransObject != null)
				{
					// If the same object is hit again, it is restored here and faded again just
					// below, so it ends the frame at alphaValue.
					Material[] prevMaterialList = prevTransObject.transform.GetComponent<Renderer>().materials;
					foreach (var prevMaterial in prevMaterialList) 
					{
						prevMaterial.SetAlpha(1);					
					}

				}
				if(raycastHit.collider.renderer != null)
				{
					prevTransObject = raycastHit.collider.transform;
					//Make the object transparent by using the inbuilt transparent shader
					Material[] changingMaterialList = prevTransObject.transform.GetComponent<Renderer>().materials;
					foreach (var changingMaterial in changingMaterialList) 
					{
						changingMaterial.shader = shaderTransparent;
						changingMaterial.SetAlpha(alphaValue);
					}

				}
			}
			else
			{
				//if the camera stops hitting the object then reset the transparency
				if(prevTransObject != null)
				{
					Material[] resetMaterialList = prevTransObject.transform.GetComponent<Renderer>().materials;
					foreach (var resetMaterial in resetMaterialList) 
					{
						resetMaterial.SetAlpha(1);
					}
					prevTransObject = null;
				}
			}
		}
	}

	// Disable this component when it becomes invisible
	void OnBecameInvisible() {
		this.enabled = false;
	}
}
