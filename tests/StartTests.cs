/*
 * Checks what a fresh scene sets up at start: the score singleton, the screen ratio, the starting
 * coins and game mode, and how TransformFormat and the GUI camera follow the screen size given to
 * Game.Start.
 */
using UnityEngine;
using Xunit;

public class StartTests {

	[Fact]
	public void LoadingTheSceneWakesEveryScriptAndWaitsForTaps(){
		Game.Start();

		Assert.NotNull(ScoreManager.instance);
		Assert.Equal("4:3", TransformFormat.ScreenResolution);
		Assert.Equal("42", Game.Score.CoinsCount.text);
		Assert.Equal(GameManager.GameMode.Playing, GameManager.instance.gameMode);
	}

	[Theory]
	[InlineData(1024, 768)]
	[InlineData(768, 1024)]
	public void FourByThreeScreensRefitThePrizePanelAndHelpWindow(int width, int height){
		// Landscape 1024x768 and portrait 768x1024 must both get the same refit.
		Game.Start(width, height);
		TransformFormat format = Object.FindObjectOfType(typeof(TransformFormat)) as TransformFormat;

		Assert.Equal(754.7f, format.PrizePanel.rect.width);
		Assert.Equal(2.169264f, format.PrizeHelpWindow.localScale.y);
	}

	[Fact]
	public void OtherScreensKeepTheSceneLayout(){
		Game.Start(1920, 1080);
		TransformFormat format = Object.FindObjectOfType(typeof(TransformFormat)) as TransformFormat;

		Assert.Equal("16:9", TransformFormat.ScreenResolution);
		// At 16:9 the panel width and window scale stay at 0 and 1.
		Assert.Equal(0f, format.PrizePanel.rect.width);
		Assert.Equal(1f, format.PrizeHelpWindow.localScale.y);
	}

	[Fact]
	public void GuiCameraRendersIntoAScreenSizedTexture(){
		Game.Start(1920, 1080);
		guiCam gui = Object.FindObjectOfType(typeof(guiCam)) as guiCam;

		Assert.Equal(1920, gui.guiCamera.targetTexture.width);
		Assert.Equal(1080, gui.guiCamera.targetTexture.height);
	}
}
