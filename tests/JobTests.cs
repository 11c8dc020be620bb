// One short test a job of the design (DESIGN §7), through the example's scenes.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
	[Fact]
	public void OpeningTogglesSoundThenATapElsewhereFadesIntoTheGame()
	{
		Game.Start("opening");
		Game.Tap("SoundOnOffImage");
		Assert.Equal(1, PlayerPrefs.GetInt("Mute", 0));
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Game.Find("SoundOFF").activeSelf);
		Game.Tap(100, 100);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Ad"));
		Assert.Equal("opening", Host.Scene);
		Game.Wait(2.5f);
		Assert.Equal("game", Host.Scene);
	}
}
