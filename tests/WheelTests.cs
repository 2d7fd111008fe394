/*
 * Plays one wheel round by stopping play, opening and spinning the wheel, stopping it and waiting
 * for it to settle, then checks the won coins were added and announced and that play resumes.
 */
using System;
using Xunit;

public class WheelTests {

	[Fact]
	public void WheelRoundAddsTheCoinsUnderThePinAndCloses(){
		Game.Start();
		SpinWeelManager wheel = SpinWeelManager.instance;

		Scene.Command("stop");
		Scene.Command("wheel");
		Assert.Equal(GameManager.GameMode.ViewMenu, GameManager.instance.gameMode);
		Assert.False(wheel.ClosePanel[0].activeSelf);
		Scene.Command("wait 1");
		Scene.Command("start");
		// One frame into the spin it has barely turned.
		Assert.True(Math.Abs(wheel.texture_wheel.rotation.z) < 0.01f);
		Scene.Command("wait 3");
		Scene.Command("stop");
		Scene.Command("wait 12");

		// Coins won are those above the 42 a first play starts with, and must be one of the
		// wheel's coinsCount values.
		int won = Convert.ToInt32(Game.Score.CoinsCount.text) - 42;
		Assert.Contains(won, wheel.coinsCount);
		Assert.Equal("You just won " + won + " coins!", wheel.ViewerText.text);
		Assert.False(wheel.SpeenWeel.activeSelf);
		Assert.True(wheel.ClosePanel[0].activeSelf);
		Assert.Equal(GameManager.GameMode.Playing, GameManager.instance.gameMode);
	}
}
