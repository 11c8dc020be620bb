/*
 * OnGoal sets Win on the Animator, and each clip passed to OnPlaySound_01 plays as a one-shot.
 */
using UnityEngine;

public class Lite_02_AnimatingVoice : MonoBehaviour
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
