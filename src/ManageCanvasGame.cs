/*
 * Runs the game scene's UI and camera, and ends the round. Tables map enum keys to scene object
 * names, Animator state and parameter names, and player message names, so the rest of the code
 * never spells those strings itself. Start looks up the player, both cameras, the panels and the
 * buttons by those names and stores them in static fields. Subclasses and GameSceneEnding then use
 * those fields, so they depend on that lookup having run. The fields are static and outlive a
 * scene reload, so Start resets the ending flag and the score each time the scene begins.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ManageCanvasGame : MonoBehaviour
{

    /// <summary>
    /// Radius at which GameSceneEnding places the camera around the player.
    /// </summary>
    protected const float endingCameraDistance = 2f;
    /// <summary>
    /// Absolute world Y given to the ending camera, not an offset from the player's height.
    /// </summary>
    protected const float endingCameraHeight = 2f;

    protected const string gameSceneName = "game";


    /// <summary>
    /// Names of the panel GameObjects that Start looks up with GameObject.Find or FindChild;
    /// renaming a panel in the scene requires changing the string here.
    /// </summary>
    protected static readonly Dictionary<PanelNameString, string> DicPanelName =
    new Dictionary<PanelNameString, string>
    {
        { PanelNameString.BUTTON, "PanelButton" },
        { PanelNameString.DIRECTION, "PanelDirectionButton" },
        { PanelNameString.UITEXT, "PanelUIText" },
        { PanelNameString.SCORE, "PanelScore" },
        { PanelNameString.BESTSCORE, "PanelBestScore" },
        { PanelNameString.COUNTDOWN, "PanelCountDown" },
        { PanelNameString.SHOW_RANKING, "PanelRanking" },
    };

    /// <summary>
    /// Keys into DicPanelName; each value here needs an entry there or the lookup in Start throws
    /// KeyNotFoundException.
    /// </summary>
    protected enum PanelNameString
    {
        // UIパネル名のキー定義
        BUTTON,
        DIRECTION,
        UITEXT,

        SCORE,
        BESTSCORE,

        COUNTDOWN,
        SHOW_RANKING,
    }

    /// <summary>
    /// Names of the button children under PanelButton; Start finds them with FindChild, which
    /// matches only direct children of that panel.
    /// </summary>
    protected static readonly Dictionary<BtnNameString, string> DicBtnNameCol2d =
    new Dictionary<BtnNameString, string>
    {
        { BtnNameString.CAMERA_CHANGE, "CameraChange" },
        { BtnNameString.JUMP, "Jump" },
        { BtnNameString.SHOTDUMMY, "ShotDummy" },
        { BtnNameString.SHOT, "Shot" },
        { BtnNameString.UP, "Up" },
        { BtnNameString.RIGHT, "Right" },
        { BtnNameString.DOWN, "Down" },
        { BtnNameString.LEFT, "Left" },
        { BtnNameString.RETRY, "Retry" },
        { BtnNameString.EXIT, "Exit" },
        { BtnNameString.SOUND_ONOFF, "SoundOnOffImage" },
        { BtnNameString.RANKING, "RankingChange" },
    };

    protected enum BtnNameString
    {
        // Col2dがあるUIボタン名のキー定義
        CAMERA_CHANGE,
        JUMP,
        SHOTDUMMY,
        SHOT,
        UP,
        RIGHT,
        DOWN,
        LEFT,
        RETRY,
        EXIT,
        SOUND_ONOFF,
        RANKING,
    }


    /// <summary>
    /// Keys into DicAnimPlay, whose strings go to Animator.Play and must match the state names in
    /// the Animator exactly, including case.
    /// </summary>
    public enum AnimatorState
    {
        // playing状態のアニメーションの名前キー定義
        IDLE,
        WAIT01,
        WAIT02,
        WAIT04,

        WIN, // gameend。ゴースト消滅後、クリア時の移動開始まで。
        WINACTIVE, // gamclear。クリア時の移動開始から。

        // ぐるぐるに投げ捨てるアニメーション
        TOSS01,
        TOSS02,
        TOSS03,

        RUN,
        JUMP,
        LAND,
        FALL,

        EMPTY,
        GAMEOVER,

        RANKING_ENLARGE,
        RANKING_ENSMALL,

        BESTSCORE_CHANGE,
    };

    /// <summary>
    /// State names for Animator.Play; the casing differs between entries ("idle" against
    /// "GameOver"), so each string has to be kept as the controller spells it.
    /// </summary>
    public static readonly Dictionary<AnimatorState, string> DicAnimPlay =
        new Dictionary<AnimatorState, string>
        {
            { AnimatorState.IDLE, "idle" },
            { AnimatorState.WAIT01, "wait01" },
            { AnimatorState.WAIT02, "wait02" },
            { AnimatorState.WAIT04, "wait04" },
            { AnimatorState.WIN, "win" },
            { AnimatorState.WINACTIVE, "winactive" },
            { AnimatorState.TOSS01, "toss01" },
            { AnimatorState.TOSS02, "toss02" },
            { AnimatorState.TOSS03, "toss03" },
            { AnimatorState.RUN, "run" },
            { AnimatorState.JUMP, "jump" },
            { AnimatorState.LAND, "land" },
            { AnimatorState.FALL, "fall" },
            { AnimatorState.EMPTY, "Empty" },
            { AnimatorState.GAMEOVER, "GameOver" },
            { AnimatorState.RANKING_ENLARGE, "EnLarge" },
            { AnimatorState.RANKING_ENSMALL, "EnSmall" },
            { AnimatorState.BESTSCORE_CHANGE, "BestScoreChangeMotion" },
        };

    /// <summary>
    /// Keys into DicBtnMessage, whose values are method names sent to the player with SendMessage.
    /// </summary>
    public enum BtnDirectState
    {
        // Col2dがあるDirectionボタン、実行したい処理の呼び出していない時のボタン名
        ALL_INITIALIZE,
        VERTICAL_INITIALIZE,
        HORIZON_INITIALIZE,
    }

    /// <summary>
    /// GameSceneEnding sends the ALL_INITIALIZE name to the player, so some component on the player
    /// needs a method with that exact name.
    /// </summary>
    public static readonly Dictionary<BtnDirectState, string> DicBtnMessage =
        new Dictionary<BtnDirectState, string>
        {
            { BtnDirectState.ALL_INITIALIZE, "DirectionAllInitialize" },
            { BtnDirectState.VERTICAL_INITIALIZE, "DirectionVerticalInitialize" },
            { BtnDirectState.HORIZON_INITIALIZE, "DirectionHorizonInitialize" },
        };

    /// <summary>
    /// Keys into DicAnimParam; the strings are Animator parameter names and must match the
    /// controller's parameters exactly.
    /// </summary>
    public enum AnimatorParam
    {
        //アニメーターコンポーネントのパラメーター名のキー定義
        SPEED,        // Idle->Walk遷移に利用する
        DOJUMP,       // Jump遷移に利用する
        ISGROUND,     // Jump中にOnCollisionStayで接地を判定、Fallの遷移に使う
        ISTOSS,       // ゴーストを当てた時、「Toss」を実行する
        ISIDLE,       // ゴーストが近くにいない時「Idle」「Wait」のループ内にいて飛び地を防ぐ
        ISEMPTY,
        ISGAMEOVER,   // カウントダウンが終わってゲーム終了
        ISENLARGE,    // クリア時、ランキングに入った場合
        ISENSMALL,    // クリア時、ランキングに入らなかった場合
    }

    /// <summary>
    /// ISGAMEOVER's string is also used as a trigger on the canvas Animators, not only on the
    /// player.
    /// </summary>
    public static readonly Dictionary<AnimatorParam, string> DicAnimParam =
        new Dictionary<AnimatorParam, string>
        {
            { AnimatorParam.SPEED, "speed" },
            { AnimatorParam.DOJUMP, "dojump" },
            { AnimatorParam.ISGROUND, "isgrounded" },
            { AnimatorParam.ISTOSS, "istoss" },
            { AnimatorParam.ISIDLE, "isidle" },
            { AnimatorParam.ISEMPTY, "IsEmpty" },
            { AnimatorParam.ISGAMEOVER, "IsGameOver" },
            { AnimatorParam.ISENLARGE, "IsEnlarge" },
            { AnimatorParam.ISENSMALL, "IsEnSmall" },
        };

    // 方向ボタン名と送信するメッセージ名
    public static readonly Dictionary<string, string> DicDirectBtnMessage =
    new Dictionary<string, string>
    {
        { "Up", "VerticalUp" },
        { "Down", "VerticalDown" },

        { "Left", "HorizonLeft" },
        { "Right", "HorizonRight" },
    };

    // ↑↓→←ボタンが押されているかの判定
    public static Dictionary<string, bool> DicDirectPairs =
    new Dictionary<string, bool>
    {
        { "Up", false },
        { "Down", false },

        { "Left", false },
        { "Right", false },
    };

    public enum InitializeExpression
    {
        UI_ACTIVE_SWITCH,
        UI_TRANSFORM,
        UI_COLOR,
        OBJ_ACTIVESWITCH,
        OBJ_TRANSFORM,
        CAMERA_TRANSFORM,
        ANIMATOR_PARAM,
        ANIMATOR_TRANSITION,
        AUDIO_PLAYING,
    }


    /// <summary>
    /// Player object and its Animator, found in Start by the "Player" tag; public static so other
    /// scripts can reach them without a reference.
    /// </summary>
    public static GameObject player;
    public static Animator animator;
    public static AudioMaker bombAudioMaker;
    /// <summary>
    /// Ranking scores read in GameSceneEnding; indices 0 to 2 are shown individually, so it needs
    /// at least three entries.
    /// </summary>
    public static int[] intRankings;


    protected static GameObject objGameManager;


    // ui
    protected static GameObject uiCanvasGame;
    protected static GameObject uiPanelButton;
    // タッチ操作
    protected static GameObject uiCameraChange;
    protected static GameObject cameraChangeIconON;
    protected static GameObject cameraChangeIconOFF;
    protected static GameObject uiJump;
    protected static GameObject uiShot;
    protected static GameObject uiPanelDirectBtn;
    protected static GameObject uiRetry;
    protected static GameObject uiExit;
    // サウンド消し
    protected static GameObject uiSoundOnOff;
    protected static GameObject soundON;
    protected static GameObject soundOFF;
    protected static GameObject uiRankingChange;


    protected static string sendString = string.Empty;

    //mainカメラの宣言
    public static Camera mainCamera;

    public static Camera highCamera;

    // タッチ操作
    public static GameObject joystick;
    public static GameObject joystickBackground;
    public static GameObject joystickGraphic;

    public static GameObject uiPanelText;

    protected static GameObject uiPanelScore;
    protected static GameObject uiScore;
    protected static GameObject uiTextSCORE;

    protected static GameObject uiPanelBestScore;
    protected static GameObject uiBestScore;
    protected static GameObject uiTextBESTSCORE;

    protected static GameObject countDownPanel;
    protected static GameObject countSeconds;
    protected static GameObject countSplit;
    protected static GameObject countLess;

    protected static GameObject uiRankingPanel;
    protected static GameObject gameOverText;


    /// <summary>
    /// Copy of the countdown length, written by ManageUITextPanel.Start.
    /// </summary>
    protected static float StartTime;

    /// <summary>
    /// Prefabs supplied by ManageUITextPanel.Start and instantiated by GameSceneEnding; they must
    /// be set before the round ends or Instantiate gets null.
    /// </summary>
    protected static GameObject AdTop;
    protected static GameObject AdBottom;

    // クリアした時の広告
    protected static GameObject[] ads;

    protected static Transform transMainCameraInitial;
    protected static Transform transHighCameraInitial;

    /// <summary>
    /// True once GameSceneEnding has run; ManageUITextPanel.Update checks it to move the score UI
    /// into end-screen positions.
    /// </summary>
    protected static bool flagEndingGameScene = false;

    protected static int intMultipleBoot = 0;


    /// <summary>
    /// Order matters here: panels are found before their children, and uiPanelText is found before
    /// the countdown and ranking panels under it.
    /// </summary>
    void Start ()
    {



        // Static, so without this reset a value of true left over from the previous round would
        // survive a reload of the scene.
        flagEndingGameScene = false;
        NaturalScore.Initialize();

        // 宣言
        player = GameObject.FindGameObjectWithTag("Player").gameObject;
        // The player Animator is cached once; GameSceneEnding drives it directly.
        animator = player.GetComponent<Animator>();
        bombAudioMaker = GameObject.FindGameObjectWithTag("BombAudioMaker").GetComponent<AudioMaker>();
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        highCamera = GameObject.Find("High Camera").GetComponent<Camera>();

        objGameManager = GameObject.Find("GameManager").gameObject;

        // ui
        uiCanvasGame = GameObject.Find("CanvasGame").gameObject;
        // GameObject.Find returns only active objects, so these top-level panels must be active
        // when the scene starts or .gameObject throws.
        uiPanelButton = GameObject.Find(DicPanelName[PanelNameString.BUTTON]).gameObject;
        // FindChild searches direct children by name and also finds inactive ones, so buttons
        // hidden at start, such as Retry and Exit, can still be cached.
        uiPanelDirectBtn = uiPanelButton.transform.FindChild(DicPanelName[PanelNameString.DIRECTION]).gameObject;

        // カメラ切替ボタン
        uiCameraChange = uiPanelButton.transform.FindChild(DicBtnNameCol2d[BtnNameString.CAMERA_CHANGE]).gameObject;
        // The two icons are shown one at a time by CameraChangeHigh and CameraChangeMain.
        cameraChangeIconON = uiCameraChange.transform.FindChild("IconON").gameObject;
        cameraChangeIconOFF = uiCameraChange.transform.FindChild("IconOFF").gameObject;

        // オンボタンのUIボタン初期化
        uiJump = uiPanelButton.transform.FindChild(DicBtnNameCol2d[BtnNameString.JUMP]).gameObject;
        uiShot = uiPanelButton.transform.FindChild(DicBtnNameCol2d[BtnNameString.SHOT]).gameObject;

        // シーン切替ボタン
        uiRetry = uiPanelButton.transform.FindChild(DicBtnNameCol2d[BtnNameString.RETRY]).gameObject;
        uiExit = uiPanelButton.transform.FindChild(DicBtnNameCol2d[BtnNameString.EXIT]).gameObject;

        uiSoundOnOff = uiPanelButton.transform.FindChild(DicBtnNameCol2d[BtnNameString.SOUND_ONOFF]).gameObject;
        // SoundON and SoundOFF are children of the sound button and are toggled to match the saved
        // mute state below.
        soundON = uiSoundOnOff.transform.FindChild("SoundON").gameObject;
        soundOFF = uiSoundOnOff.transform.FindChild("SoundOFF").gameObject;

        uiRankingChange = uiPanelButton.transform.FindChild(DicBtnNameCol2d[BtnNameString.RANKING]).gameObject;

        // PanelUIText
        uiPanelText = GameObject.Find(DicPanelName[PanelNameString.UITEXT]).gameObject;

        uiPanelScore = GameObject.Find(DicPanelName[PanelNameString.SCORE]).gameObject;
        uiScore = uiPanelScore.transform.FindChild("Score").gameObject;
        uiTextSCORE = uiPanelScore.transform.FindChild("TextSCORE").gameObject;

        uiPanelBestScore = GameObject.Find(DicPanelName[PanelNameString.BESTSCORE]).gameObject;
        uiBestScore = uiPanelBestScore.transform.FindChild("BestScore").gameObject;
        uiTextBESTSCORE = uiPanelBestScore.transform.FindChild("TextBESTSCORE").gameObject;


        // カウントダウン
        countDownPanel = uiPanelText.transform.FindChild(DicPanelName[PanelNameString.COUNTDOWN]).gameObject;
        countSeconds = countDownPanel.transform.FindChild("Seconds").gameObject;
        countSplit = countDownPanel.transform.FindChild("Split").gameObject;
        countLess = countDownPanel.transform.FindChild("Less").gameObject;


        uiRankingPanel = uiPanelText.transform.FindChild(DicPanelName[PanelNameString.SHOW_RANKING]).gameObject;

        // タッチ操作
        joystick = GameObject.Find("Canvas/Joystick").gameObject;
        // Joystick parts are cached in public statics for use elsewhere.
        joystickBackground = joystick.transform.FindChild("JoystickBackground").gameObject;
        joystickGraphic = joystick.transform.FindChild("JoystickGraphic").gameObject;

        //サウンドボタン
        if (PlayerPrefs.GetInt("Mute", 0) == 0)
        {
            // The "Mute" preference defaults to 0 (sound on) and is written by OpeningManager's
            // toggle; this only applies the saved value and shows the matching icon.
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

        // Stored after both cameras are found; CameraChangeHigh and CameraChangeMain read them
        // back.
        transHighCameraInitial = highCamera.transform;
        transMainCameraInitial = mainCamera.transform;

        // Only the main camera renders at start; the high camera is enabled only through
        // CameraChangeHigh.
        highCamera.enabled = false;
    }


    /// <summary>
    /// Empty hook; ManageUITextPanel overrides it with the countdown logic.
    /// </summary>
    protected virtual void Update()
    {
        return;
    }


    /// <summary>
    /// Android only: Home, Escape (the back button) or Menu opens a yes/no dialog, and the lambda
    /// is called with the choice.
    /// </summary>
    protected static void AndroidKeyCode()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
            {
                // Labels are set before ShowSelectDialog so the dialog opens with these captions.
                DialogManager.Instance.SetLabel("Yes", "No","Close");
                DialogManager.Instance.ShowSelectDialog("Quit?", "Do you want to quit?", (result)=>
                {
                    Debug.Log("result:" + result.ToString());
                    if (result) {
                        // On "Yes" the score is zeroed and unused assets are unloaded before the
                        // app quits; "No" or Close only dismiss the dialog.
                        gPrintScore.Score = 0;
                        // Unityによって非表示の状態で管理されているアセットを破棄
                        Resources.UnloadUnusedAssets();
                        // 終了処理
                        Application.Quit();
                    }
                    //cancel to close.
                });
            }
        }
    }

    /// <summary>
    /// End-of-round sequence, called once from ManageUITextPanel.Update when the timer reaches
    /// zero. It saves the score, fills the ranking panel, freezes the player, moves the camera to
    /// face it, plays the ending audio and swaps the play buttons for Retry, Exit and Ranking.
    /// </summary>
    protected void GameSceneEnding()
    {
        // クリア時

        flagEndingGameScene = true;
        // 広告
        // 広告の生成
        Instantiate(AdTop, AdTop.transform.position, AdTop.transform.rotation);
        // Both ad prefabs are spawned at their own stored position and rotation.
        Instantiate(AdBottom, AdBottom.transform.position, AdBottom.transform.rotation);

        // The score is saved before the ranking is read back on the next line.
        NaturalScore.Save();

        intRankings = RankingPlayerPrefs.GetRanking();

        // The top three go into their own Text fields; an array shorter than three throws
        // IndexOutOfRangeException here.
        uiRankingPanel.transform.FindChild("First").GetComponent<Text>().text = intRankings[0].ToString();
        uiRankingPanel.transform.FindChild("Second").GetComponent<Text>().text = intRankings[1].ToString();
        uiRankingPanel.transform.FindChild("Third").GetComponent<Text>().text = intRankings[2].ToString();

        string rankingText = string.Empty;
        // Ranks from fourth on are joined, one per line; for {90,80,70,60,50} TextPoints becomes
        // "60\n50\n".
        for(int i = 3; i < intRankings.Length; i++)
        {
            rankingText = rankingText + intRankings[i].ToString() + "\n";
        }
        uiRankingPanel.transform.FindChild("TextPoints").GetComponent<Text>().text = rankingText;

        // Tells the player to reset its direction input so no held direction keeps it moving.
        player.SendMessage(DicBtnMessage[BtnDirectState.ALL_INITIALIZE]);

        // With the collider and CharacterController off, the player no longer collides or moves
        // while the ending camera is placed around it.
        player.GetComponent<BoxCollider>().enabled = false;
        player.GetComponent<CharacterController>().enabled = false;

        // メインカメラでのゲーム終了の演出
        animator.Play(DicAnimPlay[AnimatorState.WIN]);
        // Animatorの遷移条件ブーリアンの値を直接変え、ゲームオブジェのアニメーション平面移動を停止する
        animator.SetFloat(DicAnimParam[AnimatorParam.SPEED], 0.0f);
        // Clearing every transition parameter keeps the Animator from leaving the win state that
        // Play just entered.
        animator.SetBool(DicAnimParam[AnimatorParam.DOJUMP], false);
        animator.SetBool(DicAnimParam[AnimatorParam.ISGROUND], false);
        animator.SetBool(DicAnimParam[AnimatorParam.ISTOSS], false);
        animator.SetBool(DicAnimParam[AnimatorParam.ISIDLE], false);

        // Camera.main returns only an enabled camera tagged MainCamera, so the main camera is
        // switched back on here before the lines below use Camera.main.
        CameraChangeMain();
        uiCanvasGame.GetComponent<Animator>().SetTrigger(DicAnimParam[AnimatorParam.ISGAMEOVER]);

        Camera.main.GetComponent<SmoothFollowCSharp>().distance = 4f;
        Camera.main.GetComponent<SmoothFollowCSharp>().lookOffset = new Vector3(0, -0, 0.0f);
        // レイヤー8をメインカメラの描画から外す
        Camera.main.cullingMask = Camera.main.cullingMask - 256;

        //カメラをターゲットの背後に回り込ませる処理
        float playerRotationY = player.transform.rotation.eulerAngles.y; // 回転のＹ成分を格納（360度の形式）
        // Converts the player's yaw into the angle used for the offset below: cos(450°−y)=sin y
        // and sin(450°−y)=cos y, so the offset is endingCameraDistance times the player's forward
        // vector. For yaw 0 it is (0, 2) along +Z; for yaw 90 it is (2, 0) along +X.
        float playerRotationYLook = 360 - playerRotationY + 90;
        float cosYRotation = Mathf.Cos(playerRotationYLook * Mathf.Deg2Rad) * endingCameraDistance; // 回転のcosを計算
        float sinYRotation = Mathf.Sin(playerRotationYLook * Mathf.Deg2Rad) * endingCameraDistance; // 回転のsinを計算
        Vector3 playerPos = player.transform.position; // プレイヤーの座標を取得

        // The camera sits on the player's facing side at the fixed height; the yaw+180 rotation
        // turns it back toward the player. For yaw 90 it sits at x+2 facing 270°.
        Camera.main.transform.position = new Vector3(playerPos.x + cosYRotation, endingCameraHeight, playerPos.z + sinYRotation); // カメラの座標を写真位置に設定
        Camera.main.transform.rotation = Quaternion.Euler(0, playerRotationY + 180f, 0f);

        // サウンド
        SoundManager.Instance.PlayVoice(1);
        // Voice index 1 and BGM index 1 are the ending audio; loop is turned off on the next
        // statement so the BGM plays once.
        SoundManager.Instance.PlayBGM(1);
        // ゲームオーバー音をループさせない
        SoundManager.Instance.GetComponent<AudioSource>().loop = false;

        // true switches the UI to its end-screen layout.
        SceneChangeActivate(true);

    }

    /// <summary>
    /// Shows one of two button sets: true hides the countdown, direction pad, Shot and Jump and
    /// shows Retry, Exit, RankingChange and PrefsKeyDelete; false does the opposite.
    /// </summary>
    protected void SceneChangeActivate(bool flagScene)
    {
        countDownPanel.SetActive(!flagScene);
        uiPanelDirectBtn.SetActive(!flagScene);
        uiShot.SetActive(!flagScene);
        uiJump.SetActive(!flagScene);

        uiRetry.SetActive(flagScene);
        uiExit.SetActive(flagScene);
        uiRankingChange.SetActive(flagScene);

        // PrefsKeyDelete is not cached in Start and is looked up by name on every call.
        uiPanelButton.transform.FindChild("PrefsKeyDelete").gameObject.SetActive(flagScene);
    }

    /// <summary>
    /// Gives the view to the high camera and shows the ON icon, so the icon tracks which camera is
    /// live.
    /// </summary>
    protected void CameraChangeHigh()
    {
        mainCamera.enabled = false;
        highCamera.enabled = true;

        cameraChangeIconON.SetActive(true);
        cameraChangeIconOFF.SetActive(false);

        // 共通-----------------------
        // ハイカメラをレベル生成位置に設定
        highCamera.transform.position = transHighCameraInitial.position;
        highCamera.transform.rotation = transHighCameraInitial.rotation;
    }

    /// <summary>
    /// Counterpart of CameraChangeHigh: gives the view back to the main camera and shows the OFF
    /// icon.
    /// </summary>
    protected void CameraChangeMain()
    {
        mainCamera.enabled = true;
        highCamera.enabled = false;

        cameraChangeIconOFF.SetActive(true);
        cameraChangeIconON.SetActive(false);

        // メインカメラをレベル生成位置に設定
        mainCamera.transform.position = transMainCameraInitial.position;
        mainCamera.transform.rotation = transMainCameraInitial.rotation;
    }
}
