// The rules the jobs rest on: the ranking, the sound manager, the jump flag, the alpha, the score, the
// popups, and the engine behaviour the game's scripts depend on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
	[Fact]
	public void RankingCarriesANewScoreDownTheList()
	{
		Game.Start("opening");
		// Seeds four stored scores, so the list the ranking code returns starts short of ten.
		PlayerPrefs.SetString("ranking", "9,5,5,2");
		RankingPlayerPrefs.GetRanking();
		RankingPlayerPrefs.SaveRanking(6);
		// 6 is placed after 9 and before the first 5, and the list is padded with zeros to ten
		// entries.
		Assert.Equal("9,6,5,5,2,0,0,0,0,0", PlayerPrefs.GetString("ranking"));
		RankingPlayerPrefs.GetRanking();
		RankingPlayerPrefs.SaveRanking(1);
		RankingPlayerPrefs.GetRanking();
		RankingPlayerPrefs.SaveRanking(1);
		// Each 1 lands after the 2, and equal scores sit side by side, so the two saves end up as
		// 1,1 ahead of the zeros.
		Assert.Equal("9,6,5,5,2,1,1,0,0,0", PlayerPrefs.GetString("ranking"));
	}

	[Fact]
	public void RankingReadsTenEntriesAtMostAndZeroFillsTheRest()
	{
		Game.Start("opening");
		PlayerPrefs.SetString("ranking", "12,11,10,9,8,7,6,5,4,3,2,1");
		// Of twelve stored entries, only the first ten come back.
		Assert.Equal(new[] { 12, 11, 10, 9, 8, 7, 6, 5, 4, 3 }, RankingPlayerPrefs.GetRanking());
		PlayerPrefs.SetString("ranking", "7");
		// A single stored entry is followed by nine zeros.
		Assert.Equal(new[] { 7, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, RankingPlayerPrefs.GetRanking());
		RankingPlayerPrefs.DeleteRanking();
		Assert.All(RankingPlayerPrefs.GetRanking(), score => Assert.Equal(0, score));
	}

	[Fact]
	public void SoundManagerLoopsBgmOnItsFirstSourceMutesByVolumeAndSkipsUnknownClips()
	{
		Game.Start("game");
		SoundManager sound = SoundManager.Instance;
		// Clearing loop first lets the check below show that PlayBGM sets it again.
		sound.GetComponent<AudioSource>().loop = false;
		sound.PlayBGM(1);
		AudioSource bgm = sound.GetComponent<AudioSource>();
		Assert.Equal("bgm1", bgm.clip.name);
		Assert.True(bgm.loop && bgm.isPlaying);
		// Counts sounds played so far, so the next three calls with indexes that have no clip can
		// be shown to play nothing.
		int played = Host.Played.Count;
		sound.PlaySE(99);
		sound.PlayVoice(-1);
		sound.PlaySEOneShot(14);
		Assert.Equal(played, Host.Played.Count);
		// Muting goes through the volume settings, and the voice is still reported, only marked as
		// muted.
		sound.volume.Mute = true;
		sound.PlayVoice(2);
		Assert.Contains("voice2 (muted)", Program.Show());
	}

	[Fact]
	public void JumpFlagIsConsumedOnceThenTheSpaceKeyCounts()
	{
		Game.Start("game");
		ButtonJumpInput.IsJump = true;
		Assert.True(ButtonJumpInput.GetInput("Jump"));
		// A set flag is read as true once, and then it reads false.
		Assert.False(ButtonJumpInput.GetInput("Jump"));
		Game.Key(KeyCode.Space);
		Game.Wait(0.2f);
		// With the flag used up, Space alone must lift the player above y 2 within 0.2 seconds.
		Assert.True(Game.Player.transform.position.y > 2f);
	}

	[Fact]
	public void SetAlphaKeepsTheColour()
	{
		var material = new Material((Shader)null) { color = new Color(0.2f, 0.4f, 0.6f, 1f) };
		material.SetAlpha(0.5f);
		// Only alpha changes, and 0.2, 0.4 and 0.6 stay as they were.
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.5f), material.color);
	}

	[Fact]
	public void TyingTheBestScoreLeavesItAlone()
	{
		Game.Start("game", "10");
		NaturalScore.Score = 10;
		// A score equal to the best one keeps the text white and plays no se11.
		Assert.Equal(Color.white, Game.Find("BestScore").GetComponent<Text>().color);
		Assert.False(Game.Played("se11"));
		NaturalScore.Score = 11;
		Assert.Equal("11", Game.Text("BestScore"));
	}

	[Fact]
	public void PopupsAreCountedOneAtATimeAfterTheirSecond()
	{
		Game.Start("game");
		Game.Tap(190, 150);
		Game.Wait(0.6f);
		Game.Tap(400, 300);
		GameObject[] popups = GameObject.FindGameObjectsWithTag("PointsShard");
		Assert.True(popups.Length >= 2);
		Game.Wait(1.5f);
		// After 1.5 more seconds the score reads 10, the first popup is gone and the second is
		// still active, so they are counted in turn.
		Assert.Equal("10", Game.Text("Score"));
		Assert.False(popups[0].activeSelf);
		Assert.True(popups[1].activeSelf);
	}

	[Fact]
	public void SingletonsAndBaseClassStartSurviveASceneLoad()
	{
		Game.Start("game");
		SoundManager first = SoundManager.Instance;
		Host.LoadScene("game");
		Host.Step();
		// Unity's bool check on a destroyed object is false, so the old instance must be gone
		// after the reload.
		Assert.False(first);
		Assert.True(SoundManager.Instance);
		Assert.Same(GameObject.FindGameObjectWithTag("Player"), ManageCanvasGame.player);
		Assert.False(ManageCanvasGame.highCamera.enabled);
		Assert.True(ManageUITextPanel.Timer > 179f);
	}

	[Fact]
	public void ContactsReportLandingOnceAndBlocksIgnoreAllButPlayerAndShots()
	{
		Game.Start("game");
		PlayerButtonJump ball = Game.Find("Ball").GetComponent<PlayerButtonJump>();
		Game.Wait(1f);
		Assert.True(ball.isLanding);
		ball.isLanding = false;
		Game.Wait(0.5f);
		// After being cleared, the landing flag stays false while the ball keeps resting.
		Assert.False(ball.isLanding);
		GameObject block = Host.SceneObjects.First(g => g.name == "Block(Clone)");
		ball.transform.position = block.transform.position;
		Game.Wait(0.1f);
		// The block must survive contact with the ball.
		Assert.True(block);
		Assert.True(Game.Player.GetComponent<PlayerControl>().IsGrounded());
	}

	[Fact]
	public void AButtonCountsOnlyPointsInsideIt()
	{
		Game.Start("game");
		Game.Tap(720 + 31, 80);
		Assert.True(Game.Find("Jump").GetComponent<BoxCollider2D>().enabled);
		Game.Tap(720 + 29, 80);
		// A tap 31 pixels right of 720 leaves the collider enabled, and one at 29 pixels leaves it
		// disabled.
		Assert.False(Game.Find("Jump").GetComponent<BoxCollider2D>().enabled);
	}
}
