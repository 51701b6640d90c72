/*
 * Tests small UI scripts (the splash sequence and scene load, text localization on enable, the
 * option button and a sprite alpha fade), each driven by engine frames or a sent message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UiTests : SceneTest
{
	[Fact]
	public void Splash_ShowsTheGoogleLogoThenTheCompanyLogoThenLoadsThreematch()
	{
		Splash splash = Add<Splash>("Splash");
		splash.googlelogo = new GameObject("googlelogo");
		splash.companylogo = new GameObject("companylogo");
		// After one frame the first logo shows and the screen is set to portrait 9:16, not full
		// screen.
		EngineLoop.Step(0.05f);

		Assert.True(splash.googlelogo.activeSelf);
		Assert.False(splash.companylogo.activeSelf);
		Assert.Equal(Screen.width * 16 / 9, Screen.height);
		Assert.False(Screen.fullScreen);
		// At 0.9 s the first logo is still up; at 0.95 s the logos swap; by 1.05 s the next scene
		// is active.
		Run(0.85f);
		Assert.True(splash.googlelogo.activeSelf);
		Run(0.05f);
		Assert.True(splash.companylogo.activeSelf);
		Assert.False(splash.googlelogo.activeSelf);
		Assert.NotEqual("Threematch", SceneManager.GetActiveScene().name);
		Run(0.1f);
		Assert.Equal("Threematch", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TextLocalization_ShowsItsTextWhenEnabled()
	{
		GameObject obj = new GameObject("title");
		obj.SetActive(false);
		UILabel label = obj.AddComponent<UILabel>();
		// TextIndex is set while inactive so the text fills on enable; index 128 gives the album
		// title seen in the popup tests.
		obj.AddComponent<TextLocalization>().TextIndex = 128;
		obj.SetActive(true);

		Assert.Equal("Truck Album", label.text);
	}

	[Fact]
	public void Optionpopup_ClickShowsTheOptionPanel()
	{
		optionpopup button = Add<optionpopup>("option button");
		button.option = new GameObject("option");
		button.option.SetActive(false);
		// SendMessage calls OnClick by name, as a UI click would.
		button.gameObject.SendMessage("OnClick");

		Assert.True(button.option.activeSelf);
	}

	[Fact]
	public void SpriteAlpha_FadesTheSpriteFromMinusOneToOneInAFifthOfASecond()
	{
		UISprite sprite = Add<UISprite>("sprite");
		TweenAlpha tween = sprite.gameObject.AddComponent<TweenAlpha>();
		sprite.gameObject.AddComponent<spriteAlpha>();
		// Alpha runs from -1 to 1 over 0.2 s: at 0.1 s it is halfway at 0, at 0.2 s it is 1 and
		// the tween has disabled itself.
		Run(0.1f);
		Assert.Equal(0f, sprite.color.a, 3);
		Run(0.1f);
		Assert.Equal(1f, sprite.color.a, 3);
		Assert.False(tween.enabled);
	}
}
