// The host's part of the scenes: Unity would load "opening" and "game" from scene files; here they are built
// in code with every object, name, tag, layer, component, field and prefab the scripts look up.
// Blank placeholder clips and materials stand for the art.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both builders run inside Host.LoadScene, which holds back Awake until the builder returns and
/// then awakes active components in creation order, so a field set right after Make is already in
/// place when Awake runs.
/// </summary>
public static class Scenes
{
	/// <summary>Registers both scenes and the assets Resources holds.</summary>
	public static void Register()
	{
		Host.RegisterScene("opening", Opening);
		Host.RegisterScene("game", Game);
		Host.RegisterResource("Textures/Blank", new Texture2D(32, 32, TextureFormat.RGB24, false) { name = "Blank" });
		Host.RegisterResource("Materials/Blank", new Material((Shader)null) { name = "Blank" });
		Host.RegisterResource("Texts/Credits", new TextAsset { name = "Credits" });
		// MakePrefab takes the block out of Host's object list, and its DestCube is taken out the
		// same way inside Block, so scene loads, which destroy only listed roots that are not
		// kept, leave this resource alive.
		Host.RegisterResource("Prefabs/Block", Block());
		// These are new clips, separate from the ones Sound gives SoundManager.Voice, registered
		// under their own names voice0 to voice7 as Resources paths.
		foreach (AudioClip clip in Clips("voice", 8, 1f)) Host.RegisterResource(clip.name, clip);
	}

	/// <summary>An object with components, placed under a parent (UI objects: in screen pixels).</summary>
	static GameObject Make(string name, Transform parent, Vector3 position, params Type[] components)
	{
		// && binds before ||, so an object is UI if its parent's transform is exactly a
		// RectTransform or if it asks for one itself; the rule chains, so Canvas asks for one,
		// SoundOnOffImage under it gets one, and so do SoundON and SoundOFF under that.
		bool ui = parent != null && parent.GetType() == typeof(RectTransform) || Array.IndexOf(components, typeof(RectTransform)) >= 0;
		var list = new List<Type>(components);
		// RectTransform goes first in the list, so a UI object's transform is the RectTransform
		// that the parent check above looks for on its children.
		if (ui && !list.Contains(typeof(RectTransform))) list.Insert(0, typeof(RectTransform));
		var g = new GameObject(name, list.ToArray());
		g.transform.position = position;
		g.transform.parent = parent;
		return g;
	}

	static GameObject Box(string name, Vector3 position, Vector3 scale, Color color, params Type[] components)
	{
		// The collider and renderer are added after the caller's types; the MeshRenderer is what
		// gives the object the renderer whose material colour is set below.
		var list = new List<Type>(components) { typeof(BoxCollider), typeof(MeshRenderer) };
		GameObject g = Make(name, null, position, list.ToArray());
		g.transform.localScale = scale;
		g.renderer.material.color = color;
		return g;
	}

	static GameObject Button(string name, Transform parent, float x, float y, params Type[] components)
	{
		// Every button gets a BoxCollider2D after its other components, and it is sized to 60 by
		// 60 pixels below.
		var list = new List<Type>(components) { typeof(BoxCollider2D) };
		GameObject g = Make(name, parent, new Vector3(x, y, 0), list.ToArray());
		g.GetComponent<BoxCollider2D>().size = new Vector2(60, 60);
		return g;
	}

	static Text Label(string name, Transform parent, float x, float y, string text)
	{
		Text label = Make(name, parent, new Vector3(x, y, 0), typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	static AudioClip[] Clips(string prefix, int count, float seconds)
	{
		var clips = new AudioClip[count];
		// The sample count is rate times length: a 0.5 s SE clip has 22050 mono samples at 44100
		// Hz, and a 30 s BGM clip has 1323000. Names are the prefix plus the index, as in se0 to
		// se13.
		for (int i = 0; i < count; i++) clips[i] = AudioClip.Create(prefix + i, (int)(44100 * seconds), 1, 44100, false);
		return clips;
	}

	static void Sound()
	{
		// The AudioSource is added before SoundManager, so its Awake finds it with GetComponent
		// and uses it for BGM instead of adding another.
		SoundManager sound = Make("SoundManager", null, Vector3.zero, typeof(AudioSource), typeof(SoundManager)).GetComponent<SoundManager>();
		sound.BGM = Clips("bgm", 2, 30f);
		sound.Voice = Clips("voice", 8, 1f);
		// Fourteen slots cover SE indices 0 to 13, where 13 is the highest SE_ENUM value,
		// DIALOG_OPEN; SoundManager plays nothing for an index past the end.
		sound.SE = Clips("se", 14, 0.5f);
	}

	static void SoundButton(Transform parent)
	{
		GameObject button = Button("SoundOnOffImage", parent, 760, 440);
		// SoundON and SoundOFF both start active and are stacked on the button's centre at (760,
		// 440).
		Make("SoundON", button.transform, button.transform.position, typeof(Image));
		Make("SoundOFF", button.transform, button.transform.position, typeof(Image));
	}

	public static void Opening()
	{
		Sound();
		GameObject model = Make("Model", null, new Vector3(0, 1, 0), typeof(CharacterController), typeof(Animator), typeof(CharacterSetup), typeof(Lite_01_AnimatingVoice), typeof(AudioSource));
		Make("Model2", null, new Vector3(2, 1, 0), typeof(Animator), typeof(Lite_02_AnimatingVoice), typeof(AudioSource));
		Make("OpeningManager", null, Vector3.zero, typeof(OpeningManager)).GetComponent<OpeningManager>().Model = model;
		// Canvas has a RectTransform, so the sound button under it, and that button's two
		// children, become UI objects through Make's parent rule.
		SoundButton(Make("Canvas", null, new Vector3(400, 240, 0), typeof(RectTransform)).transform);
		// In this scene the two ads are scene objects tagged Ad; the game scene keeps them as
		// prefabs on ManageUITextPanel instead.
		Make("AdTop", null, new Vector3(400, 460, 0), typeof(RectTransform), typeof(Image)).tag = "Ad";
		Make("AdBottom", null, new Vector3(400, 20, 0), typeof(RectTransform), typeof(Image)).tag = "Ad";
		Make("FadeManager", null, Vector3.zero, typeof(FadeManager));
	}

	/// <summary>A stage block: layer 8, a trigger that turns into a shattering cube when touched.</summary>
	static GameObject Block()
	{
		// DestCube becomes a prefab before the block refers to it. Because it lies outside the
		// block's tree, Instantiate of a block finds no copy of it and keeps pointing at this same
		// template.
		GameObject destCube = Host.MakePrefab(Make("DestCube", null, Vector3.zero, typeof(MeshRenderer), typeof(DestCubeBehaviour)));
		GameObject block = Box("Block", Vector3.zero, new Vector3(1.8f, 1.8f, 1.8f), new Color(0.6f, 0.6f, 0.6f), typeof(TriggerChangeDestCube), typeof(RendererControl));
		// The block uses layer 8, while the wall in the game scene uses layer 9, the layer given
		// to the main camera's SemiTransParent.
		block.layer = 8;
		block.GetComponent<BoxCollider>().isTrigger = true;
		block.GetComponent<TriggerChangeDestCube>().destCube = destCube;
		return Host.MakePrefab(block);
	}

	static GameObject UiPrefab(string name, string tag, params Type[] components)
	{
		GameObject g = Make(name, null, Vector3.zero, components);
		g.tag = tag;
		return Host.MakePrefab(g);
	}

	public static void Game()
	{
		// Both cameras carry the MainCamera tag. Camera.main, as found here, is the first enabled
		// and active one in creation order, so it gives Main Camera while that camera is usable
		// and High Camera otherwise.
		GameObject mainCamera = Make("Main Camera", null, new Vector3(-10, 3, -20), typeof(Camera), typeof(SmoothFollowCSharp), typeof(SemiTransParent), typeof(PinchZoom));
		mainCamera.tag = "MainCamera";
		GameObject highCamera = Make("High Camera", null, new Vector3(0, 20, 0), typeof(Camera), typeof(SmoothFollow));
		highCamera.tag = "MainCamera";
		Sound();

		GameObject player = Make("Player", null, new Vector3(-10, 1, -10), typeof(CharacterController), typeof(BoxCollider), typeof(Animator), typeof(PlayerControl), typeof(PlayerOnCollision));
		player.tag = "Player";
		player.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		PlayerOnCollision onCollision = player.GetComponent<PlayerOnCollision>();
		onCollision.pointsShard = UiPrefab("PointsShard", "PointsShard", typeof(RectTransform), typeof(Text), typeof(sPointProperty));
		onCollision.pointsEgg = UiPrefab("PointsEgg", "PointsEgg", typeof(RectTransform), typeof(Text), typeof(ePointProperty));
		// From (-10, 3, -20) toward the player at (-10, 1, -10), the view points along +z and
		// slightly down, dropping 2 over 10.
		mainCamera.transform.LookAt(player.transform.position);

		SmoothFollowCSharp follow = mainCamera.GetComponent<SmoothFollowCSharp>();
		follow.target = player.transform;
		follow.height = 2f;
		follow.heightDamping = 2f;
		follow.lookOffset = new Vector3(0, 0.5f, 0);
		// Layer 9 is the wall's, and the wall stands at z -15, between this camera at z -20 and
		// the player at z -10.
		mainCamera.GetComponent<SemiTransParent>().transparentLayers.Add(9);
		highCamera.GetComponent<SmoothFollow>().target = player.transform;

		// The floor is a 100 by 100 slab whose centre sits 0.5 below zero; with a height of 1 its
		// top is at y 0, and it spans -80 to 20 on x and z.
		Box("Floor", new Vector3(-30, -0.5f, -30), new Vector3(100, 1, 100), Color.white).tag = "Floor";

		// A row of ten shards in view: the first four farther than ten from the player.
		GameObject shardPool = Make("ShardPool", null, new Vector3(-16, 2, -4));
		// Worked example: shard 3 at x -18.4 is about 10.4 from the player at (-10, 1, -10), and
		// shard 4 at x -17.2 is about 9.4.
		for (int i = 0; i < 10; i++)
		{
			GameObject shard = Box("PoolShard", new Vector3(-22 + i * 1.2f, 2, -4), new Vector3(0.4f, 0.4f, 0.4f), Color.green, typeof(Rigidbody), typeof(ShardBehaviour));
			shard.tag = "Shard";
			// The shards are parented before the pool becomes a prefab, because MakePrefab takes
			// out of the scene only the children the object has at that moment.
			shard.transform.parent = shardPool.transform;
		}
		// MakePrefab takes the pool and its ten shards out of the scene, so GameManager holds only
		// a template.
		Make("GameManager", null, new Vector3(-30, 0, -30), typeof(GameManager)).GetComponent<GameManager>().shardPool = Host.MakePrefab(shardPool);

		// Each load of game makes a fresh block and DestCube prefab, apart from the one registered
		// as Prefabs/Block.
		GameObject block = Block();
		Make("CreateStage", null, Vector3.zero, typeof(CreateStage)).GetComponent<CreateStage>().createStageObject = block;
		// These are three clones named Block(Clone). Inside LoadScene their Awake is held back
		// like every other, and it runs after the builder returns.
		foreach (Vector3 position in new[] { new Vector3(-6, 1, -10), new Vector3(-14, 1, -10), new Vector3(-6, 1, -4) })
			UnityEngine.Object.Instantiate(block, position, Quaternion.identity);

		GameObject bullet = Box("Bullet", new Vector3(-14, 1, -16), new Vector3(0.3f, 0.3f, 0.3f), Color.white, typeof(Rigidbody), typeof(PlayerShotController));
		bullet.tag = "Shot";
		bullet.GetComponent<Rigidbody>().useGravity = false;
		Box("Wall", new Vector3(-10, 2.5f, -15), new Vector3(3, 5, 0.5f), Color.white).layer = 9;

		GameObject bomb = Host.MakePrefab(Make("Bomb", null, Vector3.zero, typeof(Bomb)));
		Box("Building", new Vector3(-20, 1.5f, -14), new Vector3(2, 3, 2), Color.white, typeof(DestBuildingStatus)).GetComponent<DestBuildingStatus>().bomb = bomb;
		Box("Ball", new Vector3(-16, 3, -16), Vector3.one, Color.white, typeof(Rigidbody), typeof(BallSetup), typeof(ClampSpeed), typeof(MoveObject), typeof(PlayerButtonJump));
		Box("Box", new Vector3(-10, 0.5f, -6), Vector3.one, Color.white, typeof(Rigidbody), typeof(MovableSetup));

		// The clip is set before the object becomes a prefab. Instantiate copies every field of
		// engine components, so each clone's AudioSource gets the same clip.
		GameObject audioObject = Make("BombAudio", null, Vector3.zero, typeof(AudioSource), typeof(AudioBreaker));
		audioObject.GetComponent<AudioSource>().clip = AudioClip.Create("bomb", 44100, 1, 44100, false);
		AudioMaker audioMaker = Make("BombAudioMaker", null, Vector3.zero, typeof(AudioMaker)).GetComponent<AudioMaker>();
		audioMaker.gameObject.tag = "BombAudioMaker";
		audioMaker.maxPlayingCount = 3;
		audioMaker.audioObject = Host.MakePrefab(audioObject);

		// The joystick is made before ManageButtonPanel, which reads it.
		Transform canvas = Make("Canvas", null, new Vector3(400, 240, 0), typeof(RectTransform), typeof(TakeShot)).transform;
		Make("Capture", canvas, new Vector3(400, 240, 0), typeof(Image));
		GameObject joystick = Make("Joystick", canvas, new Vector3(150, 150, 0), typeof(BoxCollider2D), typeof(Joystick));
		// The joystick's hit area is 150 by 150 pixels, larger than the 60 of the buttons.
		joystick.GetComponent<BoxCollider2D>().size = new Vector2(150, 150);
		Make("JoystickBackground", joystick.transform, joystick.transform.position, typeof(Image));
		Make("JoystickGraphic", joystick.transform, joystick.transform.position, typeof(Image));

		GameObject canvasGame = Make("CanvasGame", null, new Vector3(400, 240, 0), typeof(RectTransform), typeof(Animator));
		Animator canvasAnimator = canvasGame.GetComponent<Animator>();
		canvasAnimator.transitions["IsEnlarge"] = "EnLarge";
		canvasAnimator.transitions["IsEnSmall"] = "EnSmall";
		canvasAnimator.transitions["IsGameOver"] = "GameOver";
		canvasAnimator.transitions["IsEmpty"] = "Empty";
		Transform panelButton = Make("PanelButton", canvasGame.transform, new Vector3(400, 240, 0), typeof(ManageButtonPanel)).transform;
		// The four direction buttons sit 60 pixels from this centre at (560, 140): Up at y 200,
		// Down at y 80, Left at x 500 and Right at x 620.
		Transform direction = Make("PanelDirectionButton", panelButton, new Vector3(560, 140, 0)).transform;
		Button("Up", direction, 560, 200, typeof(Image), typeof(ButtonDirection));
		Button("Down", direction, 560, 80, typeof(Image), typeof(ButtonDirection));
		Button("Left", direction, 500, 140, typeof(Image), typeof(ButtonDirection));
		Button("Right", direction, 620, 140, typeof(Image), typeof(ButtonDirection));
		Transform cameraChange = Button("CameraChange", panelButton, 740, 300, typeof(Image)).transform;
		// The camera-change icon starts with IconOFF showing and IconON hidden.
		Make("IconON", cameraChange, cameraChange.position, typeof(Image)).SetActive(false);
		Make("IconOFF", cameraChange, cameraChange.position, typeof(Image));
		Make("Icon", Button("Jump", panelButton, 720, 80, typeof(Image), typeof(ButtonJump)).transform, new Vector3(720, 80, 0), typeof(Image));
		Button("Shot", panelButton, 720, 180, typeof(Image), typeof(BaseButton));
		// Retry, Exit, RankingChange and PrefsKeyDelete start inactive. LoadScene awakes only
		// active components, so their scripts get no Awake at load, and Program's Find-based
		// commands cannot reach them.
		Button("Retry", panelButton, 300, 240, typeof(Image), typeof(ButtonRetryExit)).SetActive(false);
		Button("Exit", panelButton, 500, 240, typeof(Image), typeof(ButtonRetryExit)).SetActive(false);
		Button("RankingChange", panelButton, 400, 120, typeof(Image)).SetActive(false);
		Button("PrefsKeyDelete", panelButton, 400, 40, typeof(Image), typeof(ButtonPrefsKeyDelete)).SetActive(false);
		SoundButton(panelButton);

		ManageUITextPanel textPanel = Make("PanelUIText", canvasGame.transform, new Vector3(400, 240, 0), typeof(Animator), typeof(ManageUITextPanel)).GetComponent<ManageUITextPanel>();
		// Unlike the opening scene, the ads here are prefabs kept out of the scene and held by the
		// text panel.
		textPanel.adTop = UiPrefab("AdTop", "Ad", typeof(RectTransform), typeof(Image));
		textPanel.adBottom = UiPrefab("AdBottom", "Ad", typeof(RectTransform), typeof(Image));
		Transform score = Make("PanelScore", textPanel.transform, new Vector3(100, 440, 0)).transform;
		Make("Score", score, new Vector3(100, 420, 0), typeof(Text), typeof(gPrintScore)).GetComponent<Text>().text = "0";
		Label("TextSCORE", score, 100, 450, "SCORE");
		Transform best = Make("PanelBestScore", textPanel.transform, new Vector3(300, 440, 0)).transform;
		Make("BestScore", best, new Vector3(300, 420, 0), typeof(Text), typeof(NaturalScore)).GetComponent<Text>().text = "0";
		Label("TextBESTSCORE", best, 300, 450, "BEST SCORE");
		Transform countDown = Make("PanelCountDown", textPanel.transform, new Vector3(560, 440, 0)).transform;
		// The countdown reads 180.00 across three labels: the whole seconds, a dot and two more
		// digits.
		Label("Seconds", countDown, 540, 440, "180");
		Label("Split", countDown, 560, 440, ".");
		Label("Less", countDown, 580, 440, "00");
		Transform ranking = Make("PanelRanking", textPanel.transform, new Vector3(400, 240, 0)).transform;
		Label("First", ranking, 400, 300, "0");
		Label("Second", ranking, 400, 270, "0");
		Label("Third", ranking, 400, 240, "0");
		Label("TextPoints", ranking, 400, 160, "");
	}
}
