/*
 * Drives the game through GameRun. Small helpers do the recurring steps: tapping to start, adding
 * ranks and clearing the popups they bring, sailing to a place, and agreeing to a warning. Each
 * test acts through g.Do or lets simulated time pass with g.Wait. It then reads state from
 * player.ins, ship and map, from UI components found by GameRun.Get, and from the Alert and
 * Warning texts. Several tests then call g.Start and check that what changed comes back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static GameRun;

/// Jobs 30-47, 50, 51: map, travel, portals, special places, parallel dimension, crafting and farm.
public class MapTests
{
	static player_ship ship { get { return player.ins.ship; } }
	/// <summary>
	/// Passes only when Alert equals the code's text formatted with these same args, so a key with
	/// format slots must be given the values the game used.
	/// </summary>
	static void Saw(string code, params object[] args) { Assert.Equal(code.get_language(args), Alert); }

	// The first touch on the screen starts the game (game.PointerDown).
	static void Tap(GameRun g) { g.Do(() => { game.ins.PointerDown(); game.ins.PointerUp(); }, 1); }

	/// <summary>
	/// Adds n ranks rather than setting the rank, so the tests below reach rank-2 features either
	/// with Rank(g, 2) or with two Rank(g, 1) calls; the popups a rank-up raises are stepped past
	/// before the test goes on.
	/// </summary>
	static void Rank(GameRun g, int n)
	{
		Ranks(n);
		Popups(g);
	}

	/// <summary>
	/// Steps the popup queue twelve times whether or not that many popups are open, then lets 0.1 s
	/// pass; a queue longer than twelve would leave popups showing.
	/// </summary>
	static void Popups(GameRun g) { for (int i = 0; i < 12; i++) ui.ins.popup.Next(); g.Wait(0.1f); }

	// The ship is sent by tapping the place on the map, then sails until it is there.
	static void Sail(GameRun g, string place)
	{
		g.Do(() => GameRun.Get<prefab_map_place>(place).OnClick());
		// Waits in one-second steps while the ship is moving, for at most 40 s; a longer voyage
		// leaves the ship short of the place, and the assert below fails.
		for (int i = 0; i < 40 && ship.moving; i++) g.Wait(1);
		Assert.Equal(Place(place), ship.place_now);
		g.Wait(0.5f);
	}

	// A portal that shows its warning: agreed, then the fade and the jump.
	static void Agree(GameRun g, float seconds = 9) { g.Do(() => ui.ins.warning.Agree(), seconds); }

	[Fact]
	public void MapButtonOpensTheMapWithThePlacesAndClosesIt()
	{
		using (var g = new GameRun())
		{
			Tap(g);
			// Set_Mod toggles: this first call opens the map, and the call further down returns to
			// the main camera mode.
			g.Do(() => cam.ins.Set_Mod());
			Assert.Equal(cam.mode.map, cam.ins.mode_now);
			Assert.True(GameRun.Get<ui_map>().Panel.activeSelf);
			var harbor = GameRun.Get<prefab_map_place>("place_harbor_000");
			Assert.Equal("place_harbor_000".get_language(), harbor.text_name.text);
			// The harbor can be sailed to at the start, while place_field_002 is still locked.
			Assert.True(harbor.button.interactable);
			Assert.False(GameRun.Get<prefab_map_place>("place_field_002").button.interactable);
			g.Do(() => cam.ins.Set_Mod());
			Assert.Equal(cam.mode.main, cam.ins.mode_now);
			Assert.False(GameRun.Get<ui_map>().Panel.activeSelf);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void ALockedLegendPlaceShowsGreyedOnTheMapUntilAFullTraceOpensIt()
	{
		using (var g = new GameRun())
		{
			Rank(g, 3);
			g.Do(() => cam.ins.Set_Mod());
			foreach (var n in new[] { "place_legend_000", "place_legend_001" }) Assert.True(GameRun.Get<prefab_map_place>(n).panel_diabled.activeSelf);
			// The legend checked next is whichever one player.ins.place.place_legend names, not
			// necessarily one of the two above; 10 trace and 2 s must open it.
			g.Do(() => player.ins.currency.trace.Add(10), 2f);
			var legend = GameRun.Get<prefab_map_place>(player.ins.place.place_legend.name);
			Assert.True(legend.button.interactable);
			Assert.False(legend.panel_diabled.activeSelf);
		}
	}

	[Fact]
	public void SailingToAPlaceArrivesStartsItsQuestAndIsSaved()
	{
		using (var g = new GameRun())
		{
			Sail(g, "place_harbor_000");
			// Compared as Vector2, so only x and y have to match the place.
			Assert.Equal((Vector2)Place("place_harbor_000").position, (Vector2)ship.position);
			Assert.Contains(player.ins.quest.doing.Keys, q => q.name == "quest_main_000");
			Assert.Equal("quest_main_000".get_language(), GameRun.Get<ui_popup_quest>().text_title.text);
			// After the restart the ship is still at the harbor, so the arrival was saved.
			g.Start();
			Assert.Equal(Place("place_harbor_000"), ship.place_now);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void HarborVillagerSaysALineOfTheRanksReached()
	{
		using (var g = new GameRun())
		{
			// lang_json is shared by every test, so the extra key is removed in the finally block
			// even when an assert fails.
			stringFormat.lang_json["npc_000_note_000"] = "not a line of a rank"; // a key of the NPC's with no rank
			try
			{
				Sail(g, "place_harbor_000");
				g.Wait(4f);
				// Four seconds after arrival, the dialogue must be one of the two npc_000_0 lines
				// and not the added key's text.
				Assert.Contains(GameRun.Get<prefab_place_npc>().text_dialogue.text, new[] { "npc_000_0_000".get_language(), "npc_000_0_001".get_language() });
				Assert.Empty(g.Errors);
			}
			finally { stringFormat.lang_json.Remove("npc_000_note_000"); }
		}
	}

	[Fact]
	public void ASecondTapOnTheTargetWhileSailingStopsTheShip()
	{
		using (var g = new GameRun())
		{
			g.Do(() => GameRun.Get<prefab_map_place>("place_field_000").OnClick(), 1);
			Assert.True(ship.moving);
			// A second tap on the same target stops the ship where it is: it no longer has a
			// target, and it stays put over the next 2 s, short of the field.
			g.Do(() => GameRun.Get<prefab_map_place>("place_field_000").OnClick(), 1);
			Vector2 stop = ship.position;
			Assert.Null(ship.place);
			g.Wait(2);
			Assert.Equal(stop, (Vector2)ship.position);
			Assert.NotEqual((Vector2)Place("place_field_000").position, stop);
		}
	}

	[Fact]
	public void PortalPaidWithManaTakesTheShipThere()
	{
		using (var g = new GameRun())
		{
			// Two ranks unlock the portal button on the map.
			Rank(g, 2);
			var um = GameRun.Get<ui_map>();
			g.Do(() => cam.ins.Set_Mod());
			Assert.True(um.button_portal.interactable);
			g.Do(() => um.Click_Portal());
			Assert.Equal(map.State.portal, map.ins.state);
			Saw("alert_map_portal_select");
			int cost = PortalManaCalculator.Get_Portal_needMana(Place("place_field_000"));
			// The label is the mana element's quad string, a space, and the cost with no decimals.
			Assert.Equal(string.Format("{0} {1:0}", player.ins.currency.mana.element.quad, cost), GameRun.Get<prefab_map_place>("place_field_000").text_time.text);
			double mana = player.ins.currency.mana.num;
			g.Do(() => GameRun.Get<prefab_map_place>("place_field_000").OnClick());
			// Tapping a place in portal state first asks for agreement, with the cost in the
			// warning, and has already put the map back into its normal state.
			Assert.Equal("warning_portal".get_language(cost), Warning);
			Assert.Equal(map.State.normal, map.ins.state);
			Agree(g, 0.1f);
			// The range allows up to one mana above the exact deduction, and none below it, so the
			// cost must not be taken twice.
			Assert.InRange((double)player.ins.currency.mana.num, mana - cost, mana - cost + 1);
			// A second portal while one runs is ignored.
			g.Do(() => ship.Portal(Place("place_harbor_000")));
			Agree(g, 0.1f);
			Assert.InRange((double)player.ins.currency.mana.num, mana - cost, mana - cost + 1);
			// Eight more seconds let the first portal finish: the ship lands at the field, not at
			// the harbor, and the map has closed.
			g.Wait(8);
			Assert.Equal(Place("place_field_000"), ship.place_now);
			Assert.Equal(cam.mode.main, cam.ins.mode_now);
		}
	}

	[Fact]
	public void PortalIsLockedByRankRefusedToTheSamePlaceAndPaidWithPotionsWhenManaIsShort()
	{
		using (var g = new GameRun())
		{
			g.Do(() => cam.ins.Set_Mod());
			// Before any rank is added, the portal button is locked.
			Assert.False(GameRun.Get<ui_map>().button_portal.interactable);
			Rank(g, 2);
			Sail(g, "place_harbor_000");
			g.Do(() => GameRun.Get<ui_map>().Click_Portal());
			g.Do(() => GameRun.Get<prefab_map_place>("place_harbor_000").OnClick());
			// A portal to the place the ship is already at is refused with an alert, and the map
			// stays in portal state.
			Saw("alert_map_portal_same");
			Assert.Equal(map.State.portal, map.ins.state);
			// 4 mana and 3 potions of 50: a cost of 20 drinks one potion.
			player.ins.currency.mana.Use(player.ins.currency.mana.num - 4);
			double potions = player.ins.currency.potion.num;
			int cost = PortalManaCalculator.Get_Portal_needMana(Place("place_field_002"));
			g.Do(() => GameRun.Get<prefab_map_place>("place_field_002").OnClick());
			Agree(g, 0.1f);
			// Exactly one potion is drunk, and its 50 mana is added before the cost is paid: 4 +
			// 50 − cost, so a cost of 20 leaves 34, with the same one-mana margin as above.
			Assert.Equal(potions - 1, (double)player.ins.currency.potion.num);
			Assert.InRange((double)player.ins.currency.mana.num, 54 - cost, 55 - cost);
			g.Wait(8);
			Assert.Equal(Place("place_field_002"), ship.place_now);
			// No mana and no potions: refused.
			player.ins.currency.mana.Use(player.ins.currency.mana.num);
			player.ins.currency.potion.Use(player.ins.currency.potion.num);
			g.Do(() => ship.Portal(Place("place_harbor_000")));
			Agree(g, 0.1f);
			Saw("alert_no_potion");
			g.Wait(8);
			// The refused portal leaves the ship where it was.
			Assert.Equal(Place("place_field_002"), ship.place_now);
		}
	}

	[Fact]
	public void ShortcutFromThePlaceListSailsOrRefuses()
	{
		using (var g = new GameRun())
		{
			var farm = GameRun.Get<ui_bottom_page_amber_cell>("place_farm_000");
			g.Do(() => farm.Click_ShortCut(), 1);
			// The first shortcut sails: the farm becomes the target and the ship is moving.
			Assert.Equal(Place("place_farm_000"), ship.place);
			Assert.True(ship.moving);
			// With the farm portal ready the shortcut takes it instead.
			player.ins.farm.time_portal = player.ins.time.passed - player.ins.farm.portal_time_cool;
			g.Do(() => farm.Click_ShortCut());
			// The farm portal's warning shows a cost of 0.
			Assert.Equal("warning_portal_farm".get_language(0), Warning);
			Agree(g);
			Assert.Equal(Place("place_farm_000"), ship.place_now);
			// Once the ship is there, the shortcut only says it is already here; a place not yet
			// open is refused and leaves the target at the farm.
			g.Do(() => farm.Click_ShortCut());
			Saw("alert_place_ishere");
			g.Do(() => GameRun.Get<ui_bottom_page_amber_cell>("place_monument_000").Click_ShortCut());
			Saw("alert_place_notyet");
			Assert.Equal(Place("place_farm_000"), ship.place);
		}
	}

	[Fact]
	public void QuestShortcutOfTheParallelDimensionHeadsForThePortalFromTheBase()
	{
		using (var g = new GameRun())
		{
			Rank(g, 2);
			// A sub-quest of the parallel dimension, opened from the base: its place shortcut must
			// first send the ship to the dimension portal.
			g.Do(() => ui.ins.popup.Add_Quest(Resources.Load<data_quest_element>("SO/quest/quest_sub_001"), ui_popup.State.none));
			g.Do(() => GameRun.Get<ui_popup_quest>().option_place.Click_shortcut());
			Saw("alert_need_to_go_parallel_dimension");
			Assert.Equal(Place("place_special_portal"), ship.place);
		}
	}

	[Fact]
	public void AutoMoveNeedsTheMasteryAndATargetAndAManualOrderStopsIt()
	{
		using (var g = new GameRun())
		{
			var side = GameRun.Get<ui_side_autoMove>();
			// Without the move mastery, the button only alerts and the window stays shut.
			g.Do(() => side.OnClick());
			Saw("alert_mastery_move");
			Assert.False(side.win_autoMove.activeSelf);
			g.Do(() => Learn("mastery_move", 1));
			Popups(g);
			g.Do(() => side.OnClick());
			var win = side.win_autoMove.GetComponent<ui_win_autoMove>();
			Assert.True(win.gameObject.activeSelf);
			// At mastery level 1 only the gem target is open, and starting with no target chosen
			// is refused.
			Assert.True(win.toggle_gem.interactable);
			Assert.False(win.toggle_near.interactable);
			g.Do(() => win.OnClick_Start());
			Saw("alert_automove_cant");
			win.toggle_gem.isOn = true;
			g.Do(() => win.OnClick_Start());
			Saw("alert_automove_on");
			Assert.Equal(game_automove.State.near, game.ins.automove.state_now);
			Assert.False(win.gameObject.activeSelf);
			// A manual order to sail switches auto-move off, with an alert.
			g.Do(() => GameRun.Get<prefab_map_place>("place_harbor_000").OnClick());
			Saw("alert_automove_off");
			Assert.Equal(game_automove.State.off, game.ins.automove.state_now);
			// at the fifth level every target is open, the boss's too
			for (int i = 0; i < 4; i++) g.Do(() => Learn("mastery_move", 1));
			Popups(g);
			g.Do(() => side.OnClick());
			Assert.True(win.toggle_near.interactable && win.toggle_mastery.interactable && win.toggle_amber.interactable && win.toggle_boss.interactable);
		}
	}

	[Fact]
	public void SonarButtonComesWithTheTraceAndShowsTheHiddenSpots()
	{
		using (var g = new GameRun())
		{
			var sonar = GameRun.Get<ui_side_sonar>();
			// The sonar button is hidden until rank 2.
			Assert.False(sonar.button.gameObject.activeSelf);
			Rank(g, 2);
			Assert.True(sonar.button.gameObject.activeSelf);
			g.Do(() => sonar.OnClick());
			Assert.True(game.ins.sonar.isActive);
			// On and off show as the canvas group's alpha, 1 and 0.5.
			Assert.Equal(1f, sonar.canvasGroup.alpha);
			g.Do(() => sonar.OnClick());
			Assert.False(game.ins.sonar.isActive);
			Assert.Equal(.5f, sonar.canvasGroup.alpha);
			// A rank-2 group of two spots shows one of them, saved with the game.
			player.ins.hidden.Set_elements();
			Assert.Single(player.ins.hidden.elements);
			var spot = player.ins.hidden.elements[0];
			// Only that one spot's marker under the map's hidden parent is active.
			Assert.Equal(1, map.ins.parent_hidden.Cast<Transform>().Count(t => t.gameObject.activeSelf));
			player.ins.Save();
			// The saved spot comes back after the restart.
			g.Start();
			Assert.Equal(spot.name, player.ins.hidden.elements.Single().name);
			// A used spot makes way for another of its group: each of the two comes up.
			var seen = new HashSet<string>();
			// Each use replaces the spot with one of its group, and eight draws must show both
			// names, so a replacement that always gives the same spot fails.
			for (int i = 0; i < 8; i++) { seen.Add(player.ins.hidden.elements.Single().name); player.ins.hidden.Use_element(player.ins.hidden.elements.Single()); }
			Assert.Equal(2, seen.Count);
		}
	}

	// Spins the wheel; the slice under the stored angle is what it pays.
	static int Spin(GameRun g)
	{
		var wheel = GameRun.Get<prefab_place_special_000>();
		// Reads the slice from the stored rand before spinning: rand % 360 is an angle, divided by
		// the slice width 360 / count. With eight slices, each 45 degrees wide, a rand of 100
		// picks slice 2.
		int score = wheel.scores[(int)(player.ins.place.dic["place_special_000"].rand % 360 / (360 / wheel.scores.Length))];
		// 15 s let the wheel finish and pay.
		g.Do(() => wheel.Run(), 15);
		return score;
	}

	[Fact]
	public void WheelPaysMasteryOncePerCharge()
	{
		using (var g = new GameRun())
		{
			Rank(g, 1);
			Sail(g, "place_special_000");
			var place = player.ins.place.dic["place_special_000"];
			Assert.True(place.charge_isReady);
			int score = Spin(g);
			// Mastery starts at 0 in this run, so it must equal the slice's score.
			Assert.Equal(score, (double)player.ins.currency.mastery.num);
			Saw("alert_currency_get", data.ins.currecny.mastery.toStringFormat(score, true));
			// The first spin is counted in its record and uses the charge; a second spin only
			// alerts and pays nothing, and this still holds after the restart.
			Assert.Equal(1, player.ins.record.Get_num("record_place_special_000"));
			Assert.False(place.charge_isReady);
			Spin(g);
			Saw("alert_no_charge");
			Assert.Equal(score, (double)player.ins.currency.mastery.num);
			g.Start();
			Assert.Equal(score, (double)player.ins.currency.mastery.num);
		}
	}

	[Fact]
	public void AlchemistShowsItsRateWhenChargedAndItsHelp()
	{
		using (var g = new GameRun())
		{
			Rank(g, 1);
			Sail(g, "place_special_002");
			var alchemist = GameRun.Get<prefab_place_special_002>();
			Assert.True(alchemist.text_ready.gameObject.activeSelf);
			// A charged alchemist shows its rate, 10, with the percent sign in a smaller rich-text
			// size.
			Assert.Equal("10<size=30>%</size>", alchemist.text_ready.text);
			alchemist.myPlace.Use_charge();
			// The charge is used directly, so the UI refresher is invoked by hand before the
			// labels are read.
			Refresher.UI.Invoke();
			Assert.False(alchemist.text_ready.gameObject.activeSelf);
			// Once uncharged, it shows the time left to recharge, as sec_toTime formats it.
			Assert.Equal(alchemist.myPlace.charge_time_left.sec_toTime(), alchemist.text_time.text);
			g.Do(() => alchemist.Help());
			Assert.Equal("tutorial_special_002".get_language(), GameRun.Get<ui_popup_tutorial>().text_title.text);
		}
	}

	[Fact]
	public void AlchemistBrewsUpToFiftyOwnedPotionsIntoItsRateOfTheirWorthOncePerCharge()
	{
		using (var g = new GameRun())
		{
			Rank(g, 1);
			Sail(g, "place_special_002");
			var alchemist = GameRun.Get<prefab_place_special_002>();
			var win = GameRun.Get<ui_win_alchemy>();
			g.Do(() => alchemist.Run());
			// The slider's maximum is the number of potions owned, 3 here, up to a cap of 50:
			// after 100 more it stops at 50.
			Assert.Equal(3, win.slider_potion.maxValue);
			player.ins.currency.potion.Add(100);
			g.Do(() => alchemist.Run());
			Assert.Equal(50, win.slider_potion.maxValue);
			// Play stays off until the slider handler has run; setting the value alone does not
			// call it, so OnSlider_potion is called by hand.
			Assert.False(win.button_play.interactable);
			win.slider_potion.value = 20;
			g.Do(() => win.OnSlider_potion());
			// 10% of 20 potions at 10 gems each
			Assert.Equal("alert_currency_get".get_language(20.0), win.text_reward.text);
			g.Do(() => win.OnClick_play());
			Assert.False(win.gameObject.activeSelf);
			Assert.Equal("warning_place_special_alchemy".get_language(20, 99), Warning);
			Agree(g, 0.1f);
			Assert.Equal(79, (double)player.ins.currency.potion.num);
			// The 20 gems are checked to three decimals, here and again after the restart.
			Assert.Equal(20, (double)player.ins.currency.gem.num, 3);
			Assert.False(alchemist.myPlace.charge_isReady);
			// With the charge used, the window does not open again.
			g.Do(() => alchemist.Run());
			Saw("alert_no_charge");
			Assert.False(win.gameObject.activeSelf);
			g.Start();
			Assert.Equal(20, (double)player.ins.currency.gem.num, 3);
		}
	}

	[Fact]
	public void HelpButtonsOpenThePagedTutorialAndTheHelperShowsTheTipOfRepeatedMistakes()
	{
		using (var g = new GameRun())
		{
			Rank(g, 1);
			Sail(g, "place_special_000");
			var popup = GameRun.Get<ui_popup_tutorial>();
			g.Do(() => GameRun.Get<prefab_place_special_000>().Help());
			Assert.True(popup.gameObject.activeSelf);
			Assert.Equal("tutorial_special_000".get_language(), popup.text_title.text);
			Assert.Equal("tutorial_special_000_000".get_language(), popup.text_info.text);
			// On page one there is no way back and no close button; the last page hides Next and
			// shows Close, and Next there stays on that page.
			Assert.False(popup.button_before.interactable);
			Assert.False(popup.button_close.activeSelf);
			g.Do(() => popup.Next());
			Assert.Equal("tutorial_special_000_001".get_language(), popup.text_info.text);
			Assert.True(popup.button_close.activeSelf);
			Assert.False(popup.button_next.activeSelf);
			g.Do(() => popup.Next());
			Assert.Equal("tutorial_special_000_001".get_language(), popup.text_info.text);
			g.Do(() => popup.Before());
			Assert.Equal("tutorial_special_000_000".get_language(), popup.text_info.text);
			g.Do(() => popup.Close());
			Assert.False(popup.gameObject.activeSelf);
			// The alchemy help shows Close on its first page.
			g.Do(() => GameRun.Get<ui_win_alchemy>().OnClick_Tutorial());
			Assert.Equal("tutorial_alchemy_000".get_language(), popup.text_info.text);
			Assert.True(popup.button_close.activeSelf);
			g.Do(() => popup.Close());
			var helper = GameRun.Get<ui_side_helper>();
			Assert.False(helper.panel.activeSelf);
			// With stat_hard at 3, the helper panel shows after a UI refresh; clicking it opens
			// tutorial_hard and resets the count to 0.
			game.ins.helper.stat_hard = 3;
			Refresher.UI.Invoke();
			Assert.True(helper.panel.activeSelf);
			g.Do(() => helper.Click());
			Assert.Equal("tutorial_hard".get_language(), popup.text_title.text);
			Assert.Equal(0, game.ins.helper.stat_hard);
			Assert.False(helper.panel.activeSelf);
		}
	}

	[Fact]
	public void DimensionPortalOpensLowersAndCloses()
	{
		using (var g = new GameRun())
		{
			Rank(g, 1);
			// One rank is not enough for the dimension portal, and a second one opens it.
			Assert.False(player.ins.dimension.portal_unlocked);
			Rank(g, 1);
			Sail(g, "place_special_portal");
			var portal = GameRun.Get<prefab_place_special_portal>();
			g.Do(() => portal.OnClick_portal());
			Assert.Equal("warning_dimension_open".get_language(), Warning);
			Agree(g, 0.1f);
			Assert.True(player.ins.dimension.dimension_door_active);
			// The first opening starts at difficulty 1.
			Assert.Equal(1, player.ins.dimension.current_dimension_difficulty);
			// A cleared run lets the next door open one step harder.
			g.Do(() => portal.OnClick_portal());
			// The second click enters, with the default 9 s for the jump, and Clear then marks
			// difficulty 1 as cleared.
			Agree(g);
			player.ins.dimension.Clear();
			g.Wait(1);
			Assert.Equal(1, player.ins.dimension.highest_cleared_dimension);
			g.Do(() => portal.OnClick_Alex());
			var win = GameRun.Get<ui_win_parallel>();
			Assert.True(win.gameObject.activeSelf);
			// The next door is offered one step above the highest cleared, so 2; with 1 cleared,
			// the amber multiplier below is ×2, shown as +100%.
			Assert.Equal("2", win.text_difficulty_now.text);
			Assert.Equal("Amber +100%", win.text_amberMult.text); // a legend's amber: ×(cleared + 1)
			g.Do(() => win.OnClick_Open());
			Agree(g, 0.1f);
			Assert.Equal(2, player.ins.dimension.current_dimension_difficulty);
			// At difficulty 2 a downgrade is offered, and closing the window leaves the door open.
			Assert.True(win.button_downgrade.gameObject.activeSelf);
			g.Do(() => win.OnClick_Close());
			Assert.True(player.ins.dimension.dimension_door_active);
			g.Do(() => win.OnClick_Downgrade());
			Assert.Equal("warning_dimension_downgrade".get_language(1), Warning);
			Agree(g, 0.1f);
			// Downgrading lowers the difficulty by one, to 1. Closing the door also asks first,
			// the door stays closed across the restart, and the highest cleared is kept.
			Assert.Equal(1, player.ins.dimension.current_dimension_difficulty);
			g.Do(() => win.OnClick_Close());
			Assert.Equal("warning_dimension_close".get_language(), Warning);
			Agree(g, 0.1f);
			Assert.False(player.ins.dimension.dimension_door_active);
			g.Start();
			Assert.False(player.ins.dimension.dimension_door_active);
			Assert.Equal(1, player.ins.dimension.highest_cleared_dimension);
		}
	}

	[Fact]
	public void SwitchingDimensionKeepsBaseAndParallelCurrenciesAndShipApart()
	{
		using (var g = new GameRun())
		{
			Rank(g, 2);
			Sail(g, "place_special_portal");
			// 50 gold is put into the base dimension before entering.
			player.ins.currency.gold.Add(50);
			g.Do(() => GameRun.Get<prefab_place_special_portal>().OnClick_portal());
			Agree(g, 0.1f);
			g.Do(() => GameRun.Get<prefab_place_special_portal>().OnClick_portal());
			// Entering shows a cost of 0 in its warning; in the parallel dimension, gold starts at
			// 0 and the ship at the default position.
			Assert.Equal("warning_dimension_enter".get_language(0), Warning);
			Agree(g);
			Assert.False(player.ins.dimension.is_base_dimension());
			Assert.Equal(0, (double)player.ins.currency.gold.num);
			Assert.Equal(data.ins.setting.default_position, (Vector2)ship.position);
			player.ins.currency.gold.Add(7);
			// Fishing starts with the first touch; no switch back during a fight.
			Tap(g);
			// Waits up to 30 s for a fight to start, then up to 60 s for it to end; a portal asked
			// for during the fight is refused.
			for (int i = 0; i < 60 && !game.ins.isFighting; i++) g.Wait(0.5f);
			g.Do(() => ship.Portal(0));
			Saw("alert_cannot_portal_during_fight");
			for (int i = 0; i < 120 && game.ins.isFighting; i++) g.Wait(0.5f);
			// Portal(0) goes back to the base and Portal(1) to the parallel dimension; each keeps
			// its own gold, 50 and 7, and the ship returns to the portal place.
			g.Do(() => ship.Portal(0));
			Assert.Equal("warning_dimension_return".get_language(0), Warning);
			Agree(g);
			Assert.True(player.ins.dimension.is_base_dimension());
			Assert.Equal(50, (double)player.ins.currency.gold.num);
			Assert.Equal(Place("place_special_portal"), ship.place_now);
			g.Do(() => ship.Portal(1));
			Agree(g);
			Assert.Equal(7, (double)player.ins.currency.gold.num);
			// a quest of the base dimension: its shortcut first offers the way back
			Popups(g);
			g.Do(() => ui.ins.popup.Add_Quest(Resources.Load<data_quest_element>("SO/quest/quest_main_002"), ui_popup.State.none));
			g.Do(() => GameRun.Get<ui_popup_quest>().option_place.Click_shortcut());
			Saw("alert_need_to_go_base_dimension");
			Assert.Equal("warning_dimension_return".get_language(0), Warning);
		}
	}

	// Crafting: items sold at a place with a craft fill its needs, then Done raises its level.
	static void Craft(GameRun g, string item, int n)
	{
		// Each copy is added and then sold as the last item in the list, so all n items go to the
		// sale.
		var it = (data_item_element)Resources.Load("SO/item/" + item, typeof(data_item_element));
		for (int i = 0; i < n; i++)
		{
			player.ins.inven.Add(it, null, false);
			player.ins.inven.Sell(player.ins.inven.item_list.Last(), null);
		}
		g.Wait(0.1f);
	}

	// The craft panels show with the sonar (rank 2) and a bottom page open, at a place with a craft or at the farm.
	static void AtCraft(GameRun g, string place)
	{
		Rank(g, 2);
		Sail(g, place);
		ui.ins.tab_bottom.Open_Page(0);
		g.Wait(0.5f);
	}

	[Fact]
	public void CraftLevelIsDoneOnceItsItemsAreIn()
	{
		using (var g = new GameRun())
		{
			AtCraft(g, "place_special_000");
			var craft = GameRun.Get<ui_bottom_sub_craft_craft>();
			Assert.True(craft.gameObject.activeInHierarchy);
			var element = player.ins.craft.Get_element("craft_farm_special_000");
			double cap = player.ins.farm.reward_time_max;
			Craft(g, "item_000", 2);
			// Two of the three items needed show as 67%, that is 2/3 rounded; Done is disabled,
			// and a forced click leaves the level at 0.
			Assert.Equal("67%", craft.text_rate.text);
			Assert.False(craft.button_done.interactable);
			g.Do(() => craft.Click_Done());
			Assert.Equal(0, (int)element.lv);
			// The third item completes the craft: Done raises the level to 1, empties the
			// collected items, and the rate starts over at 0%.
			Craft(g, "item_000", 1);
			Assert.True(craft.button_done.interactable);
			g.Do(() => craft.Click_Done());
			Assert.Equal(1, (int)element.lv);
			Assert.Empty(element.items.lists);
			Assert.Equal("0%", craft.text_rate.text);
			// Each craft level adds its mult (0.1) to the wheel's payout, and nothing to the farm.
			Assert.Equal(Spin(g) * 1.1, (double)player.ins.currency.mastery.num, 6);
			Assert.Equal(cap, player.ins.farm.reward_time_max);
			player.ins.Save();
			g.Start();
			// The craft level survives a save and a restart.
			Assert.Equal(1, (int)player.ins.craft.Get_element("craft_farm_special_000").lv);
		}
	}

	[Fact]
	public void FarmBuildingIsPickedCraftedSelectedAndClosed()
	{
		using (var g = new GameRun())
		{
			AtCraft(g, "place_farm_000");
			var list = GameRun.Get<ui_bottom_sub_craft_farm>();
			Assert.True(list.gameObject.activeInHierarchy);
			var gold = data.ins.farm.elements.First(e => e.name == "farm_gold_000");
			// Picking a farm building makes its craft the current one and opens the craft panel
			// with its translated info.
			g.Do(() => GameRun.Get<ui_bottom_sub_craft_farm_element>("farm_gold_000").Click());
			Assert.Equal(gold.craft, player.ins.farm.craft);
			var panel = GameRun.Get<ui_bottom_sub_craft_craft>();
			Assert.True(panel.gameObject.activeInHierarchy);
			Assert.Equal("info_craft_farm_gold_000".get_language(), panel.text_info.text);
			Assert.NotEqual("info_craft_farm_gold_000", panel.text_info.text);
			Assert.False(panel.button_farm_select.interactable);
			// Until that craft is done the building can't be selected: the button is off, and a
			// direct Set_selected leaves the gold slot empty.
			g.Do(() => player.ins.farm.Set_selected(gold));
			Assert.Null(player.ins.farm.selected[data_farm.Type.gold]);
			Craft(g, "item_000", 3);
			// Three items and Done finish the craft; selecting then fills the gold slot and clears
			// the current craft.
			g.Do(() => panel.Click_Done());
			Assert.True(panel.button_farm_select.interactable);
			g.Do(() => panel.Click_Farm_Select());
			Assert.Equal(gold, player.ins.farm.selected[data_farm.Type.gold]);
			Assert.Null(player.ins.farm.craft);
			// The building is picked again and saved with its craft open; Click_Farm_Close then
			// clears it.
			g.Do(() => GameRun.Get<ui_bottom_sub_craft_farm_element>("farm_gold_000").Click());
			player.ins.Save();
			g.Do(() => panel.Click_Farm_Close());
			Assert.Null(player.ins.farm.craft);
			g.Do(() => list.Click_Type((int)data_farm.Type.sub));
			Assert.True(GameRun.Get<ui_bottom_sub_craft_farm_element>("farm_sub_000").gameObject.activeInHierarchy);
			player.ins.Save();
			g.Start();
			Assert.Equal("farm_gold_000", player.ins.farm.selected[data_farm.Type.gold].name);
			Assert.Null(player.ins.farm.craft); // closed before the save
		}
	}

	[Fact]
	public void GoldFarmPaysForTheTimePassedUpToItsMaximum()
	{
		using (var g = new GameRun())
		{
			Sail(g, "place_farm_000");
			var farm = GameRun.Get<prefab_place_farm_000>();
			// Thirty seconds of farming pay no gold yet.
			player.ins.farm.time_gold = player.ins.time.passed - 30;
			g.Do(() => farm.Click_gold());
			Assert.Equal(0, (double)player.ins.currency.gold.num);
			double max = player.ins.farm.reward_time_max;
			// Moving the start back by max + 1000 s puts the farm past its maximum: the label
			// reads Max, and the harvest is capped at max seconds.
			player.ins.farm.time_gold = player.ins.time.passed - max - 1000;
			g.Wait(1.1f);
			Assert.Equal("Max", farm.text_gold_fill_left.text);
			Assert.True(farm.button_gold.interactable);
			// Get_gold of the best record, times the player's gold mult, the farm's base reward
			// mult and the capped seconds.
			double expect = data.ins.setting.Get_gold(player.ins.fish.bestRecord) * player.ins.status.gold_mult * data.ins.farm.reward_mult_base * max;
			g.Do(() => farm.Click_gold());
			Assert.Equal(expect, (double)player.ins.currency.gold.num, 6);
			Saw("alert_currency_get", data.ins.currecny.gold.toStringFormat(expect, true));
			// Harvesting restarts the farm clock at the current time, within 0.2 s.
			Assert.InRange((double)player.ins.farm.time_gold, player.ins.time.passed - 0.2, (double)player.ins.time.passed);
			// the farm island's amber level, bought at the island, adds 10% a level to the harvest
			Rank(g, 2);
			// With 10 amber added, the monument click and the agreement raise the farm island to
			// level 1.
			player.ins.currency.amber.Add(10);
			g.Do(() => GameRun.Get<prefab_place_monument>().OnClick());
			Agree(g, 0.1f);
			Assert.Equal(1, (int)player.ins.place.farm.lv);
			player.ins.farm.time_gold = player.ins.time.passed - max - 1000;
			g.Do(() => farm.Click_gold());
			// The gold already held is expect, and the capped harvest now pays 1.1 × expect, so
			// the total is 2.1 × expect.
			Assert.Equal(2.1 * expect, (double)player.ins.currency.gold.num, 3);
		}
	}

	[Fact]
	public void FarmPortalIsFreeOnACooldown()
	{
		using (var g = new GameRun())
		{
			var um = GameRun.Get<ui_map>();
			g.Do(() => cam.ins.Set_Mod());
			// In a new game the farm portal is not ready yet.
			g.Do(() => um.Click_Portal_Farm());
			Saw("alert_no_charge");
			player.ins.farm.time_portal = player.ins.time.passed - player.ins.farm.portal_time_cool;
			double mana = player.ins.currency.mana.num;
			g.Do(() => um.Click_Portal_Farm());
			Assert.Equal("warning_portal_farm".get_language(0), Warning);
			Agree(g);
			Assert.Equal(Place("place_farm_000"), ship.place_now);
			// The farm portal takes the ship to the farm without spending mana, and then it is
			// cooling down again.
			Assert.Equal(mana, (double)player.ins.currency.mana.num);
			Assert.False(player.ins.farm.portal_isReady);
			g.Do(() => um.Click_Portal_Farm());
			// At the farm the same-place alert comes, not the missing charge, so that check is
			// made first.
			Saw("alert_map_portal_same");
		}
	}

	[Fact]
	public void FarmSideButtonWorksOnlyWithSonarAtAnUpgradablePlace()
	{
		using (var g = new GameRun())
		{
			var side = GameRun.Get<ui_side_farm>();
			Rank(g, 1);
			Sail(g, "place_special_000");
			// At rank 1 the button is off at the wheel's place; with the second rank, and the
			// sonar it brings, it turns on.
			Assert.False(side.button.interactable);
			Rank(g, 1);
			Assert.True(side.button.interactable);
			// A press and release on the button open the inventory page with its craft panel.
			g.Do(() => { side.button.OnPointerDown(new PointerEventData(null)); side.button.OnPointerUp(new PointerEventData(null)); });
			Assert.True(GameRun.Get<ui_bottom_page_inven>().gameObject.activeSelf);
			Assert.True(GameRun.Get<ui_bottom_sub_craft>().panel_craft.activeSelf);
			Sail(g, "place_farm_000");
			// At the farm the button is off again.
			Assert.False(side.button.interactable);
		}
	}
}
