/*
 * Drives the round's countdown and the end of the game. Start seeds the timer from the inspector
 * and copies the ad prefabs into the shared base fields. Each frame, Update lowers the timer
 * without going below zero, plays a countdown voice once at each threshold and calls
 * GameSceneEnding once when the timer reaches zero. It then colours the display and writes the
 * remaining time into the countdown texts. After the ending it also repositions the score and
 * button UI every frame to suit the screen orientation.
 */
using UnityEngine;
using UnityEngine.UI;


public class ManageUITextPanel : ManageCanvasGame
{
    public GameObject adTop;
    public GameObject adBottom;

    /// <summary>
    /// Length of the round in seconds; the colour thresholds in Update are fractions of it.
    /// </summary>
    public float startTime = 180;
    private static float timer; // publicにしてはダメ
    /// <summary>
    /// Static, so other scripts can read or change the remaining time; a change here moves every
    /// threshold check in Update.
    /// </summary>
    public static float Timer{ get {return timer; } set { timer = value; } }
    /// <summary>
    /// Set once each cue has fired, so each voice and sound plays a single time even though the
    /// timer stays below its threshold for many frames.
    /// </summary>
    private bool flgEnd01, flgEnd02, flgEnd03, flgEnd04;
    private bool flgEndCountDown;

    void Start()
    {
        timer = startTime;
        flgEnd01 = false;
        flgEnd02 = false;
        flgEnd03 = false;
        flgEnd04 = false;
        flgEndCountDown = false;

        // GameSceneEnding instantiates these shared fields, so they must be copied before the
        // timer runs out.
        AdTop = adTop;
        AdBottom = adBottom;
        StartTime = startTime;
    }

    protected override void Update()
    {
        // The countdown stops at zero.
        timer = Mathf.Max(timer - Time.deltaTime, 0.0f);

        // Runs every frame after the ending and picks between two fixed layouts depending on
        // whether the screen is portrait.
        if (ManageCanvasGame.flagEndingGameScene)
        {
            // 画面の向きに合わせて終了画面のUI位置を変える
            if(Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
            {
                uiTextSCORE.GetComponent<RectTransform>().anchoredPosition = new Vector3(100, -180, 0);
                uiScore.GetComponent<RectTransform>().anchoredPosition = new Vector3(100, -200, 0);

                uiTextBESTSCORE.GetComponent<RectTransform>().anchoredPosition = new Vector3(-130, -180, 0);
                uiBestScore.GetComponent<RectTransform>().anchoredPosition = new Vector3(-130, -200, 0);

                uiSoundOnOff.GetComponent<RectTransform>().anchoredPosition = new Vector3(60, -300, 0);
                uiCameraChange.GetComponent<RectTransform>().anchoredPosition = new Vector3(-50, -300, 0);
            }
            else
            {
                uiTextSCORE.GetComponent<RectTransform>().anchoredPosition = new Vector3(100, -40, 0);
                uiScore.GetComponent<RectTransform>().anchoredPosition = new Vector3(100, -55, 0);

                uiTextBESTSCORE.GetComponent<RectTransform>().anchoredPosition = new Vector3(-130, -40, 0);
                uiBestScore.GetComponent<RectTransform>().anchoredPosition = new Vector3(-130, -55, 0);

                uiSoundOnOff.GetComponent<RectTransform>().anchoredPosition = new Vector3(60, -200, 0);
                uiCameraChange.GetComponent<RectTransform>().anchoredPosition = new Vector3(-50, -140, 0);
            }
        }


        // Cues fire when the timer crosses 3.5, 2.5 and 1.5 seconds, about one per second, using
        // voice indexes 2 to 4.
        if (timer < 3.5f && !flgEnd01)
        {
            Resources.UnloadUnusedAssets();
            SoundManager.Instance.PlayVoice(2);
            flgEnd01 = true;
        }
        if (timer < 2.5f && !flgEnd02)
        {
            SoundManager.Instance.PlayVoice(3);
            flgEnd02 = true;
        }
        if (timer < 1.5f && !flgEnd03)
        {
            SoundManager.Instance.PlayVoice(4);
            flgEnd03 = true;
        }
        // Last sound effect just before zero, at 0.2 seconds.
        if (timer < 0.2f && !flgEnd04)
        {
            SoundManager.Instance.PlaySEOneShot(5);
            flgEnd04 = true;
        }

        // The timer is clamped at zero, so this becomes true on the first frame it reaches zero
        // and stays true; flgEndCountDown keeps GameSceneEnding from running again.
        if (timer <= 0.0f && !flgEndCountDown)
        {
            flgEndCountDown = true;
            timer = 0.0f;
            // Fires the game-over trigger on the parent's Animator; GameSceneEnding then sets the
            // same trigger on the CanvasGame Animator.
            transform.parent.gameObject.GetComponent<Animator>().SetTrigger(DicAnimParam[AnimatorParam.ISGAMEOVER]);
            GameSceneEnding();
        }

        // 時間の表示
        if (timer < (startTime / 4))
        {
            // With startTime 180, the text turns red below 45 seconds and yellow below 90; nothing
            // sets the colour back afterwards.
            countSeconds.GetComponent<Text>().color = Color.red;
            countSplit.GetComponent<Text>().color = Color.red;
            countLess.GetComponent<Text>().color = Color.red;
        }
        else if (timer < (startTime / 2))
        {
            countSeconds.GetComponent<Text>().color = Color.yellow;
            countSplit.GetComponent<Text>().color = Color.yellow;
            countLess.GetComponent<Text>().color = Color.yellow;
        }

        //残り時間をUIテキストにセットする
        countSeconds.GetComponent<Text>().text = Mathf.Floor(timer).ToString();
        // 残り時間、小数点以下２けた表示にする
        countLess.GetComponent<Text>().text = string.Format("{0:00}", (timer % 1) * (100f));
    }
}
