/*
 * Keeps a pool of maxPlayingCount clones of audioObject and plays each sound on the first clone
 * that is idle. When every clone is busy, the oldest clone is muted and handed to its
 * AudioBreaker, which destroys it once it stops. The pool then shifts down by one, and a fresh
 * clone is added at the end and played. Play does nothing until Start has built a non-empty pool,
 * and it only checks the target argument for null.
 */
using UnityEngine;

public class AudioMaker : MonoBehaviour
{
	public int maxPlayingCount;

    public GameObject audioObject;

	private bool initialized;

    private GameObject[] AudioInstances;

    void Start()
    {
        if (!audioObject)
        {
            return;
        }

        // サウンドインスタンスを設置します	
        AudioInstances = new GameObject[maxPlayingCount];
        for (int index = 0; index < maxPlayingCount; index++)
        {
            GameObject sound = (GameObject)Instantiate(audioObject, Vector3.zero, Quaternion.identity);
            AudioInstances[index] = sound;
        }

        // With maxPlayingCount at zero the array is empty, initialized stays false and every Play
        // call is ignored.
        if (AudioInstances.Length > 0)
        {
            initialized = true;
        }
    }
	
	
	/// <summary>発音を行う</summary>
	public void Play(GameObject target)
	{
        if (initialized)
        {
            if (target)
            {
                bool isPlaying = false;
                for (int index = 0; index < maxPlayingCount; index++)
                {
                    // Every clone of audioObject must carry an AudioSource, and the eviction path
                    // below also needs an AudioBreaker on it.
                    AudioSource audioSource = AudioInstances[index].GetComponent<AudioSource>();
                    if (!audioSource.isPlaying)
                    {
                        isPlaying = true;
                        audioSource.Play();
                        break;
                    }
                }
                //オーバーした場合は、一番古い音を消して/移動し、最後尾に音を追加して再生する
                if (!isPlaying)
                {
                    // Muting silences the evicted clone at once, but AudioBreaker destroys it only
                    // after its source stops, so it is dropped from the array before it is gone.
                    AudioInstances[0].GetComponent<AudioSource>().mute = true;
                    AudioInstances[0].GetComponent<AudioBreaker>().SetDestroy();
                    for (int index = 0; index < maxPlayingCount - 1; index++)
                    {
                        AudioInstances[index] = AudioInstances[index + 1];
                    }
                    GameObject sound = (GameObject)Instantiate(audioObject, Vector3.zero, Quaternion.identity);
                    // For example, with maxPlayingCount 3, slots 1 and 2 move to 0 and 1, and the
                    // new clone fills slot 2.
                    AudioInstances[maxPlayingCount - 1] = sound;
                    AudioInstances[maxPlayingCount - 1].GetComponent<AudioSource>().Play();
                }
            }
        }
    }
}
