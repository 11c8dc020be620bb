/*
 * OnGoal sets the Animator's Win flag, and OnPlaySound_01 plays the given clip one-shot on this
 * object's audio.
 */
using UnityEngine;

public class Lite_01_AnimatingVoice : MonoBehaviour
{	
	Animator anim;
	
	void Start () 
	{
		anim = GetComponent<Animator>();
	}
	
	void OnGoal()
	{
		anim.SetBool("Win", true);
	}

	void OnPlaySound_01(AudioClip clip)
	{
		audio.PlayOneShot(clip);
	}
}
