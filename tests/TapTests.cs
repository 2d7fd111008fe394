/*
 * Checks coin drops from taps: a tap inside the touch box spends a coin and places one, a tap
 * outside does nothing, the bar of tap slots caps taps and refills over time, and with no coins
 * the shop alert opens. Time passes through Scene.Command("wait ...").
 */
using UnityEngine;
using Xunit;

public class TapTests {

	[Fact]
	public void TapInsideTheTouchBoxDropsACoin(){
		Game.Start();

		Scene.Command("tap 600 300");

		Assert.Equal("41", Game.Score.CoinsCount.text);
		CoinBase coin = Assert.Single(GameManager.instance.CoinsList);
		Assert.Equal(88f, coin.transform.position.x);
		Assert.Equal(150f, coin.transform.position.y);
		Assert.Equal(1, Game.Tap.TapCount);
		Assert.Equal("bar_off", Game.Tap.TapCoinsBar[0].spriteName);
		Assert.False(GameManager.instance.TapZone.GetComponent<MeshRenderer>().enabled);

		// A tap at 20,20 lies outside the box, so coins and the coin list stay the same.
		Scene.Command("tap 20 20");

		Assert.Equal("41", Game.Score.CoinsCount.text);
		Assert.Single(GameManager.instance.CoinsList);
	}

	[Fact]
	public void UsedUpBarBlocksATap(){
		Game.Start();
		for(int i = 0; i < 10; i++)
			Scene.Command("tap 512 300");

		// Ten taps use up the bar, so the eleventh drops nothing and 42 - 10 = 32 coins remain.
		Scene.Command("tap 512 300");

		Assert.Equal("32", Game.Score.CoinsCount.text);
		Assert.Equal(10, GameManager.instance.CoinsList.Count);
	}

	[Fact]
	public void BarRefillsAndHintReturnsAfterTheWait(){
		Game.Start();
		for(int i = 0; i < 3; i++)
			Scene.Command("tap 512 300");

		// Three taps stay counted through 1.9 seconds, drop to 1 by 2.1 and to 0 by 3.1, when
		// every slot reads bar_on again and the hint shows.
		Scene.Command("wait 1.9");
		Assert.Equal(3, Game.Tap.TapCount);
		Scene.Command("wait 0.2");
		Assert.Equal(1, Game.Tap.TapCount);
		Scene.Command("wait 1");

		Assert.Equal(0, Game.Tap.TapCount);
		Assert.All(Game.Tap.TapCoinsBar, sprite => Assert.Equal("bar_on", sprite.spriteName));
		Assert.True(GameManager.instance.TapZone.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void TapWithNoCoinsShowsTheShopAlert(){
		Game.Start();
		Game.Score.CoinsCount.text = "0";

		Scene.Command("tap 512 300");

		Assert.True(GameManager.instance.ShopAlert.activeSelf);
		Assert.Equal("0", Game.Score.CoinsCount.text);
		Assert.Empty(GameManager.instance.CoinsList);
	}

	[Fact]
	public void HintBlinksOnceASecond(){
		Game.Start();
		MeshRenderer hint = GameManager.instance.TapZone.GetComponent<MeshRenderer>();

		Scene.Command("wait 1");
		Assert.False(hint.enabled);
		Scene.Command("wait 1");
		Assert.True(hint.enabled);
	}
}
