/*
 * Drives the shop, online services, settings, screensaver, back key, tabs, language and god-mode
 * screens through a `GameRun`, which wraps each UI action in `g.Do` and reopens the saved game
 * with `g.Start`. Most tests follow the same path: open a window, read a component with
 * `GameRun.Get`, press it, answer any warning with `Agree` or `Close`, then check currency, the
 * visible alert and the saved player data. `Alert`, `L` and `Diamond` read the shared static
 * `ui.ins` and `player.ins` state. Restarts check that a change survives a reload as well as
 * showing at once.
 */
using System.Linq;
using Prime31;
using SendBird;
using SendBird.Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// Jobs 65-83: shop, online services, settings, screensaver, back key, tabs, language, god mode.
public class ShopTests
{
	/// <summary>
	/// The alert's text while its object is active, otherwise null, so `Assert.Null(Alert)` means
	/// no alert is showing at all.
	/// </summary>
	static string Alert { get { return ui.ins.alert.gameObject.activeSelf ? ui.ins.alert.text_alert.text : null; } }

	/// <summary>
	/// Formats a language code with arguments, so expected texts are built the same way the game
	/// builds them.
	/// </summary>
	static string L(string code, params object[] args) { return stringFormat.get_language(code, args); }

	static double Diamond { get { return player.ins.currency.diamond.num; } }


	[Fact]
	public void BuyBuffSpendsThePriceAndRunsTheBuffOrAlertsWhenShort()
	{
		// Each test owns one `GameRun`, and disposing it ends that run.
		using (var g = new GameRun())
		{
			g.Do(() => ui.ins.window.Open("win_shop"));
			var shop = GameRun.Get<ui_win_shop_special_buff>();
			var cur = player.ins.currency.Get_dic(shop.price.currency.name);
			// Leaves enough for one buy but not two: with a price of p, the balance is 1.5p, then
			// 0.5p after the first buy.
			cur.Add(shop.price.num * 1.5);
			g.Do(shop.Click);
			// The first click only raises a confirm warning showing the price and the buff's
			// duration; nothing is spent until `Agree`.
			Assert.Equal(L("warning_shop_special_buff", shop.price.toStringFormat(true), stringFormat.sec_toTime((double)shop.time_buff)), GameRun.Warning);
			float gold = player.ins.status.gold_mult;
			g.Do(ui.ins.warning.Agree);
			Assert.Equal(shop.price.num * 0.5, (double)cur.num);
			Assert.True(player.ins.status.gold_mult > gold);
			Assert.True(GameRun.Get<ui_center_skill_buff>().panel.activeSelf);
			// The second attempt finds 0.5p, which is less than p, so it alerts and the balance
			// stays at 0.5p.
			g.Do(shop.Click);
			g.Do(ui.ins.warning.Agree);
			Assert.Equal(L("alert_no_currency"), Alert);
			Assert.Equal(shop.price.num * 0.5, (double)cur.num);
		}
	}

	[Fact]
	public void SpecialShopSkinShowsItsPriceAndOpensTheSkinPopupToBuy()
	{
		using (var g = new GameRun())
		{
			g.Do(() => ui.ins.window.Open("win_shop"));
			var cell = GameRun.Get<ui_win_shop_special_skin>();
			// The skin cell opens the skin popup, which offers a buy button and the skin's
			// localized name; the cell shows the skin's price.
			g.Do(cell.Click);
			var pop = GameRun.Get<ui_popup_skin>();
			Assert.True(pop.button_buy.activeSelf);
			data_skin_element skin = data.ins.skin.Get_item(cell.name);
			Assert.Equal(skin.price.toStringFormat(true), cell.text_currency.text);
			Assert.Equal(skin.name.get_language(), pop.text_name.text);
		}
	}

	/// <summary>
	/// The purchase data of a pack by its name; `isPurchasable` turns false once a one-time pack is
	/// bought.
	/// </summary>
	static data_iap_element Pack(string name) { return data.ins.iap.Get_element(name); }

	/// The pack's button in the open shop, as a touch presses it.
	static void Press(string pack) { GameRun.Get<Button>(pack).OnPointerClick(null); }

	[Fact]
	public void RemoveAdsIsSetOnlyByAPaidPurchaseAndHidesTheOffer()
	{
		using (var g = new GameRun())
		{
			g.Do(() => ui.ins.window.Open("win_shop"));
			var offer = GameRun.Get<ui_win_shop_removeAds>();
			// The offer's button label is the localized price text built with 3.
			Assert.Equal(L("iap_price", 3), offer.panel.transform.Find("iap_removeads").GetComponentInChildren<Text>().text);
			// A press outside `Test_Pay` is an unpaid purchase, so it alerts a failure and leaves
			// the flag and the offer unchanged.
			g.Do(() => Press("iap_removeads"));
			Assert.Equal(L("alert_iap_fail"), Alert);
			Assert.False(player.ins.setting.removeAd);
			Assert.True(offer.panel.activeSelf);
			// `Test_Pay` wraps the press so this purchase goes through as paid.
			g.Do(() => GoogleIAB.Test_Pay(() => Press("iap_removeads")));
			Assert.True(player.ins.setting.removeAd);
			Assert.False(offer.panel.activeSelf);
			// No explicit `Save` comes before this restart, yet the flag is still expected to be
			// set afterwards.
			g.Start();
			Assert.True(player.ins.setting.removeAd);
		}
	}

	[Fact]
	public void PacksAreGrantedOnlyWhenPaidAndOnlyOnceForOneTimePacks()
	{
		using (var g = new GameRun())
		{
			g.Do(() => ui.ins.window.Open("win_shop"));
			// An unpaid diamond pack grants nothing and alerts a failure.
			g.Do(() => Press("iap_diamond_000"));
			Assert.Equal(0, Diamond);
			Assert.Equal(L("alert_iap_fail"), Alert);
			// One paid diamond pack and the same one-time pack paid twice: the diamonds come to
			// 400 and the VIP count to 1, not 2.
			foreach (string pack in new[] { "iap_diamond_000", "iap_vip_000", "iap_vip_000" })
				g.Do(() => GoogleIAB.Test_Pay(() => Press(pack)));
			Assert.Equal(400, Diamond);
			Assert.Equal(1, (double)player.ins.currency.vip.num);
			// An unpaid press after paid ones still grants nothing.
			g.Do(() => Press("iap_diamond_000"));
			Assert.Equal(400, Diamond);
			Assert.False(Pack("iap_vip_000").isPurchasable);
			g.Start();
			// After a reload, two purchases are on record (the diamond pack and one VIP pack), and
			// the one-time pack stays unavailable.
			Assert.Equal(2, player.ins.iap.purchased.Count);
			Assert.False(Pack("iap_vip_000").isPurchasable);
		}
	}

	[Fact]
	public void WebShopPageShowsForTheAccountAndTheBackKeyClosesItUnpaid()
	{
		using (var g = new GameRun())
		{
			// The web shop page opens from the shop's `ui_win_shop_china` component and raises no
			// alert.
			g.Do(() => ui.ins.window.Open("win_shop").GetComponentInChildren<ui_win_shop_china>().open_xsolla());
			Assert.True(addon_iap_xsolla_ralvaren.ins.showing);
			Assert.Null(Alert);
			// The back key closes only the web page; the shop window beneath it stays open, and
			// nothing is credited or recorded.
			g.BackKey();
			Assert.False(addon_iap_xsolla_ralvaren.ins.showing);
			Assert.True(ui.ins.window.isOpening);
			Assert.Equal(0, Diamond);
			Assert.Empty(player.ins.iap.purchased);
		}
	}

	[Fact]
	public void EmailIsSavedOnlyWhenWellFormed()
	{
		using (var g = new GameRun())
		{
			// `onSubmitAction` counts successful submits so a double submit can be seen.
			var win = ui.ins.window.Open("win_shopEmail").GetComponent<ui_win_shopEmail>();
			int done = 0;
			win.onSubmitAction = () => done++;
			// The empty text has its own alert; text without a dot after the at sign, and text
			// with a space, both get the format alert.
			foreach (var bad in new[] { ("", "alert_shopEmail_isEmpty"), ("name@mail", "alert_shopEmail_wrongFormat"), ("a b@mail.example", "alert_shopEmail_wrongFormat") })
			{
				win.inputfield_email.text = bad.Item1;
				g.Do(win.Submit);
				Assert.Equal(L(bad.Item2), Alert);
			}
			// Rejected input keeps the window open.
			Assert.True(win.gameObject.activeSelf);
			win.inputfield_email.text = "name@mail.example";
			g.Do(win.Submit);
			// The second submit comes after the window has closed, and the callback still runs
			// only once.
			g.Do(win.Submit);
			Assert.Equal(1, done);
			Assert.False(win.gameObject.activeSelf);
			g.Start();
			// After a reload the address is read back from the player's saved JSON.
			Assert.Equal("name@mail.example", player.ins.json["setting"]["email"].Value);
		}
	}

	[Fact]
	public void SocialPagesPayTwentyDiamondsOnceEachAndOpenEveryTime()
	{
		using (var g = new GameRun())
		{
			var win = ui.ins.window.Open("win_credit").GetComponent<ui_win_credit>();
			// Pressing the same social button twice pays only once (20), yet opens the page both
			// times, as the URL count of 2 shows.
			g.Do(win.OnClick_Twitter);
			g.Do(win.OnClick_Twitter);
			Assert.Equal(20, Diamond);
			Assert.True(win.button_twitter.selected);
			Assert.False(win.button_facebook.selected);
			g.Do(win.OnClick_Facebook);
			Assert.Equal(40, Diamond);
			// The top bar's diamond counter shows the new total.
			Assert.Equal("40", GameRun.Get<ui_currency>("cur_diamond").text_currency.text); // on the top bar
			Assert.Equal(2, g.Log.Count(l => l.Contains("OpenURL: https://twitter.com/")));
			// Saved before the restart, so the reward flags reload, and a further press of a paid
			// page still leaves 40.
			player.ins.Save();
			g.Start();
			g.Do(GameRun.Get<ui_win_credit>().OnClick_Facebook);
			Assert.Equal(40, Diamond);
		}
	}

	[Fact]
	public void RatingOpensTheMarketOnce()
	{
		using (var g = new GameRun())
		{
			// The review button is pressed twice; only the first opens the store URL, and the
			// reviewed flag is set.
			var rate = ui.ins.window.Open("win_credit").transform.Find("button_review").GetComponent<Button>();
			g.Do(() => rate.OnPointerClick(null));
			g.Do(() => rate.OnPointerClick(null));
			Assert.Equal(1, g.Log.Count(l => l.Contains("OpenURL: market://")));
			Assert.True(player.ins.setting.reviewed);
		}
	}

	[Fact]
	public void CloudSaveThenLoadBringsTheSaveBack()
	{
		using (var g = new GameRun())
		{
			// The save-data button opens the cloud window; a save asks for confirmation first.
			g.Do(GameRun.Get<ui_button_savedata>().OnClick);
			var win = GameRun.Get<ui_win_daerisave>();
			player.ins.currency.gold.Add(1234);
			g.Do(win.cloud_save_clicked);
			g.Do(ui.ins.warning.Agree);
			Assert.Equal(L("alert_cloud_save"), Alert);
			// After the save, 1,000 of the 1,234 gold is spent and the rest saved locally, leaving
			// 234 so a cloud load can be told apart.
			player.ins.currency.gold.Use(1000);
			player.ins.Save();
			// With tester mode on, the same button opens a loader that takes a user id, prefilled
			// with the player's own id.
			Main.ins.BuildOptions.TesterMod = true;
			g.Do(GameRun.Get<ui_button_savedata>().OnClick);
			var tester = GameRun.Get<ui_win_daerisave_testerLoad>();
			Assert.Equal(addon.ins.social.id, tester.inputfield_userid.text);
			// An empty id is ignored: no warning opens.
			tester.inputfield_userid.text = "";
			g.Do(tester.Submit);
			Assert.False(ui.ins.warning.isOpened);
			// An id with no cloud save gets the empty-cloud alert once confirmed.
			tester.inputfield_userid.text = "someone";
			g.Do(tester.Submit);
			g.Do(ui.ins.warning.Agree);
			Assert.Equal(L("alert_cloud_empty"), Alert);
			Main.ins.BuildOptions.TesterMod = false;
			g.Do(GameRun.Get<ui_button_savedata>().OnClick);
			g.Do(win.cloud_load_clicked);
			// Closing the load warning instead of agreeing keeps the local 234.
			g.Do(ui.ins.warning.Close);
			Assert.Equal(234, (double)player.ins.currency.gold.num);
			g.Do(win.cloud_load_clicked);
			// Agreeing restores 1,234, which the gold counter shows as "1.23K"; the cloud window
			// closes, and the loaded value survives a restart.
			g.Do(ui.ins.warning.Agree);
			Assert.Equal(L("alert_cloud_load"), Alert);
			Assert.Equal(1234, (double)player.ins.currency.gold.num);
			Assert.Equal("1.23K", GameRun.Get<ui_currency>("cur_gold").GetComponentInChildren<Text>(true).text);
			Assert.False(win.gameObject.activeSelf);
			g.Start();
			Assert.Equal(1234, (double)player.ins.currency.gold.num);
		}
	}

	[Fact]
	public void CouponRewardsByMailOnceAndRefusesUnknownOrUsedOnes()
	{
		using (var g = new GameRun())
		{
			// Serves a coupon list in which "GIFT" grants 100 diamonds and 5 gems.
			GameRun.Server(g.Prefs, "coupons.json", "{\"GIFT\":{\"cur_diamond\":100,\"cur_gem\":5}}");
			var win = ui.ins.window.Open("win_coupon").GetComponent<ui_win_coupon>();
			// An empty code does nothing, not even an alert.
			win.inputfield_coupon.text = "";
			g.Do(win.Submit);
			Assert.Null(Alert);
			// The first use of GIFT succeeds, a second use is refused as used, and an unknown code
			// is refused as wrong; every submit clears the field.
			foreach (var c in new[] { ("GIFT", "alert_coupon_ok"), ("GIFT", "alert_coupon_used"), ("NOPE", "alert_coupon_wrong") })
			{
				win.inputfield_coupon.text = c.Item1;
				g.Do(win.Submit);
				Assert.Equal("", win.inputfield_coupon.text);
				Assert.Equal(L(c.Item2), Alert);
			}
			// The one accepted coupon mails one letter per currency, 2 in all, rather than paying
			// at once.
			Assert.Equal(2, player.ins.mail.list.Count);
			Assert.Equal(100, (double)player.ins.mail.list.First(m => m.reward.currency.name == "cur_diamond").reward.num);
		}
	}

	/// <summary>
	/// Delivers a chat message from another user to the current channel; the text is framed as
	/// room, nickname and message joined by '&lt;'.
	/// </summary>
	static void Hear(string text, string id = "friend", string nick = "Bob")
	{
		SendBirdServer.Deliver(addon.ins.sendbird.channel.url, new Message { sender = new Sender { id = id, name = nick }, message = text });
	}

	/// <summary>
	/// The texts of every chat line held by the chat addon, in arrival order.
	/// </summary>
	static string[] Lines { get { return addon.ins.sendbird.list_message.Select(m => m.text).ToArray(); } }

	[Fact]
	public void ChatLogsInToARoomSendsAndReceivesThenLogsOut()
	{
		using (var g = new GameRun())
		{
			var win = ui.ins.window.Open("win_sendbird").GetComponent<ui_win_sendbird>();
			// Before any room is set the default button is disabled, and logging in with no room
			// text does not connect.
			g.Wait(0.1f);
			Assert.False(win.button_default.interactable);
			g.Do(win.Submit_Login);
			Assert.False(addon.ins.sendbird.isConnected);
			win.input_room.text = "room1";
			g.Do(win.Submit_Login);
			Assert.True(win.panel_connected.activeSelf);
			Assert.Equal("room1", win.text_room.text);
			win.input_message.text = "hi <all>";
			g.Do(win.Submit_Message);
			// The message framed for room2 is dropped because the player is in room1.
			Hear("room1<Bob<hello");
			Hear("room2<Eve<elsewhere", "eve", "Eve");
			g.Wait(0.1f);
			Assert.Equal("", win.input_message.text);
			// The expected lines are the connect notice, the player's own message and Bob's; in
			// the own message the typed '<' shows as a space, the character that separates the
			// fields of a frame.
			Assert.Equal(new[] { "<blue>room1</blue> " + L("connected"), "<blue>" + addon.ins.social.nickname + ":</blue> hi  all>", "<blue>Bob:</blue> hello" }, Lines);
			var cells = win.cell_parent.GetComponentsInChildren<ui_win_sendbird_cell>();
			Assert.Equal("<blue>Bob:</blue> hello", cells[2].text_message.text);
			// Only other users' lines offer a ban button.
			Assert.False(cells[1].button_ban.activeSelf);
			Assert.True(cells[2].button_ban.activeSelf);
			g.Do(win.Submit_Logout);
			Assert.True(win.panel_disconnected.activeSelf);
			// Logging out shows the disconnected panel and drops the channel.
			Assert.Null(addon.ins.sendbird.channel);
		}
	}

	[Fact]
	public void ChatUsersAreBlockedAndUnblocked()
	{
		using (var g = new GameRun())
		{
			var win = ui.ins.window.Open("win_sendbird").GetComponent<ui_win_sendbird>();
			// Logs straight into a named room without the input field.
			g.Do(() => win.Submit_Login("#QNA"));
			win.input_message.text = "mine";
			g.Do(win.Submit_Message);
			Hear("#QNA<Bob<one");
			g.Wait(0.1f);
			var cells = win.cell_parent.GetComponentsInChildren<ui_win_sendbird_cell>();
			// Cells 0 and 1 are the connect notice and the player's own line, so banning them
			// opens no warning.
			g.Do(cells[0].Click_Ban);
			g.Do(cells[1].Click_Ban);
			Assert.False(ui.ins.warning.isOpened);
			g.Do(cells[2].Click_Ban);
			Assert.Equal(L("warning_sendbird_ban", "Bob"), GameRun.Warning);
			g.Do(ui.ins.warning.Agree);
			Assert.Equal(L("alert_addon_sendbird_ban"), Alert);
			// Bob's later message is dropped, so the count stays at 3.
			Hear("#QNA<Bob<two");
			Assert.Equal(3, Lines.Length);
			var block = GameRun.Get<ui_win_sendbird_block>();
			// Toggling the block window off and on makes it rebuild its list of blocked users.
			block.gameObject.SetActive(false);
			block.gameObject.SetActive(true);
			g.Wait(0.1f);
			var bc = block.cell_parent.GetComponentInChildren<ui_win_sendbird_block_cell>();
			Assert.Equal("<blue>Bob</blue>", bc.text_message.text);
			Assert.Single(addon.ins.sendbird.list_ban);
			g.Do(bc.Click_UnBan);
			g.Do(ui.ins.warning.Agree);
			Assert.Equal(L("alert_addon_sendbird_ban_cancel"), Alert);
			// Unbanning hides the cell, and Bob's next message arrives, making 4 lines.
			Assert.False(bc.gameObject.activeSelf);
			Hear("#QNA<Bob<three");
			Assert.Equal(4, Lines.Length);
			// The loop makes 52 calls, u0 to u51; the list stops at 51 entries, and the call past
			// the cap alerts.
			for (int i = 0; i <= 51; i++) addon.ins.sendbird.Add_Ban("u" + i, "u");
			Assert.Equal(L("alert_addon_sendbird_ban_max"), Alert);
			Assert.Equal(51, addon.ins.sendbird.list_ban.Count);
			g.Do(win.Submit_Logout);
			// The 51 bans come back after a restart.
			g.Restart();
			g.Wait(0.1f);
			Assert.Equal(51, addon.ins.sendbird.list_ban.Count);
		}
	}

	[Fact]
	public void ServerNoticeGiftsAreMailedOnce()
	{
		string prefs = GameRun.NewPrefs();
		// Gift 1 has one reward and gift 2 has two, so the notice should yield three letters: one
		// "Welcome" and two "Sorry".
		GameRun.Server(prefs, "notice.json", "{\"live\":{\"gift\":{"
			+ "\"1\":{\"info\":{\"en\":\"Welcome\"},\"reward\":{\"cur_diamond\":50}},"
			+ "\"2\":{\"info\":{\"en\":\"Sorry\"},\"reward\":{\"cur_gem\":10,\"cur_gold\":7}}}}}");
		using (var g = new GameRun(prefs))
		{
			g.Wait(0.5f);
			Assert.Equal(new[] { "Welcome", "Sorry", "Sorry" }, player.ins.mail.list.Select(m => m.text).ToArray());
			// The last gift received is recorded as 2, so after a save and restart no gift is
			// mailed again and the count stays at 3.
			Assert.Equal(2, (int)player.ins.www.last_gift_received);
			player.ins.Save();
			g.Start();
			g.Wait(0.5f);
			Assert.Equal(3, player.ins.mail.list.Count);
		}
	}

	[Fact]
	public void PushTogglesAndIsKept()
	{
		using (var g = new GameRun())
		{
			var iga = GameRun.Get<addon_igaworks>();
			// Push is on by default and toggles off; the off state is kept across a restart.
			Assert.True(iga.push_enabled);
			g.Do(iga.Set_Push);
			Assert.False(iga.push_enabled);
			g.Start();
			Assert.False(GameRun.Get<addon_igaworks>().push_enabled);
			g.Do(GameRun.Get<addon_igaworks>().Set_Push);
			// The stored preference under the addon's key is read straight from `PlayerPrefs`
			// after the second toggle.
			Assert.Equal(0, PlayerPrefs.GetInt("addon_igaworks_push"));
		}
	}

	[Fact]
	public void VolumeAndSwitchesAreKeptAndApplied()
	{
		using (var g = new GameRun())
		{
			var vol = GameRun.Get<ui_win_setting_volume>();
			vol.mySlider.value = 0.25f;
			g.Do(vol.Change_volume);
			// Only the music group takes the slider value; the effects volume stays at 1.
			Assert.Equal(0.25f, sound.ins.bgm.volume);
			Assert.Equal(1f, addon.ins.setting.Get_volume(sound.group_type.sfx));
			g.Do(() => addon.ins.setting.Set("damage", 0));
			// With vibration turned off, only the first of the two `Vibrate_Play` calls counts, so
			// the counter grows by exactly 1.
			int buzz = Handheld.vibrations;
			addon.ins.setting.Vibrate_Play();
			addon.ins.setting.Set("vibration", 0);
			addon.ins.setting.Vibrate_Play();
			Assert.Equal(buzz + 1, Handheld.vibrations);
			var water = GameRun.Get<anim_water>();
			// Low water quality puts the low material on every water renderer.
			g.Do(() => water.Set_Quality(anim_water.Quality.low));
			Assert.All(water.waters_renderer, r => Assert.Same(water.mat_low, r.sharedMaterial));
			// After a restart the volume and the damage switch are kept, while the item effect
			// switch keeps its default of on.
			g.Start();
			Assert.Equal(0.25f, sound.ins.bgm.volume);
			Assert.False(addon.ins.setting.damage);
			Assert.True(addon.ins.setting.item_effect);
		}
	}

	[Fact]
	public void ScreensaverTogglesItsTwoModesAndATapReturns()
	{
		using (var g = new GameRun())
		{
			var top = GameRun.Get<ui_top_screensaver>();
			// The top button cycles from UI-only to hide-all and back; hide-all also shows the
			// screensaver object.
			g.Do(top.OnClick);
			Assert.Equal(cam.mode.screensaver_uiOnly, cam.ins.mode_now);
			g.Do(top.OnClick);
			Assert.Equal(cam.mode.screensaver_hideAll, cam.ins.mode_now);
			Assert.True(cam.ins.ScreenSaver.activeSelf);
			g.Do(top.OnClick);
			Assert.Equal(cam.mode.screensaver_uiOnly, cam.ins.mode_now);
			// A tap on the screensaver returns to the main mode and the main UI.
			g.Do(GameRun.Get<cam_screensaver>().OnClick);
			Assert.Equal(cam.mode.main, cam.ins.mode_now);
			Assert.False(cam.ins.ScreenSaver.activeSelf);
			Assert.True(cam.ins.mainUI.activeSelf);
		}
	}

	[Fact]
	public void BackKeyClosesTheTopLayerEachPressThenAsksToQuit()
	{
		using (var g = new GameRun())
		{
			// With nothing open, the back key asks to quit; a second press closes that question
			// without quitting.
			g.BackKey();
			Assert.Equal(L("warning_closeApp"), GameRun.Warning);
			g.BackKey();
			Assert.False(ui.ins.warning.isOpened);
			// Stacks five layers: a tab page, the screensaver, a window, a popup and a warning.
			// Each press of the back key then closes the topmost one in that order.
			g.Do(() => ui.ins.tab_bottom.Open_Page(0));
			g.Do(GameRun.Get<ui_top_screensaver>().OnClick);
			g.Do(() => ui.ins.window.Open("win_credit"));
			g.Do(() => ui.ins.popup.Add_Lv(2));
			g.Do(() => ui.ins.warning.Add("warning_cloud_save", "continue", "cancel", null));
			g.BackKey();
			Assert.False(ui.ins.warning.isOpened);
			Assert.Single(ui.ins.popup.list);
			g.BackKey();
			Assert.Empty(ui.ins.popup.list);
			Assert.True(ui.ins.window.isOpening);
			g.BackKey();
			Assert.False(ui.ins.window.isOpening);
			Assert.Equal(cam.mode.screensaver_uiOnly, cam.ins.mode_now);
			g.BackKey();
			Assert.Equal(cam.mode.main, cam.ins.mode_now);
			Assert.Equal(0, ui.ins.tab_bottom.page_opened);
			g.BackKey();
			Assert.Equal(-1, ui.ins.tab_bottom.page_opened);
			// During a cutscene the back key does nothing, so no quit question appears.
			g.Do(() => cam.ins.Set_Mod(cam.mode.cutscene));
			g.BackKey();
			Assert.False(ui.ins.warning.isOpened);
			g.Do(() => cam.ins.Set_Mod(cam.mode.main));
			g.BackKey();
			Assert.Equal(L("warning_closeApp"), GameRun.Warning);
			Assert.False(Application.isQuitting);
			// Only agreeing to the quit question starts quitting.
			g.Do(ui.ins.warning.Agree);
			Assert.True(Application.isQuitting);
		}
	}

	[Fact]
	public void TabsOpenOnePageAndTheSameButtonClosesIt()
	{
		using (var g = new GameRun())
		{
			var tab = ui.ins.tab_bottom;
			// Opening another page deselects the previous tab's button, and opening the page that
			// is already open closes it, which leaves -1.
			g.Do(() => tab.Open_Page(1));
			Assert.Equal(1, tab.page_opened);
			Assert.True(tab.tab_buttons[1].selected);
			g.Do(() => tab.Open_Page(3));
			Assert.Equal(3, tab.page_opened);
			Assert.False(tab.tab_buttons[1].selected);
			g.Do(() => tab.Open_Page(3));
			Assert.Equal(-1, tab.page_opened);
			// A window with its own tabs opens on page 0; choosing a page leaves only that page
			// active and disables its button.
			var rewards = ui.ins.window.Open("win_rewards").GetComponent<ui_tab>();
			g.Wait(0.1f);
			Assert.True(rewards.tab_pages[0].activeSelf);
			g.Do(() => rewards.Open_Page(2));
			Assert.Equal(new[] { rewards.tab_pages[2] }, rewards.tab_pages.Where(p => p.activeSelf));
			Assert.False(rewards.tab_buttons[2].interactable);
			player.ins.currency.amber.Add(1234);
			g.Do(() => tab.Open_Page(4));
			g.Do(GameRun.Get<ui_bottom_page_amber>().Click_Amber);
			// The amber button alerts the amount with thousands separators, here 1,234.
			Assert.Equal(L("alert_print", "<quad class=\"amber\"> 1,234"), Alert);
		}
	}

	[Fact]
	public void LanguageTextsAndFontFollowTheLanguage()
	{
		using (var g = new GameRun())
		{
			g.Do(() => ui.ins.window.Open("win_shop"));
			var label = GameRun.Get<ui_language_text>();
			// A language label shows the localized text of its code; the default font is the one
			// set up in the font changer.
			Assert.Equal(L(label.code), label.GetComponent<Candlelight.UI.HyperText>().text);
			var fonts = GameRun.Get<addon_fontchanger>();
			Assert.Same(fonts.nanumgothic, fonts.defaultStyle.Font);
			// This object stays inactive here, so the current system language is not the one it
			// waits for.
			var kr = GameRun.Get<ActivateBySystemLanguage_krOnly>();
			Assert.False(kr.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// Searches every loaded button, inactive ones included, and gives null when no button has the
	/// name.
	/// </summary>
	static Button Tester(string name) { return Resources.FindObjectsOfTypeAll(typeof(Button)).Cast<Button>().FirstOrDefault(b => b.name == name); }

	[Fact]
	public void GodModeEditorSetsLevelsAndQuestShortcutNeedsGodMode()
	{
		// A run started without the tester option has neither tester button.
		using (new GameRun()) Assert.Null(Tester("button_godmod") ?? Tester("button_godmod_simulator")); // not in a normal build
		using (var g = GameRun.With("TESTER_MOD", "1"))
		{
			var sim = GameRun.Get<ui_godmod_simulator>();
			g.Do(() => Tester("button_godmod_simulator").OnPointerClick(null));
			Assert.True(sim.gameObject.activeInHierarchy);
			var inputs = sim.GetComponentsInChildren<InputField>(true).ToDictionary(i => i.name);
			// The simulator's level field starts at "1", and submitting sets the character's level
			// and turret 2's level, which the character panel then shows.
			Assert.Equal("1", inputs["input_lv"].text);
			inputs["input_lv"].text = "7";
			inputs["input_turret_2"].text = "3";
			g.Do(sim.Click_Submit);
			Assert.Equal(7, (int)player.ins.character.lv);
			Assert.Equal(3, (int)player.ins.turret[2].lv);
			Assert.Equal("7", GameRun.Get<ui_character>().text_lv.text);
			// The journal's god-mode shortcut does nothing until the god-mode button has been
			// pressed.
			var quest = data.ins.quest.quest_dic["quest_main_000"];
			player.ins.quest.Add_Quest(quest);
			var journal = GameRun.Get<ui_popup_journal>();
			g.Do(() => journal.Open(quest, ui_popup.State.none));
			g.Do(journal.Click_Godmod);
			Assert.DoesNotContain(quest, player.ins.quest.done);
			g.Do(() => Tester("button_godmod").OnPointerClick(null));
			Assert.Equal(L("alert_godmod"), Alert);
			g.Do(journal.Click_Godmod);
			Assert.Contains(quest, player.ins.quest.done);
		}
	}
}
