/*
 * Starts a fresh game with Game.Start and checks play rules on the live scene objects: the moving
 * plate, levelling up from the score, texture swaps every tenth level, the giant-chance check, and
 * how sounds follow Mute and coin type. Time passes only through Scene.Command("wait ..."), and
 * played sounds are read as printed lines captured by Game.Output.
 */
using UnityEngine;
using Xunit;

public class PlayTests {

	[Fact]
	public void PlateMovesAndStandsWhileTheWheelIsOpen(){
		Game.Start();
		Transform plate = GameManager.instance.Plate;
		float start = plate.position.z;

		// Half a second of play must move the plate off its starting z, and once the wheel opens a
		// further second must leave z unchanged.
		Scene.Command("wait 0.5");
		Assert.NotEqual(start, plate.position.z);
		Scene.Command("wheel");
		float paused = plate.position.z;
		Scene.Command("wait 1");

		Assert.Equal(paused, plate.position.z);
	}

	[Fact]
	public void ReachingTheMaxLevelsUp(){
		Game.Start();

		// 100 points fill level 1's max of 100, so the level turns to 2, the points carry over as
		// 100/203, and the level-up sound and score report are printed.
		string output = Game.Output(() => Game.Score.SetScoreCoinsUp(100));

		Assert.Equal("2", Game.Score.Level.text);
		Assert.Equal("100/203", Game.Score.Score.text);
		Assert.Contains("Sound: LevelUp", output);
		Assert.Contains("Score reported: 100", output);
		InfoViewManager info = Object.FindObjectOfType(typeof(InfoViewManager)) as InfoViewManager;
		Assert.True(info.LevelUpView.activeSelf);
		Scene.Command("wait 2.1");
		Assert.False(info.LevelUpView.activeSelf);

		Game.Score.SetScoreCoinsUp(50);
		// The expected slider value is the 50 points past 100, over the 103 points between 100 and
		// 203, scaled by 0.9.
		Assert.Equal(0.9f * 50 / 103, Game.Score.LevelSlider.value, 3);
	}

	[Fact]
	public void EveryTenthLevelChangesTheTableTextures(){
		Game.Start();
		Game.Score.SetScoreLoadData(new ScoreData { Level = "9", CoinsCount = "42", Score = "400/500" });

		Game.Score.SetScoreCoinsUp(100);

		Assert.Equal("10", Game.Score.Level.text);
		// Game.Start set CurrentLevel to 0, and reaching level 10 moves it to 1, so index 1 of
		// both texture arrays must be on the background and the first plate.
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Same(Game.Score.BackgroundTextures[1], Game.Score.BackGraoundPlaneMesh.material.mainTexture);
		Assert.Same(Game.Score.MovingPlatesTextures[1], Game.Score.MovingPlatemesh[0].material.mainTexture);
	}

	[Fact]
	public void NoGiantChanceOnceTheMaxIs310(){
		Game.Start();
		Game.Score.SetScoreLoadData(new ScoreData { Level = "3", CoinsCount = "42", Score = "0/310" });

		// Checked 50 times so that a result that changes between calls would still be caught.
		for(int i = 0; i < 50; i++)
			Assert.False(Game.Score.isBasicLevel());
	}

	[Fact]
	public void SoundsPlayOnlyWhileMuteIsTrue(){
		Game.Start();
		SoundManager sound = SoundManager.instance;

		Assert.Contains("Sound: CoinCollected", Game.Output(() => sound.AudioPlay(SoundManager.SoundType.Sound_CoinCollected)));
		GameManager.instance.Mute = false;
		Assert.Equal("", Game.Output(() => {
			sound.AudioPlay(SoundManager.SoundType.Sound_CoinCollected);
			sound.PlayPointSound(SoundManager.SoundType.Sound_Levelup, Vector3.back);
		}));
	}

	[Fact]
	public void CoinTypesMapToTheirSounds(){
		Game.Start();
		CoinBase coin = Object.FindObjectOfType(typeof(CoinManager)) is CoinManager coins ? coins.CreateCoin(2, 0, 0, Vector3.back, Quaternion.identity) : null;

		// A freshly created coin maps to Sound_None, which prints nothing, while type XP15 maps to
		// the bonus XP sound.
		Assert.Equal(SoundManager.SoundType.Sound_None, SoundManager.instance.GetSoundTypeOfCoin(coin));
		Assert.Equal("", Game.Output(() => SoundManager.instance.AudioPlay(SoundManager.SoundType.Sound_None)));
		coin.coinType = CoinBase.CoinType.XP15;
		Assert.Equal(SoundManager.SoundType.Sound_BonusXPCollected, SoundManager.instance.GetSoundTypeOfCoin(coin));
		Assert.Equal(2f, SoundManager.instance.GetLevelUpSoundLenght());
	}
}
