using UnityEngine;
using Xunit;
using static GameRun;

public class LeftoverTests
{
	[Fact]
	public void AnotherLanguageWithoutItsTableShowsEnglish()
	{
		addon_setting.language = stringFormat.lang_type.kr;
		try
		{
			using (var g = new GameRun())
			{
				Assert.True(GameRun.Get<ActivateBySystemLanguage_krOnly>().gameObject.activeSelf);
				g.Do(() => ui.ins.popup.Add_Skin(Resources.Load<data_skin_element>("SO/skin/skin_hat_002"), ui_popup_skin.State.events));
				g.Do(() => GameRun.Get<ui_popup_skin>().Click_Buy());
				Assert.Equal("Not enough currency.", Alert);
				addon_setting.language = stringFormat.lang_type.jp;
				g.Do(() => GameRun.Get<ui_popup_skin>().Click_Buy());
				Assert.Equal("Not enough currency.", Alert);
				Assert.Empty(g.Errors);
			}
		}
		finally { addon_setting.language = stringFormat.lang_type.en; }
	}
}
