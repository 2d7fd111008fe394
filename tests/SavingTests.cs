/*
 * Checks what carries over between runs: first-play and paid starting coins, a full save on quit
 * restored by Game.Restart, coin refill for time away, reading a save back under the Thai culture,
 * and a one-time conversion of the old PlayerPrefs.txt key=value format. Tests that edit a save
 * write into Game.SavePath after Game.Start, because Start empties the folder, and then call
 * Restart, which keeps it.
 */
using System;
using System.Globalization;
using System.IO;
using JsonFx.Json;
using UnityEngine;
using Xunit;

public class SavingTests {

	[Fact]
	public void FirstPlayStartsAtLevelOneWith42Coins(){
		Game.Start();

		Assert.Equal("1", Game.Score.Level.text);
		Assert.Equal("42", Game.Score.CoinsCount.text);
		Assert.Equal("0/100", Game.Score.Score.text);
		Assert.Equal(0f, Game.Score.LevelSlider.value);
	}

	[Fact]
	public void PaidPlayerStartsWith100Coins(){
		// AdManager.instance is static and outlives the test, so the finally puts isPaid back to
		// No for the tests that follow.
		AdManager.instance.isPaid = AdManager.IsPaid.Yes;
		try {
			Game.Start();
			Assert.Equal("100", Game.Score.CoinsCount.text);
		}
		finally {
			AdManager.instance.isPaid = AdManager.IsPaid.No;
		}
	}

	[Fact]
	public void QuitSavesAndNextStartRestores(){
		Game.Start();
		// Two taps cost two of the 42 coins, so 40 are restored, and the tap at x 700 puts the
		// second coin at (188, 150, 45).
		Scene.Command("tap 300 300");
		Scene.Command("tap 700 300");
		GameManager.instance.CoinsList[1].transform.Rotate(0, 0, 90);
		Quaternion turned = GameManager.instance.CoinsList[1].transform.rotation;
		Game.Prizes.GetPrizeCollection().SubTypeList[2].SubType3List = 4;
		GameManager.instance.Mute = false;
		GameManager.instance.SetPauseTime(7.5f);
		Scene.Command("quit");

		Game.Restart();

		Assert.Equal("40", Game.Score.CoinsCount.text);
		Assert.Equal("0/100", Game.Score.Score.text);
		Assert.Equal(2, GameManager.instance.CoinsList.Count);
		CoinBase coin = GameManager.instance.CoinsList[1];
		Assert.Equal(CoinBase.CoinType.BasicCoin, coin.coinType);
		// Position is compared as formatted text, and rotation only by its z and w parts.
		Assert.Equal(new Vector3(188, 150, 45).ToString(), coin.transform.position.ToString());
		Assert.Equal(turned.z, coin.transform.rotation.z);
		Assert.Equal(turned.w, coin.transform.rotation.w);
		Assert.True(coin.soundIsPlay);
		Assert.False(coin.particleEnabled);
		Assert.True(coin.giantProcessed);
		Assert.Equal(4, Game.Prizes.GetPrizeCollection().SubTypeList[2].SubType3List);
		Assert.False(GameManager.instance.Mute);
		Assert.Equal(7.5f, GameManager.instance.GetPauseTime());
	}

	[Theory]
	[InlineData("25", 1000, "28")]
	[InlineData("38", 900, "40")]
	[InlineData("45", 1000, "45")]
	public void AwayTimeRefillsCoinsUpTo40(string saved, int secondsAway, string restored){
		Game.Start();
		Scene.Command("quit");
		UserData data = JsonReader.Deserialize<UserData>(File.ReadAllText(Game.SavePath("PlayerData.txt")));
		data.CoinsCount = saved;
		// The exit time is written with the invariant culture, and the rewritten file replaces the
		// one quit just saved.
		data.LastExitTime = DateTime.Now.AddSeconds(-secondsAway).ToString(CultureInfo.InvariantCulture);
		using(StreamWriter writer = File.CreateText(Game.SavePath("PlayerData.txt")))
			new JsonDataWriter(new JsonWriterSettings()).Serialize(writer, data);

		Game.Restart();

		Assert.Equal(restored, Game.Score.CoinsCount.text);
	}

	[Fact]
	public void SaveIsReadBackUnderAnotherCulture(){
		Game.Start();
		Game.Score.CoinsCount.text = "20";
		Scene.Command("tap 300 300");
		// The Thai calendar writes the year 543 ahead, and Thai comparison skips "/".
		UnderThai(() => Scene.Command("quit"));

		Game.Restart();
		Assert.Equal("19", Game.Score.CoinsCount.text);

		// The save is read back twice, once under the test's own culture and once under Thai, and
		// both must give 19 coins and one coin on the table.
		UnderThai(Game.Restart);
		Assert.Equal("19", Game.Score.CoinsCount.text);
		Assert.Single(GameManager.instance.CoinsList);
	}

	/// <summary>
	/// Restores the previous culture in finally so a failing action cannot leave Thai set for the
	/// rest of the test.
	/// </summary>
	static void UnderThai(Action action){
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("th-TH");
		try { action(); }
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void OldFormatIsConvertedOnceAndThenDeleted(){
		Game.Start();
		// Written after Start has emptied the folder, so Restart finds this file and converts it.
		File.WriteAllLines(Game.SavePath("PlayerPrefs.txt"), new[] {
			"mute=0", "level=1", "available_coins=30", "score=40", "coin_count=2",
			"coin0_cointype=0", "coin0_posx=12.5", "coin0_posy=150", "coin0_posz=45", "coin0_rotw=1",
			"coin1_cointype=1", "coin1_prizetype=2", "coin1_prizesubtype=3", "coin1_posx=-40", "coin1_posz=60", "coin1_rotw=1",
			"prize9_3=5" });

		Game.Restart();

		Assert.Equal("30", Game.Score.CoinsCount.text);
		Assert.Equal("40/100", Game.Score.Score.text);
		Assert.False(GameManager.instance.Mute);
		Assert.Equal(2, GameManager.instance.CoinsList.Count);
		// prize9_3 is expected in SubTypeList[9].SubType4List, and mute=0 leaves Mute false.
		Assert.Equal(12.5f, GameManager.instance.CoinsList[0].transform.position.x);
		Assert.Equal(CoinBase.CoinType.CoinPrize, GameManager.instance.CoinsList[1].coinType);
		Assert.Equal(3, GameManager.instance.CoinsList[1].prizeSubType);
		Assert.Equal(5, Game.Prizes.GetPrizeCollection().SubTypeList[9].SubType4List);
		// The old file is gone after conversion, and a further quit and restart must keep the
		// converted coins.
		Assert.False(File.Exists(Game.SavePath("PlayerPrefs.txt")));

		Scene.Command("quit");
		Game.Restart();

		Assert.Equal("30", Game.Score.CoinsCount.text);
		Assert.Equal(2, GameManager.instance.CoinsList.Count);
	}

	[Fact]
	public void OldFormatWithNoCoinsOnTheTableAtLevel3IsConverted(){
		Game.Start();
		File.WriteAllLines(Game.SavePath("PlayerPrefs.txt"), new[] { "level=3", "available_coins=30", "score=250", "coin_count=0" });

		Game.Restart();

		// With no coins on the table at level 3, the old score 250 is shown against a max of 309.
		Assert.Equal("30", Game.Score.CoinsCount.text);
		Assert.Equal("250/309", Game.Score.Score.text);
		Assert.False(File.Exists(Game.SavePath("PlayerPrefs.txt")));
	}
}
