/*
 * Once SetDestroy has been called, this component destroys its own game object on the first frame
 * its audio source is no longer playing.
 */
using UnityEngine;

public class AudioBreaker : MonoBehaviour
{
    private bool isDestroy = false;

    void Update ()
    {
        if (isDestroy)
        {
            if (!audio.isPlaying)
            {
                Destroy(this.gameObject);
            }
        }
    }

    public void SetDestroy()
    {
        this.isDestroy = true;
    }
}
