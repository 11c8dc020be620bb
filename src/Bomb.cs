/*
 * On start, if the shared bomb AudioMaker exists, this plays its sound and destroys the object.
 * Otherwise the object stays.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    private bool isDestroy = false;

	void Start ()
    {
        if (ManageCanvasGame.bombAudioMaker)
        {
            ManageCanvasGame.bombAudioMaker.Play(this.gameObject);
            Destroy(this.gameObject);
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

    void OnDestroy ()
    {
        this.isDestroy = true;
    }
}
