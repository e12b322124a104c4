/*
 * Runs the game once per system language, sharing one prefs store and one served notice, and
 * checks the Korean-only object, the default font, a failed skin purchase and the gift mail text.
 */
using UnityEngine;
using Xunit;
using static GameRun;

public class LeftoverTests
{
	[Fact]
	public void TheGameSpeaksTheSystemLanguageAndOneWithoutItsTableShowsEnglish()
	{
		string prefs = NewPrefs();
		// The served gift text has only en and kr entries.
		Server(prefs, "notice.json", "{\"live\":{\"gift\":{\"1\":{\"info\":{\"en\":\"Welcome\",\"kr\":\"Hwanyeong\"},\"reward\":{\"cur_gem\":1}}}}}");
		foreach (var lang in new[] { "Korean", "Japanese" })
			using (var g = GameRun.With("SYSTEM_LANGUAGE", lang, prefs))
			{
				var fonts = Get<addon_fontchanger>();
				Assert.Equal(lang == "Korean", Get<ActivateBySystemLanguage_krOnly>().gameObject.activeSelf);
				Assert.Same(lang == "Korean" ? fonts.nanumgothic : fonts.arial, fonts.defaultStyle.Font);
				g.Do(() => ui.ins.popup.Add_Skin(Resources.Load<data_skin_element>("SO/skin/skin_hat_002"), ui_popup_skin.State.events));
				g.Do(() => Get<ui_popup_skin>().Click_Buy());
				// Both language runs expect this alert in English.
				Assert.Equal("Not enough currency.", Alert);
				if (lang == "Korean") Assert.Equal("Hwanyeong", player.ins.mail.list[0].text);
			}
	}
}
