// One short test a job, through the example's scenes.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact starts a fresh round with Game.Start or Game.End, then drives it through taps, held
/// pointers, axes, keys, pinches, sent messages and waits. It checks the result on scene objects,
/// texts, colours, animator states, played clips and PlayerPrefs. Game.Start clears the host, the
/// static input fields and the per-process prefs file, so each fact begins from the same state.
/// Several facts write ManageUITextPanel.Timer directly so that late countdown states arrive within
/// fractions of a second. Destroyed objects are checked through Object's bool conversion, which is
/// false once an object is gone.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Reads the tint of the named object's Image, which the direction-button fact uses to tell the
	/// pressed colour from the initial one.
	/// </summary>
	static Color ImageColor(string name) => Game.Find(name).GetComponent<Image>().color;

	[Fact]
	public void OpeningTogglesSoundThenATapElsewhereFadesIntoTheGame()
	{
		Game.Start("opening");
		Game.Tap("SoundOnOffImage");
		// Muting is stored as 1 under "Mute" and silences the AudioListener at once.
		Assert.Equal(1, PlayerPrefs.GetInt("Mute", 0));
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Game.Find("SoundOFF").activeSelf);
		// A tap at a point with no button starts the fade, but the scene changes only after the
		// wait that follows, so it is still "opening" right after the tap.
		Game.Tap(100, 100);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Ad"));
		Assert.Equal("opening", Host.Scene);
		Game.Wait(2.5f);
		Assert.Equal("game", Host.Scene);
	}

	[Fact]
	public void RoundStartsWithStageShardsSoundsScoreBestScoreAndCountdown()
	{
		// The stored ranking "250,100" makes 250 the best score shown before any point is scored.
		Game.Start("game", "250,100");
		Game.Wait(0.1f);
		Assert.Equal(27, Game.Children(Game.Find("CreateStage")).Length);
		Assert.NotNull(Game.Find("ShardPool(Clone)"));
		Assert.True(Game.Played("bgm0") && Game.Played("voice0"));
		Assert.Equal("0", Game.Text("Score"));
		Assert.Equal("250", Game.Text("BestScore"));
		Assert.Equal("179", Game.Text("Seconds"));
		// Calling Initialize again must not reset the best score that was read from the ranking.
		NaturalScore.Initialize();
		Assert.Equal("250", Game.Text("BestScore"));
	}

	[Fact]
	public void JoystickMovesThePlayerInsideTheBoxAndATapOnNothingStopsIt()
	{
		Game.Start("game");
		// This screen point drives the joystick, which walks the player towards positive x.
		Game.Tap(190, 150);
		Game.Wait(0.5f);
		Vector3 moved = Game.Player.transform.position;
		Assert.True(moved.x > -9.5f, moved.ToString());
		Game.Wait(8f);
		// After eight seconds the player stays at x = -0.5, the edge of the box it is kept inside.
		Assert.Equal(-0.5f, Game.Player.transform.position.x);
		// A tap on empty screen plays se10 and stops the player, so its position stays the same
		// during the next half second.
		Game.Tap(400, 300);
		Assert.True(Game.Played("se10"));
		Vector3 stopped = Game.Player.transform.position;
		Game.Wait(0.5f);
		Assert.Equal(stopped, Game.Player.transform.position);
	}

	[Fact]
	public void DirectionButtonsPressResetOnOneAxisAndDropTheOldestOfThree()
	{
		Game.Start("game");
		ButtonDirection up = Game.Find("Up").GetComponent<ButtonDirection>();
		// SetPointer keeps the pointer held down across steps, unlike Tap, so the button shows its
		// pressed colour and the player keeps moving.
		Host.SetPointer(Game.Find("Up").transform.position, true);
		Host.Step();
		Assert.Equal(up.buttonPressedColor, ImageColor("Up"));
		Game.Wait(0.5f);
		Assert.True(Game.Player.transform.position.z > -9f);
		Host.SetPointer(Game.Find("Up").transform.position, false);
		Host.Step();
		// Tapping Down after Up is a press on the same axis: it plays se8 and sets Up back to its
		// initial colour.
		Game.Tap("Down");
		Assert.True(Game.Played("se8"));
		Assert.Equal(up.buttonInitColor, ImageColor("Up"));

		Game.Start("game");
		Game.Tap("Up");
		Game.Tap("Left");
		// Up and Left are tapped, then Right is held for two steps, which makes a third pressed
		// button. The pointer then moves to empty screen, se9 plays and the oldest entry, Up,
		// leaves the queue, leaving Left then Right.
		Host.SetPointer(Game.Find("Right").transform.position, true);
		Host.Step();
		Host.Step();
		Host.SetPointer(new Vector2(400, 300), true);
		Host.Step();
		Assert.True(Game.Played("se9"));
		Assert.Equal(new[] { "Left", "Right" }, ManageButtonPanel.queDirectionButtonTrue.ToArray());
	}

	[Fact]
	public void JumpDisablesTheButtonJumpsThePlayerAndComesBackAfterTwoSeconds()
	{
		Game.Start("game");
		Game.Tap("Jump");
		Assert.False(Game.Find("Jump").GetComponent<BoxCollider2D>().enabled);
		Assert.Null(Game.Find("Jump/Icon"));
		Game.Wait(0.3f);
		Assert.True(Game.Player.transform.position.y > 3f);
		Game.Wait(2f);
		Assert.True(Game.Find("Jump").GetComponent<BoxCollider2D>().enabled);
		Assert.NotNull(Game.Find("Jump/Icon"));
	}

	[Fact]
	public void WalkingOrShootingIntoABlockShattersItAndTheShotBecomesARedEgg()
	{
		Game.Start("game");
		int blocks = Host.SceneObjects.Count(g => g.name == "Block(Clone)");
		Game.Tap(190, 150);
		Game.Wait(1.2f);
		Assert.Equal(blocks - 2, Host.SceneObjects.Count(g => g.name == "Block(Clone)"));
		Assert.True(GameObject.FindGameObjectsWithTag("Shard").Length >= 8);
		GameObject bullet = Game.Find("Bullet");
		Assert.Equal("Egg", bullet.tag);
		Assert.Equal(Color.red, bullet.renderer.material.color);
	}

	[Fact]
	public void ShardsAndEggsScoreWithSoundPopupAndBestScore()
	{
		Game.Start("game", "30");
		Game.Tap(190, 150);
		Game.Wait(1f);
		Assert.True(Game.Played("se4"));
		Assert.NotNull(Game.Find("PanelScore/PointsShard(Clone)"));
		Assert.Equal(Color.red, Game.Find("BestScore").GetComponent<Text>().color);
		Assert.True(Game.Played("se11"));
		Assert.Equal("BestScoreChangeMotion", Game.Find("PanelUIText").GetComponent<Animator>().state);
		int best = int.Parse(Game.Text("BestScore"));
		Game.Player.transform.position = Game.Find("Bullet").transform.position;
		Game.Wait(0.1f);
		Assert.True(Game.Played("se3"));
		Assert.True(int.Parse(Game.Text("BestScore")) >= best + 100);
		Game.Tap(400, 300);
		Game.Wait(15f);
		Assert.Equal(Game.Text("BestScore"), Game.Text("Score"));
		Assert.Null(Game.Find("PanelScore/PointsShard(Clone)"));
	}

	[Fact]
	public void CountdownWarnsColoursAndEndsWithTheRankingShown()
	{
		Game.Start("game", "500,40");
		// Setting the timer to 80 seconds makes the Seconds text yellow after the next frames.
		ManageUITextPanel.Timer = 80f;
		Game.Wait(0.1f);
		Assert.Equal(Color.yellow, Game.Find("Seconds").GetComponent<Text>().color);
		ManageUITextPanel.Timer = 4f;
		Game.Wait(1.1f);
		Assert.Equal(Color.red, Game.Find("Less").GetComponent<Text>().color);
		// With 4 minus 1.1 = 2.9 seconds left the text reads "2", so the fraction is dropped from
		// the display.
		Assert.Equal("2", Game.Text("Seconds"));
		Game.Wait(3f);
		Assert.True(new[] { "voice2", "voice3", "voice4", "se5", "voice1", "bgm1" }.All(Game.Played));
		// At the end the ranking is saved as ten comma-separated entries: the stored 500 and 40,
		// this round's 0 and zeros after that.
		Assert.Equal("500,40,0,0,0,0,0,0,0,0", PlayerPrefs.GetString("ranking"));
		Assert.Equal("500", Game.Text("First"));
		Assert.Equal("40", Game.Text("Second"));
		// The game-over screen shows two objects tagged Ad and disables the player's
		// CharacterController, so the player can no longer move.
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Ad").Length);
		Assert.False(Game.Player.GetComponent<CharacterController>().enabled);
		Assert.True(new[] { "Retry", "Exit", "RankingChange", "PrefsKeyDelete" }.All(n => Game.Find(n) != null));
		Assert.Null(Game.Find("PanelCountDown"));
		Assert.Equal(new Vector2(100, -40), Game.Find("TextSCORE").GetComponent<RectTransform>().anchoredPosition);
		// The stub only stores the orientation; the step that follows lets the game read it and
		// move TextSCORE from y -40 to -180.
		Screen.orientation = ScreenOrientation.Portrait;
		Host.Step();
		Assert.Equal(new Vector2(100, -180), Game.Find("TextSCORE").GetComponent<RectTransform>().anchoredPosition);
	}

	[Fact]
	public void RankingPanelEnlargesShrinksAndATapOnNothingShrinksIt()
	{
		Game.End();
		Animator canvas = Game.Find("CanvasGame").GetComponent<Animator>();
		Assert.Equal("GameOver", canvas.state);
		// A tap on empty screen before the panel has been enlarged leaves the canvas in GameOver.
		Game.Tap(790, 10);
		Game.Tap("RankingChange");
		Assert.Equal("EnLarge", canvas.state);
		Game.Tap("RankingChange");
		Assert.Equal("EnSmall", canvas.state);
		Game.Tap("RankingChange");
		// The third RankingChange tap enlarges the panel again, and a tap at an empty corner then
		// shrinks it, so the state is EnSmall.
		Game.Tap(790, 10);
		Assert.Equal("EnSmall", canvas.state);
	}

	[Fact]
	public void RetryRemovesAdsLoopsTheMusicAndFadesIntoAFreshRound()
	{
		// This round is reached through the opening so that the music playing at the end comes
		// from the real scene flow; it does not loop at game over and loops again after Retry.
		Game.Start("opening");
		Game.Tap(100, 100);
		Game.Wait(2.5f);
		ManageUITextPanel.Timer = 0.05f;
		Game.Wait(0.1f);
		Assert.False(SoundManager.Instance.GetComponent<AudioSource>().loop);
		Game.Tap("Retry");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Ad"));
		Assert.True(SoundManager.Instance.GetComponent<AudioSource>().loop);
		Game.Wait(2.5f);
		Assert.Null(Game.Find("Retry"));
		Assert.Equal("179", Game.Text("Seconds"));
	}

	[Fact]
	public void ExitAndTheBackKeyAskBeforeQuitting()
	{
		// Exit and the Escape key both open the dialog. "No" leaves QuitRequested false, and "yes"
		// sets it through the stub's Application.Quit.
		Game.End();
		Game.Tap("Exit");
		Assert.True(DialogManager.Instance.IsOpen);
		DialogManager.Instance.Answer(false);
		Assert.False(Host.QuitRequested);
		Game.Key(KeyCode.Escape);
		DialogManager.Instance.Answer(true);
		Assert.True(Host.QuitRequested);
		Assert.Equal("0", Game.Text("Score"));
	}

	[Fact]
	public void RankingResetNeedsTwoYes()
	{
		Game.End("90,80");
		// The first attempt answers yes, then no; the second answers no at once. Neither clears
		// the ranking, so its first entry stays 90. Only yes twice clears it and plays se12.
		Game.Tap("PrefsKeyDelete");
		DialogManager.Instance.Answer(true);
		DialogManager.Instance.Answer(false);
		Game.Tap("PrefsKeyDelete");
		DialogManager.Instance.Answer(false);
		Assert.Equal(90, RankingPlayerPrefs.GetRanking()[0]);
		Game.Tap("PrefsKeyDelete");
		DialogManager.Instance.Answer(true);
		DialogManager.Instance.Answer(true);
		Assert.True(Game.Played("se12"));
		Assert.Equal("", PlayerPrefs.GetString("ranking"));
	}

	[Fact]
	public void CameraSwitchesWithIconsAndBlocksFollowTheViewport()
	{
		Game.Start("game");
		Assert.Null(Game.Find("IconON"));
		// CameraChange enables the high camera, disables the main one and swaps IconOFF for
		// IconON. A second tap makes the main camera current again.
		Game.Tap("CameraChange");
		Assert.True(ManageCanvasGame.highCamera.enabled && !ManageCanvasGame.mainCamera.enabled);
		Assert.NotNull(Game.Find("IconON"));
		Assert.Null(Game.Find("IconOFF"));
		Game.Tap("CameraChange");
		Assert.Equal("Main Camera", Camera.main.name);
		Renderer far = Game.Children(Game.Find("CreateStage")).Last().renderer;
		Assert.True(far.enabled);
		// A wide pinch narrows the view, and the farthest child of CreateStage then falls outside
		// the viewport and its renderer is turned off. Blocks are rendered while the high camera
		// is active, and widening the view shows the far block again.
		Program.Run("pinch 1000");
		Assert.False(far.enabled);
		Game.Tap("CameraChange");
		Assert.True(Game.Find("Block(Clone)").renderer.enabled);
		Game.Tap("CameraChange");
		Program.Run("pinch -390");
		Assert.True(far.enabled);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesDuringTheRound()
	{
		Game.Start("game");
		Game.Tap("SoundOnOffImage");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(1, PlayerPrefs.GetInt("Mute", 0));
		Assert.Null(Game.Find("SoundON"));
		Game.Tap("SoundOnOffImage");
		Assert.Equal(1f, AudioListener.volume);
		Assert.NotNull(Game.Find("SoundON"));
	}

	[Fact]
	public void PinchZoomFollowsTheFingersWithinTenToHundred()
	{
		Game.Start("game");
		// One pinch of 100 brings the field of view to 50, to three decimal places. Two pinches of
		// -390 reach the upper limit of 100, and a pinch of 1000 reaches the lower limit of 10.
		Program.Run("pinch 100");
		Assert.Equal(50f, Camera.main.fieldOfView, 3);
		Program.Run("pinch -390");
		Program.Run("pinch -390");
		Assert.Equal(100f, Camera.main.fieldOfView);
		Program.Run("pinch 1000");
		Assert.Equal(10f, Camera.main.fieldOfView);
	}

	[Fact]
	public void ScreenshotHidesCaptureAndWritesTheScaledImage()
	{
		Game.Start("game");
		File.Delete("image.png");
		// The Click message hides Canvas/Capture and writes image.png.
		Game.Find("Canvas").SendMessage("Click");
		Assert.Null(Game.Find("Canvas/Capture"));
		byte[] png = File.ReadAllBytes("image.png");
		// The PNG has an 8-byte signature, then the IHDR length and type, so the width is at bytes
		// 16 to 19 and the height at bytes 20 to 23, both big-endian. Only the two low bytes are
		// read because both values are below 65536. 2400 by 1440 is the stub's 800 by 480 screen
		// at a scale of 3.
		Assert.Equal(2400, (png[18] << 8) | png[19]);
		Assert.Equal(1440, (png[22] << 8) | png[23]);
	}

	[Fact]
	public void WallBetweenCameraAndPlayerFadesThenClears()
	{
		Game.Start("game");
		Material wall = Game.Find("Wall").renderer.material;
		// The wall starts half transparent, then after the player has walked away for two seconds
		// it is fully opaque and white.
		Assert.Equal(0.5f, wall.color.a);
		Game.Tap(190, 150);
		Game.Wait(2f);
		Assert.Equal(1f, wall.color.a);
		Assert.Equal(Color.white, new Color(wall.color.r, wall.color.g, wall.color.b));
	}

	[Fact]
	public void PoolShardsFlyUpAndGoWhenSeenFarOrBeyondTenOrAfterFourSeconds()
	{
		Game.Start("game");
		GameObject[] pool = Game.Children(Game.Find("ShardPool(Clone)"));
		Assert.Equal(6, pool.Length);
		Host.Step();
		// One step after the scene starts, the pool's shards are moving upwards.
		Assert.True(pool[0].GetComponent<Rigidbody>().velocity.y > 0);
		// A second copy of the shard pool loses all its shards within one step while the first
		// pool keeps its own. The first pool's shards are gone after four more seconds.
		var again = (GameObject)Object.Instantiate(Game.Find("GameManager").GetComponent<GameManager>().shardPool);
		GameObject[] more = Game.Children(again);
		Host.Step();
		Assert.DoesNotContain(more, s => s);
		Assert.All(pool, s => Assert.True(s));
		Game.Wait(4f);
		Assert.DoesNotContain(pool, s => s);
	}

	[Fact]
	public void BrokenBuildingRecoloursBombsShattersPushesShardsAndGoesWhenFar()
	{
		Game.Start("game");
		GameObject building = Game.Find("Building");
		// SetIsBreak is sent directly to break the building. This turns it green, plays "bomb",
		// leaves at least one shard faster than 5 and keeps a single Trigger component.
		building.SendMessage("SetIsBreak", true);
		Game.Wait(0.2f);
		Assert.Equal(Color.green, building.renderer.material.color);
		Assert.True(Game.Played("bomb"));
		Assert.Contains(GameObject.FindGameObjectsWithTag("Shard"), s => s.GetComponent<Rigidbody>().velocity.magnitude > 5);
		Assert.Single(building.GetComponents<Destruction.Standard.Trigger>());
		// Moving the player far away lets the broken building be destroyed within a tenth of a
		// second.
		Game.Player.transform.position = new Vector3(-40, 1, -40);
		Game.Wait(0.1f);
		Assert.False(building);
	}

	[Fact]
	public void AudioPoolRetiresTheOldestWhenEverySourceIsBusy()
	{
		Game.Start("game");
		GameObject first = Host.SceneObjects.First(g => g.name == "BombAudio(Clone)");
		// Four breaks within four steps keep every bomb source busy. The oldest one is muted, more
		// than three exist, and the oldest is destroyed a second later.
		for (int i = 0; i < 4; i++)
		{
			Game.Find("Building").SendMessage("SetIsBreak", true);
			Host.Step();
		}
		Game.Wait(0.1f);
		Assert.True(first.GetComponent<AudioSource>().mute);
		Assert.True(Host.SceneObjects.Count(g => g.name == "BombAudio(Clone)") > 3);
		Game.Wait(1f);
		Assert.False(first);
	}

	[Fact]
	public void PropsReactToThePlayerInputAndLanding()
	{
		Game.Start("game");
		GameObject ball = Game.Find("Ball");
		Rigidbody body = ball.GetComponent<Rigidbody>();
		// The Horizontal axis pushes the ball to above 9 along x within a second. Sent Move and
		// IsJump messages add z and upward velocity.
		Host.SetAxis("Horizontal", 1);
		Game.Wait(1f);
		Assert.True(body.velocity.x > 9f);
		ball.SendMessage("Move", new Vector2(0, 1));
		Assert.True(body.velocity.z > 0);
		ball.SendMessage("IsJump");
		Game.Wait(0.05f);
		Assert.True(body.velocity.y > 7f);
		// A speed of 300 comes back as 250 after one step, to one decimal place, so the ball's
		// speed is capped.
		body.velocity = new Vector3(300, 0, 0);
		Host.Step();
		Assert.Equal(250f, body.velocity.magnitude, 1);

		// This tap sends the box flying at a speed of 10 and plays se6.
		Game.Tap(150, 190);
		Game.Wait(1f);
		Assert.True(Game.Played("se6"));
		Assert.Equal(10f, Game.Find("Box").GetComponent<Rigidbody>().velocity.magnitude, 1);
	}

	[Fact]
	public void KeyboardModelWalksTurnsWinsAndSpeaks()
	{
		Game.Start("opening");
		GameObject model = Game.Find("Model");
		Host.SetAxis("Vertical", 1);
		// With both axes at 1 the model walks forward and turns past 40 degrees. Setting Vertical
		// back to 0 stops it and sets Speed to 0 even though Horizontal is still 1.
		Host.SetAxis("Horizontal", 1);
		Game.Wait(0.5f);
		Assert.True(model.transform.position.z > 1f);
		Assert.True(model.transform.eulerAngles.y > 40f);
		Assert.Equal(1f, model.GetComponent<Animator>().GetFloat("Speed"));
		Host.SetAxis("Vertical", 0);
		Vector3 at = model.transform.position;
		Game.Wait(0.2f);
		Assert.Equal(at, model.transform.position);
		Assert.Equal(0f, model.GetComponent<Animator>().GetFloat("Speed"));
		model.SendMessage("OnGoal");
		Assert.True(model.GetComponent<Animator>().GetBool("Win"));
		Game.Find("Model2").SendMessage("OnPlaySound_01", Resources.Load<AudioClip>("voice6"));
		Assert.True(Game.Played("voice6"));
	}

	[Fact]
	public void CamerasFollowThePlayer()
	{
		Game.Start("game");
		Game.Tap(190, 150);
		Game.Wait(1f);
		Vector3 player = Game.Player.transform.position, main = ManageCanvasGame.mainCamera.transform.position;
		// The main camera stays 10 units from the player on the ground plane, while the high
		// camera stays above the origin, lower than 20.
		Assert.Equal(10f, Vector3.Distance(new Vector3(player.x, 0, player.z), new Vector3(main.x, 0, main.z)), 1);
		Vector3 high = ManageCanvasGame.highCamera.transform.position;
		Assert.True(high.x == 0 && high.z == 0 && high.y < 20f);
	}

	[Fact]
	public void BulletLaunchesAlongItsForward()
	{
		Game.Start("game");
		// The bullet starts with velocity (0, 0, 5), so half a second moves it 2.5 along z. The
		// stub's Step adds velocity times dt to the position.
		Assert.Equal(new Vector3(0, 0, 5), Game.Find("Bullet").GetComponent<Rigidbody>().velocity);
		float z = Game.Find("Bullet").transform.position.z;
		Game.Wait(0.5f);
		Assert.Equal(z + 2.5f, Game.Find("Bullet").transform.position.z, 1);
	}

	[Fact]
	public void ResourcesCommonLoadsWhatResourcesHolds()
	{
		Game.Start("opening");
		Assert.Equal("Blank", ResourcesCommon.LoadTexture("Textures/Blank").name);
		Assert.Equal("Blank", ResourcesCommon.LoadMaterial("Materials/Blank").name);
		Assert.Equal("Credits", ResourcesCommon.LoadTextAsset("Texts/Credits").name);
		Assert.Equal("Block", ResourcesCommon.LoadPrefab("Prefabs/Block").name);
		// A path that was never registered gives null, because the stub's Resources.Load returns
		// null for a path it doesn't hold.
		Assert.Null(ResourcesCommon.LoadPrefab("Prefabs/Missing"));
	}
}
