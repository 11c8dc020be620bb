/*
 * Runs the title screen. Awake applies the saved mute setting and shows the matching sound icon,
 * and Start collects every object tagged "Ad". On a left click, Update checks for a 2D collider
 * under the pointer: the sound button toggles and saves mute, and a click that hits no collider
 * destroys the ads and fades into the game scene.
 */
using UnityEngine;


public class OpeningManager : MonoBehaviour
{
    public GameObject Model;
    private static GameObject soundON;
    private static GameObject soundOFF;

    /// <summary>
    /// Filled in Start and destroyed just before the game scene loads.
    /// </summary>
    GameObject[] ads;
    public float FadeOutTime = 2f;
    private string gameSceneName = "game";
    public DialogManager myAlertDialog;

    /// <summary>
    /// GameObject.Find sees only active objects, so both SoundON and SoundOFF must be active when
    /// the scene loads; one is hidden right after.
    /// </summary>
    void Awake()
    {
        //サウンドボタン
        soundON = GameObject.Find("SoundON").gameObject;
        soundOFF = GameObject.Find("SoundOFF").gameObject;

        if (PlayerPrefs.GetInt("Mute", 0) == 0)
        {
            AudioListener.volume = 1f;
            soundON.SetActive(true);
            soundOFF.SetActive(false);
        }
        else
        {
            AudioListener.volume = 0f;
            soundOFF.SetActive(true);
            soundON.SetActive(false);
        }
    }

    void Start()
    {
        ads = GameObject.FindGameObjectsWithTag("Ad");
    }

    // ボタン取得---------
    void Update()
    {
        Vector3 mousePosition = Input.mousePosition;
        // The mouse position is in screen pixels and is passed directly as the 2D point to test.
        Collider2D hitCollider = Physics2D.OverlapPoint(mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (hitCollider)
            {
                // A collider other than the sound button does nothing; only a click with no
                // collider under it starts the game.
                if (hitCollider.gameObject.name == "SoundOnOffImage")
                {
                    if (PlayerPrefs.GetInt("Mute", 0) == 0)
                    {
                        //サウンドOFF
                        AudioListener.volume = 0f;
                        // Saves the choice under "Mute", which ManageCanvasGame.Start reads to set
                        // the game scene's volume and icon.
                        PlayerPrefs.SetInt("Mute", 1);
                        soundOFF.SetActive(true);
                        soundON.SetActive(false);
                    }
                    else
                    {
                        AudioListener.volume = 1f;
                        PlayerPrefs.SetInt("Mute", 0);
                        soundON.SetActive(true);
                        soundOFF.SetActive(false);
                    }
                }
            }
            else
            {
                // The ads are destroyed before the scene change begins.
                foreach (GameObject _ad in ads)
                    Destroy(_ad);

                GameStart();
            }
        }

    }

    void GameStart()
    { 
        Resources.UnloadUnusedAssets();
        // Fades out over FadeOutTime seconds while loading the "game" scene through the
        // FadeManager singleton.
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(gameSceneName, FadeOutTime);
    }

}
