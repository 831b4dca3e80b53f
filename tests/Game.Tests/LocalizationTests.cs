using System.Linq;
using UnityEngine;
using Velnelix.ServerAccess;
using Xunit;

/// <summary>The languages: the screen's texts and images in the current language, and the change of language.</summary>
public class LocalizationTests : GameTest
{
	[Fact]
	public void ChangingTheLanguageTellsTheServerRelabelsTheScreenAndAfterOkRestartsAtTheDownloadCheck()
	{
		StoreLogin("token-1");
		Server.Answer("member/update_language", "{\"error\":0,\"data\":{}}");
		UILabel label = Make("Label").AddComponent<UILabel>();
		label.gameObject.AddComponent<UILocalize>().key = "common_retry";
		GameObject settings = Make("Settings");
		settings.AddComponent<LocalizationMessageHandler>().apiLang = Make("APILanguage", settings).AddComponent<APILanguage>();
		Host.Frame();
		Assert.Equal("Retry", label.text);

		MessageManager.Send("GameSettings.SetLanguage", "Japanese");
		RunUntil(() => Object.FindObjectOfType<MessageBox.MessageBoxView>() != null, "the box of the new language");
		Assert.Equal("ja_JP", Server.Requests.Single().Form["language"]);
		Assert.Equal("再試行", label.text);
		MessageBox.MessageBoxView box = Object.FindObjectOfType<MessageBox.MessageBoxView>();
		Assert.Equal("言語の変更", box.labelTitle.text);

		Tap(box.confirmButton.gameObject);
		RunUntil(() => Host.LevelsLoaded.Contains("sc_check_download"), "the download check loads");
		Assert.Equal("Japanese", PlayerPrefs.GetString("Language"));
	}

	[Fact]
	public void SpritesAndTexturesTakeTheImageOfTheStoredLanguage()
	{
		PlayerPrefs.SetString("Language", "Japanese");
		Texture2D logo = new Texture2D(2, 2);
		Host.AddResource("Textures/logo_ja_JP", logo);
		LocalizeNGUISprite sprite = Make("Start Button").AddComponent<LocalizeNGUISprite>();
		sprite.textureName = "btn_start";
		LocalizeTexture texture = Make("Logo").AddComponent<LocalizeTexture>();
		texture.textureName = "Textures/logo";
		Host.Frame();

		Assert.Equal("btn_start_ja_JP", sprite.GetComponent<UISprite>().spriteName);
		Assert.Same(logo, texture.GetComponent<UITexture>().mainTexture);
	}
}
