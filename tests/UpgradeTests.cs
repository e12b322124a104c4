/*
 * Covers the inventory, upgrades, skills, masteries, enhancements, amber places, the legend place,
 * relics and the currency exchange, all driven through a `GameRun`. Helpers wrap the shared calls:
 * `Said` captures the alert one handler raises, `Agree` confirms the open warning, `Tab` opens a
 * bottom page, and `SailTo` sets the rank and moves the ship so a place's screens exist. Statics
 * imported from `GameRun` (`Alert`, `Warning`, `Ranks`, `Learn`, `Place`) read and set the shared
 * game state. Expected numbers come from starting balances seen across the tests: 3 potions, 100
 * mana and no gold.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static GameRun;

/// Jobs 11-28: inventory and selling, upgrades, skills, masteries, enhance, amber places, legend, relics, exchange.
public class UpgradeTests
{
	/// <summary>
	/// One pointer event shared by every simulated press, since the handlers are only called
	/// directly.
	/// </summary>
	static readonly PointerEventData tap = new PointerEventData(null);

	// The alert a handler shows ("" when none).
	static string Said(GameRun g, Action handler)
	{
		// Cleared first so an alert left from an earlier step is not taken as this handler's.
		Alert = "";
		g.Do(handler);
		return Alert;
	}
	static string L(string key) { return stringFormat.get_language(key); }
	static void Agree(GameRun g) { g.Do(() => ui.ins.warning.Agree()); }
	/// <summary>
	/// Loads a ScriptableObject from under "SO/" in Resources.
	/// </summary>
	static T SO<T>(string path) where T : UnityEngine.Object { return Resources.Load<T>("SO/" + path); }
	static data_item_element Item(string name) { return SO<data_item_element>("item/" + name); }
	static player_currency_element Cur(string name) { return player.ins.currency.Get_dic(name); }
	static void Tab(GameRun g, int page) { g.Do(() => GameRun.Get<ui_global_tab>().Open_Page(page)); }

	[Fact]
	public void SellAnItemByTappingItsCell()
	{
		using (var g = new GameRun())
		{
			Tab(g, 6);
			// One single item and a stack of two of another item fill cells 0 and 1.
			g.Do(() => { player.ins.inven.Add(Item("item_000"), null, false); for (int i = 0; i < 2; i++) player.ins.inven.Add(Item("item_002"), null, false); });
			var cell = GameRun.Get<ui_bottom_page_inven_cell>("cell_0");
			// A down and up on the same cell sells it; the single item sells for 10 gold. The
			// stack counts as one slot, hence "1/" over the maximum.
			g.Do(() => { cell.OnPointerDown(tap); cell.OnPointerUp(tap); });
			Assert.Equal(10, (double)Cur("cur_gold").num);
			Assert.Equal("1/" + player.ins.inven.size_max, GameRun.Get<ui_bottom>().text_inven_size.text);
			// a stack shows its count and sells one copy at a time
			cell = GameRun.Get<ui_bottom_page_inven_cell>("cell_0");
			Assert.Equal("2", cell.text_num.text);
			g.Do(() => { cell.OnPointerDown(tap); cell.OnPointerUp(tap); });
			// A stack of one shows no count.
			Assert.Equal("", cell.text_num.text);
			Assert.Equal(new[] { Item("item_002") }, player.ins.inven.item_list_itemOnly);
			// a press that leaves the cell sells nothing; an empty cell neither
			g.Do(() => { cell.OnPointerDown(tap); cell.OnPointerExit(tap); cell.OnPointerUp(tap); });
			var empty = GameRun.Get<ui_bottom_page_inven_cell>("cell_1");
			g.Do(() => { empty.OnPointerDown(tap); empty.OnPointerUp(tap); });
			Assert.Single(player.ins.inven.item_list);
			// a full bag refuses more and shows its badge
			Assert.False(GameRun.Get<ui_bottom>().icon_invenFull.activeSelf);
			// Adding until `Add` returns false fills every slot, which lights the full badge.
			g.Do(() => { while (player.ins.inven.Add(Item("item_000"), null, false)) { } });
			Assert.True(GameRun.Get<ui_bottom>().icon_invenFull.activeSelf);
			Assert.Equal(player.ins.inven.size_max, player.ins.inven.item_list.Count);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void LongPressLocksAndUnlocksAnItemThatThenWontSell()
	{
		using (var g = new GameRun())
		{
			Tab(g, 6);
			g.Do(() => player.ins.inven.Add(Item("item_000"), null, false));
			var cell = GameRun.Get<ui_bottom_page_inven_cell>("cell_0");
			// Cleared so the lock alert raised during the hold can be seen.
			Alert = "";
			// Holding for 0.7 s, with time advancing inside `Do`, counts as a long press and locks
			// the item.
			g.Do(() => cell.OnPointerDown(tap), 0.7f);
			g.Do(() => cell.OnPointerUp(tap));
			Assert.Equal(L("alert_inven_locked"), Alert);
			Assert.True(cell.img_locked.gameObject.activeSelf);
			Assert.True(player.ins.inven.item_list[0].locked);
			// a locked item refuses to be sold
			Assert.Equal(L("alert_inven_locked"), Said(g, () => { cell.OnPointerDown(tap); cell.OnPointerUp(tap); }));
			Assert.Equal(0, (double)Cur("cur_gold").num);
			// A second long hold unlocks the item, alerting before any release.
			g.Do(() => cell.OnPointerDown(tap), 0.7f);
			Assert.Equal(L("alert_inven_unlocked"), Alert);
			Assert.False(player.ins.inven.item_list[0].locked);
		}
	}

	// A mastery level bought with mastery points.
	[Fact]
	public void BuyAnAutosellChargeForTwoPotions()
	{
		using (var g = new GameRun())
		{
			// Auto-move needs one level of its mastery before its side button opens the window.
			g.Do(() => { Learn("mastery_move", 1); GameRun.Get<ui_side_autoMove>().OnClick(); });
			var win = GameRun.Get<ui_win_autoMove>();
			Assert.True(win.gameObject.activeInHierarchy);
			// auto-sell opens at the second level of the charge pin
			g.Do(() => Learn("mastery_chargepin", 1));
			Assert.True(win.obj_autoSell_Disabled.activeSelf);
			g.Do(() => Learn("mastery_chargepin", 1));
			Assert.True(win.obj_autoSell.activeSelf);
			// The first autosell charge takes 2 of the 3 starting potions, leaving 1.
			g.Do(() => win.OnClick_Add_Autosell());
			Agree(g);
			Assert.Equal(1, (double)Cur("cur_potion").num);
			Assert.Equal(1, (double)Cur("cur_autosell").num);
			// a full bag sends auto-move to a harbor, where the charge sells every item
			g.Do(() => { while (player.ins.inven.Add(Item("item_000"), null, false)) { } });
			// Auto-move given 60 s with a full bag ends at a harbor, where one charge sells all
			// items at 10 gold each.
			g.Do(() => { win.toggle_gem.isOn = win.toggle_autoSell.isOn = true; win.OnClick_Start(); }, 60f);
			Assert.True(player.ins.ship.isHarbor);
			Assert.Empty(player.ins.inven.item_list);
			Assert.Equal(10 * player.ins.inven.size_max, (double)Cur("cur_gold").num);
			Assert.Equal(0, (double)Cur("cur_autosell").num);
			g.Do(() => Cur("cur_autosell").Add(1));
			// With one potion left, a fast charge costs more than is owned.
			Assert.Equal(L("alert_no_currency"), Said(g, () => win.OnClick_Add_Autosell_fast()));
			// Potions go back up to 3 and charges to their maximum, so the refusal is now for the
			// full charge count and the potions stay at 3.
			g.Do(() => { Cur("cur_potion").Add(2); Cur("cur_autosell").Add(Cur("cur_autosell").element.max); });
			Assert.Equal(L("alert_max_currency"), Said(g, () => win.OnClick_Add_Autosell_fast()));
			Assert.Equal(3, (double)Cur("cur_potion").num);
		}
	}

	[Fact]
	public void GiveAnItemToTheCraftOfThePlace()
	{
		using (var g = new GameRun())
		{
			// The craft place needs rank 2.
			SailTo(g, "place_special_000", 2);
			g.Do(() => { for (int i = 0; i < 2; i++) player.ins.inven.Add(Item("item_000"), null, false); });
			var row = GameRun.Get<ui_bottom_sub_craft_craft_element>();
			Assert.True(row.button.interactable);
			// One item goes to the craft at no gold cost, counted as 1 of the 3 needed.
			g.Do(() => row.Click());
			Assert.Single(player.ins.inven.item_list);
			Assert.Equal("1/3", GameRun.Get<ui_bottom_sub_craft_craft_element>().text_needOwn.text);
			Assert.Equal(0, (double)Cur("cur_gold").num);
		}
	}

	[Fact]
	public void UpgradeATurretWithGold()
	{
		using (var g = new GameRun())
		{
			Tab(g, 0);
			var button = GameRun.Get<ui_button_hold_manager>("button_turret_0");
			// The first press with no gold alerts instead of upgrading.
			Assert.Equal(L("alert_no_gold"), Said(g, () => { button.OnPointerDown(tap); button.OnPointerUp(tap); }));
			// The price of level 1 plus 1, so exactly 1 gold should remain after the upgrade to
			// level 2.
			double price = SO<data_setting>("setting").turret[0].gold_need(1);
			g.Do(() => Cur("cur_gold").Add(price + 1));
			g.Do(() => { button.OnPointerDown(tap); button.OnPointerUp(tap); });
			Assert.Equal(2, (int)player.ins.turret[0].lv);
			Assert.Equal(1, (double)Cur("cur_gold").num);
			player.ins.Save();
			// The saved JSON records the turret's new level.
			Assert.Equal(2, player.ins.json["turret"]["0"]["lv"].AsInt);
			// a turret locked by rank does nothing; one at the level cap says so
			g.Do(() => { Cur("cur_gold").Add(1e6); player.ins.turret[1].Upgrade(); });
			Assert.Equal(1, (int)player.ins.turret[1].lv);
			player.ins.turret[0].lv = player.ins.status.overLv_max_now();
			Assert.Equal(L("alert_lvMax"), Said(g, () => player.ins.turret[0].Upgrade()));
		}
	}

	[Fact]
	public void HoldingTheUpgradeButtonRepeatsOnlyWithFastUpgrade()
	{
		using (var g = new GameRun())
		{
			Tab(g, 0);
			g.Do(() => Cur("cur_gold").Add(1e6));
			var button = GameRun.Get<ui_button_hold_manager>("button_turret_0");
			// With fast upgrade off, holding for 1 s only alerts a hint to turn it on.
			addon.ins.setting.Set("fast_upgrade", 0);
			Alert = "";
			g.Do(() => button.OnPointerDown(tap), 1f);
			Assert.Equal(L("alert_turn_fastupgrade_on"), Alert);
			g.Do(() => button.OnPointerUp(tap));
			Assert.Equal(2, (int)player.ins.turret[0].lv); // the release still clicks once
			addon.ins.setting.Set("fast_upgrade", 1);
			// With fast upgrade on, a 2 s hold repeats the upgrade several times.
			g.Do(() => button.OnPointerDown(tap), 2f);
			g.Do(() => button.OnPointerUp(tap));
			Assert.True(player.ins.turret[0].lv > 5);
		}
	}

	[Fact]
	public void UpgradeTheRodAndLevelThePet()
	{
		using (var g = new GameRun())
		{
			Tab(g, 0);
			var button = GameRun.Get<ui_button_pressing>("button_rod");
			var badge = GameRun.Get<ui_bottom_button_gold>().img_noice.gameObject;
			Assert.Equal(L("alert_no_gold"), Said(g, () => { button.OnPointerDown(tap); button.OnPointerUp(tap); }));
			Assert.False(badge.activeSelf);
			double before = player.ins.character.dps_character;
			// Refreshing the UI after adding exactly the rod price lights the gold page's badge;
			// buying then leaves 0 gold and raises the character's damage per second.
			g.Do(() => { Cur("cur_gold").Add(player.ins.character.rod_gold_need); Refresher.UI.Invoke(); });
			Assert.True(badge.activeSelf);
			g.Do(() => { button.OnPointerDown(tap); button.OnPointerUp(tap); });
			Assert.Equal(1, (int)player.ins.character.rod_lv);
			Assert.Equal(0, (double)Cur("cur_gold").num);
			Assert.True(player.ins.character.dps_character > before);
			var pet = GameRun.Get<ui_bottom_page_gold_pet>();
			// Exactly one level's worth of experience raises the pet to level 2.
			g.Do(() => player.ins.character.Add_Exp(player.ins.pet.exp_need));
			Assert.Equal(2, (int)player.ins.pet.lv);
			Assert.Equal("<quad class=\"lv\"> 2", pet.text_pet_lv.text);
		}
	}

	// Seconds the line waits for a bite: a touch wakes the fisher, a press and release casts.
	static float BiteWait(GameRun g)
	{
		var touch = GameRun.Get<game_input_touch>();
		// Up to 400 steps: taps while the fisher sleeps or idles, otherwise waits 0.03 s, until
		// the line is waiting.
		for (int i = 0; i < 400 && game.ins.state_now != game.state.wait; i++)
			if (game.ins.state_now == game.state.sleep || game.ins.state_now == game.state.idle) g.Do(() => { touch.OnPointerDown(tap); touch.OnPointerUp(tap); });
			else g.Wait(0.03f);
		float start = Time.time;
		// Measures time spent in the wait state, capped at 200 steps of 0.03 s, so about 6 s.
		for (int i = 0; i < 200 && game.ins.state_now == game.state.wait; i++) g.Wait(0.03f);
		return Time.time - start;
	}

	[Fact]
	public void ChargeASkillWithManaAndPotionsWhenShort()
	{
		using (var g = new GameRun())
		{
			Tab(g, 1);
			var card = GameRun.Get<ui_bottom_page_skill_element>("skill_fish");
			// A mana charge costs 20 of the 100 mana and sets the skill's timer to about 30 s.
			g.Do(() => card.Click_mana());
			Agree(g);
			Assert.Equal(80, (double)Cur("cur_mana").num, 0);
			Assert.InRange((double)player.ins.skill.dic[card.mySkill].time_now, 30, 31.5);
			Assert.NotEqual("", card.text_time_left.text);
			// mana short: the shortfall is bought with potions (ceil(15/50) = 1)
			g.Do(() => { Cur("cur_mana").Use(Cur("cur_mana").num - 5); card.Click_mana_fast(); });
			Assert.Equal(2, (double)Cur("cur_potion").num);
			Assert.Equal(35, (double)Cur("cur_mana").num, 0);
			g.Do(() => { Cur("cur_mana").Use(Cur("cur_mana").num); Cur("cur_potion").Use(2); });
			Assert.Equal(L("alert_no_potion"), Said(g, () => card.Click_mana_fast()));
			// A timer of 86401 is expected to be past the limit, so charging is refused.
			player.ins.skill.dic[card.mySkill].time_now = 86401;
			Assert.Equal(L("alert_skill_max"), Said(g, () => card.Click_mana_fast()));
			// the card of a skill above the rank is greyed out
			Assert.True(GameRun.Get<ui_bottom_page_skill_element>("skill_speed").panel_disabled.activeSelf);
			// while the Fish finder runs the line waits half as long for a bite (2 to 4 s without it)
			for (int i = 0; i < 3; i++) Assert.InRange(BiteWait(g), 1f, 2.04f);
			player.ins.skill.dic[card.mySkill].time_now = 0;
			for (int i = 0; i < 3; i++) Assert.InRange(BiteWait(g), 2f, 4.04f);
		}
	}

	[Fact]
	public void SkillAutoChargeNeedsItsMasteryAndThenRecharges()
	{
		using (var g = new GameRun())
		{
			Tab(g, 1);
			var card = GameRun.Get<ui_bottom_page_skill_element>("skill_fish");
			// The auto toggle stays off until its mastery is owned.
			g.Do(() => card.Click_auto());
			Assert.False(player.ins.skill.dic[card.mySkill].auto_enabled);
			g.Do(() => { player.ins.mastery.dic["mastery_skill_auto"] = 1; card.Click_auto(); });
			Assert.True(card.img_auto_enabled.gameObject.activeSelf);
			// full mana goes into the auto skill at once
			Assert.True(player.ins.skill.dic[card.mySkill].time_now > 0);
			Assert.True(Cur("cur_mana").num < 100);
		}
	}

	[Fact]
	public void SkillBoostTogglesWithACooldown()
	{
		using (var g = new GameRun())
		{
			Tab(g, 1);
			var card = GameRun.Get<ui_bottom_page_skill_element>("skill_fish");
			// The boost toggle needs its mastery; turning it on changes the card's info text.
			g.Do(() => card.Click_boost());
			Assert.False(player.ins.skill.dic[card.mySkill].boost_enabled);
			string before = card.text_info.text;
			g.Do(() => { player.ins.mastery.dic["mastery_skill_boost"] = 1; card.Click_boost(); });
			Assert.True(card.img_boost_enabled.gameObject.activeSelf);
			Assert.NotEqual(before, card.text_info.text);
			// Switching it off again within the cooldown is refused; after 30 s it switches off.
			Assert.Equal(L("alert_skill_boost_notyet"), Said(g, () => card.Click_boost()));
			g.Wait(30f);
			g.Do(() => card.Click_boost());
			Assert.False(player.ins.skill.dic[card.mySkill].boost_enabled);
		}
	}

	[Fact]
	public void DrinkAPotionForMana()
	{
		using (var g = new GameRun())
		{
			Tab(g, 1);
			var page = GameRun.Get<ui_bottom_page_skill>();
			// At full mana a potion is refused after confirmation.
			g.Do(() => page.Click_PotionUse());
			Agree(g);
			Assert.Equal(L("alert_max_mana"), Alert);
			// 100 - 60 = 40 mana, and one potion adds 50, giving 90 with 2 potions left.
			g.Do(() => { Cur("cur_mana").Use(60); page.Click_PotionUse(); });
			Agree(g);
			Assert.Equal(2, (double)Cur("cur_potion").num);
			Assert.Equal(90, (double)Cur("cur_mana").num, 0);
			g.Do(() => Cur("cur_potion").Use(2));
			Assert.Equal(L("alert_no_potion"), Said(g, () => page.Click_PotionUse()));
		}
	}

	[Fact]
	public void LearnAndUpgradeAMastery()
	{
		using (var g = new GameRun())
		{
			Tab(g, 3);
			// Show-all lists masteries above the rank, whose cells alert the rank they need (2).
			g.Do(() => { GameRun.Get<ui_bottom_page_mastery>().toggle_showAll.isOn = true; GameRun.Get<ui_bottom_page_mastery>().OnClick_Toggle(); });
			Assert.Equal(stringFormat.get_language("alert_mastery_notyet", 2),
				Said(g, () => GameRun.Get<ui_bottom_page_mastery_cell>("mastery_skill_boost").OnClick()));
			g.Do(() => Ranks(2));
			g.Do(() => GameRun.Get<ui_bottom_page_mastery_cell>("mastery_skill_boost").OnClick());
			var win = GameRun.Get<ui_win_mastery>();
			g.Do(() => win.OnClick_upgrade());
			Agree(g);
			Assert.Equal(L("alert_no_currency"), Alert);
			// Levels cost 1, 2 and 3 points, so 6 points buy all three; the price then shows "2",
			// and at 3/3 the upgrade button hides.
			g.Do(() => { Cur("cur_mastery").Add(6); win.OnClick_upgrade(); });
			Agree(g);
			Assert.Equal(1, (int)player.ins.mastery.dic["mastery_skill_boost"]);
			Assert.Equal("2", win.text_price.text);
			for (int i = 0; i < 2; i++) { g.Do(() => win.OnClick_upgrade()); Agree(g); }
			Assert.Equal(0, (double)Cur("cur_mastery").num);
			Assert.False(win.button_upgrade.gameObject.activeSelf);
			Assert.Equal("<green>LV</green> 3/3", GameRun.Get<ui_bottom_page_mastery_cell>("mastery_skill_boost").text_lv.text);
		}
	}

	// The gold farm's full harvest, taken at the farm island.
	static double Harvest(GameRun g)
	{
		// Sails to the farm only if the ship is not already there, with rank 0.
		if (!player.ins.ship.isPlace(Place("place_farm_000"))) SailTo(g, "place_farm_000", 0);
		// Moves the farm's last harvest time back past its maximum reward time, with 1000 more, so
		// the harvest is always full.
		player.ins.farm.time_gold = player.ins.time.passed - player.ins.farm.reward_time_max - 1000;
		double gold = Cur("cur_gold").num;
		g.Do(() => GameRun.Get<prefab_place_farm_000>().Click_gold());
		return Cur("cur_gold").num - gold;
	}

	[Fact]
	public void UpgradeADimensionEnhanceStatUpToTheRankCap()
	{
		using (var g = new GameRun())
		{
			double before = Harvest(g);
			Tab(g, 5);
			var cell = GameRun.Get<ui_bottom_page_dimension_cell>("enhance_gold");
			Assert.Equal(L("alert_no_currency"), Said(g, () => cell.OnClick_Upgrade()));
			// Levels cost 2, 4, 8, 16 and 32, 62 in all, which buys exactly five levels.
			g.Do(() => Cur("cur_dimension").Add(2 + 4 + 8 + 16 + 32));
			for (int i = 0; i < 5; i++) g.Do(() => GameRun.Get<ui_bottom_page_dimension_cell>("enhance_gold").OnClick_Upgrade());
			Assert.Equal(5, (int)player.ins.enhance.Get_element("enhance_gold").lv);
			Assert.Equal(0, (double)Cur("cur_dimension").num);
			cell = GameRun.Get<ui_bottom_page_dimension_cell>("enhance_gold");
			// Beyond level 5 the cell needs rank 3, so its button is disabled and its label shows
			// the rank needed.
			Assert.False(cell.button_upgrade.interactable);
			Assert.Contains(stringFormat.need_rank(3, cell.text_upgrade.fontSize), cell.text_upgrade.text);
			// the gold stat, 10% a level, raises gold gains
			Assert.Equal(1.5 * before, Harvest(g), 3);
		}
	}

	static void SailTo(GameRun g, string place, int rank)
	{
		Tab(g, 2);
		// The rank is set before sailing so the place can be reached.
		Ranks(rank);
		g.SailTo(place);
	}

	[Fact]
	public void UpgradeAMonumentWithAmberAndRefundALevel()
	{
		using (var g = new GameRun())
		{
			SailTo(g, "place_monument_000", 3);
			var mon = GameRun.Get<prefab_place_monument>();
			g.Do(() => mon.OnClick());
			Agree(g);
			Assert.Equal(L("alert_no_currency"), Alert);
			// 300 amber buys two levels, priced 100 and 200.
			g.Do(() => Cur("cur_amber").Add(300));
			for (int i = 0; i < 2; i++) { g.Do(() => mon.OnClick()); Agree(g); }
			var lv = player.ins.place.dic["place_monument_000"];
			Assert.Equal(2, (int)lv.lv);
			Assert.Equal(0, (double)Cur("cur_amber").num);
			Assert.Equal("2", mon.text_lv.text);
			// job 24: the amber page gives back half the price of the last level
			Tab(g, 4);
			var cell = GameRun.Get<ui_bottom_page_amber_cell>("place_monument_000");
			Assert.True(cell.button_refund.gameObject.activeSelf);
			// Each refund takes one level back and returns half its price: 100 for level 2, then
			// 50 for level 1, so 150 in all, after which the button hides.
			g.Do(() => cell.Click_Refund());
			Agree(g);
			Assert.Equal(1, (int)lv.lv);
			Assert.Equal(100, (double)Cur("cur_amber").num);
			g.Do(() => cell.Click_Refund());
			Agree(g);
			Assert.Equal(150, (double)Cur("cur_amber").num);
			Assert.False(cell.button_refund.gameObject.activeSelf);
			// at the rank's cap the monument refuses
			lv.lv = 5;
			Assert.Equal(L("alert_place_upgrade_fail"), Said(g, () => mon.OnClick()));
			// its five levels raise gold, exp and balloon rewards by a quarter
			double with = Harvest(g);
			lv.lv = 0;
			// The same full harvest is 1.25 times larger with five levels than with none.
			Assert.Equal(with, 1.25 * Harvest(g), 3);
		}
	}

	[Fact]
	public void UpgradeTheLegendPlaceAndTheOneOffLegendUpgrade()
	{
		using (var g = new GameRun())
		{
			var side = GameRun.Get<ui_side_legend>();
			Assert.Equal(L("alert_legend_notyet"), Said(g, () => side.Click()));
			// a full trace reveals a legend place; the side button offers to sail there
			g.Do(() => { Ranks(3); Cur("cur_trace").Add(10); }, 2f);
			data_place_element legend = player.ins.place.place_legend;
			Assert.Equal(data_place.Type.legend, legend.type);
			// The side button now offers to sail there, and 60 s is allowed for the trip.
			g.Do(() => side.Click());
			Agree(g);
			g.Wait(60f);
			Assert.True(player.ins.ship.isPlace(legend));
			var place = GameRun.Get<prefab_place_legend>();
			g.Do(() => { Cur("cur_essence").Add(10); place.OnClick(); });
			Agree(g);
			Assert.Equal(0, (int)player.ins.place.Get_dic(legend).lv); // the animation runs first
			// Each `Set_Mod()` call switches the view; the level is only granted once the
			// animation has finished after returning.
			g.Do(() => cam.ins.Set_Mod(), 1f); // the map's view halts it; back from the map it plays again
			g.Do(() => cam.ins.Set_Mod(), 4.1f);
			Assert.Equal(1, (int)player.ins.place.Get_dic(legend).lv);
			Assert.Equal(0, (double)Cur("cur_essence").num);
			// at the cap (level 8 or more) the one-off upgrade costs 250 essence
			player.ins.place.Get_dic(legend).lv = legend.upgrade_manager.lv_max_now;
			Assert.Equal(L("alert_no_currency"), Said(g, () => place.OnClick()));
			// With 300 essence the side button buys the one-off upgrade for 250, leaving 50.
			g.Do(() => { Cur("cur_essence").Add(300); side.Click(); });
			Assert.True(player.ins.place.place_legend_upgrade);
			Assert.Equal(50, (double)Cur("cur_essence").num);
			Assert.True(place.obj_legend_upgrade.activeSelf);
		}
	}

	[Fact]
	public void BuyRandomRelicsForGemsAtTheirPlace()
	{
		using (var g = new GameRun())
		{
			SailTo(g, "place_special_003", 1);
			var sub = GameRun.Get<ui_bottom_sub_relic>();
			Assert.True(sub.panel.activeSelf);
			Assert.Equal(L("alert_no_currency"), Said(g, () => sub.OnClick_random_withWarn()));
			// One random purchase costs 300 of the 350 gems.
			g.Do(() => { Cur("cur_gem").Add(350); sub.OnClick_random_withWarn(); });
			Agree(g);
			Assert.Equal(50, (double)Cur("cur_gem").num);
			// 10 points over the relics: each level took 2, 3, 5 ... points
			Assert.Equal(10, player.ins.relic.list.Sum(r => (int)r.num + Enumerable.Range(0, r.lv).Sum(l => r.element.Get_needNum(l))));
		}
	}

	[Fact]
	public void UpgradeARelicWithItems()
	{
		using (var g = new GameRun())
		{
			SailTo(g, "place_special_003", 1);
			var cell = GameRun.Get<ui_bottom_sub_relic_cell>("relic_005");
			Assert.Equal(L("alert_no_currency"), Said(g, () => cell.OnClick()));
			// Three items are expected to raise the relic to level 1, with one item counted toward
			// the next level.
			g.Do(() => { for (int i = 0; i < 3; i++) player.ins.inven.Add(Item("item_003"), null, false); });
			Assert.True(cell.obj_hasItems.activeSelf);
			for (int i = 0; i < 3; i++) g.Do(() => cell.OnClick());
			var relic = player.ins.relic.Get_element(cell.element);
			Assert.Equal(1, (int)relic.lv);
			Assert.Equal(1, (int)relic.num);
			Assert.Empty(player.ins.inven.item_list);
		}
	}

	[Fact]
	public void ExchangeOneCurrencyForAnother()
	{
		using (var g = new GameRun())
		{
			var ex = GameRun.Get<ui_currency_exchange>();
			// The warning names the source and target amounts before anything moves.
			g.Do(() => ex.Click_Button());
			Assert.Equal("warning_buy_simple".get_language(ex.currency_from.toStringFormat(true), ex.currency_target.toStringFormat(true)),
				Warning);
			Agree(g);
			Assert.Equal(L("alert_no_currency"), Alert);
			// 25 gems become 15 and potions go from 3 to 4, so one exchange trades 10 gems for 1
			// potion.
			g.Do(() => { Cur("cur_gem").Add(25); ex.Click_Button(); });
			Agree(g);
			Assert.Equal(15, (double)Cur("cur_gem").num);
			Assert.Equal(4, (double)Cur("cur_potion").num);
			// a full target refuses the exchange and keeps the source
			g.Do(() => { Cur("cur_potion").Add(99); ex.Click_Button(); });
			Agree(g);
			Assert.Equal(L("alert_max"), Alert);
			Assert.Equal(15, (double)Cur("cur_gem").num);
		}
	}
}
