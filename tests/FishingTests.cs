using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class FishingTests
{
	static void Touch(GameRun g, float hold, int id = 0)
	{
		var t = GameRun.Get<game_input_touch>();
		var e = new PointerEventData(null) { pointerId = id };
		g.Do(() => t.OnPointerDown(e), hold);
		g.Do(() => t.OnPointerUp(e), 0.02f);
	}

	static void WaitFor(GameRun g, game.state s, float max = 10f)
	{
		for (float t = 0; t < max && game.ins.state_now != s; t += 0.05f) g.Wait(0.05f);
		Assert.Equal(s, game.ins.state_now);
	}

	// The first touch starts the game and wakes the character; a press held that long casts.
	static void Cast(GameRun g, float hold)
	{
		if (game.ins.state_now == game.state.sleep) { Touch(g, 0.1f); WaitFor(g, game.state.idle); }
		Touch(g, hold);
		WaitFor(g, game.state.found);
	}

	// A press at the bite starts the fight.
	static void StartFight(GameRun g)
	{
		Touch(g, 0.05f);
		WaitFor(g, game.state.fight);
	}

	// Taps until the fight ends or `taps` run out.
	static void Fight(GameRun g, int taps = 200)
	{
		StartFight(g);
		for (int i = 0; i < taps && game.ins.state_now == game.state.fight; i++) Touch(g, 0.1f);
		WaitFor(g, game.state.fightDone, 60f);
		WaitFor(g, game.state.done);
	}

	static data_fish_element Fish(string n) { return data.ins.fish.dic[n]; }

	[Fact]
	public void CastFightAndCatchPaysAndRecordsTheFish()
	{
		using (var g = new GameRun())
		{
			player.ins.character.Add_Exp(player.ins.character.exp_need - 0.5f);
			// A short charge keeps the fish at the rank's lowest level.
			Cast(g, 0.1f);
			data_fish_element f = game.ins.fish.fish;
			Assert.Equal(1, game.ins.fish.lv);
			Fight(g);
			Assert.True(game.ins.success);
			Assert.Equal(data.ins.setting.Get_gold(1), (double)player.ins.currency.gold.num, 3);
			Assert.Equal(1, (int)player.ins.fish.dic[f]);
			Assert.Equal(1, player.ins.record.Get_num("record_fish"));
			Assert.Equal(2, (int)player.ins.character.lv);
			// The level-up first, then the new fish.
			Assert.Equal("2", GameRun.Get<ui_popup_lv>().text_lv.text);
			g.Do(() => ui.ins.popup.Next());
			var pf = GameRun.Get<ui_popup_fish>();
			Assert.True(pf.gameObject.activeSelf);
			Assert.Equal(stringFormat.get_language(f.name), pf.text_name.text);
			Assert.True(pf.img_new.activeSelf);
			// The line is cast again by itself with the same charge.
			WaitFor(g, game.state.found);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void FullChargeAtTheRankFieldBringsItsBossWhoseCatchRaisesTheRank()
	{
		using (var g = new GameRun())
		{
			player.ins.character.Add_Exp(1e6f);
			g.SailTo("place_field_000");
			Cast(g, 2.1f);
			Assert.Equal(Fish("fish_boss_000"), game.ins.fish.fish);
			Assert.Equal(data.ins.setting.Get_lvMax(0), game.ins.fish.lv);
			Fight(g);
			Assert.Equal(1, (int)player.ins.character.rank);
			// Behind the new fish and the quests the rank opens.
			var pr = GameRun.Get<ui_popup_rank>();
			for (int i = 0; i < 5 && !pr.gameObject.activeSelf; i++) g.Do(() => ui.ins.popup.Next());
			Assert.True(pr.gameObject.activeSelf);
			Assert.Equal("1", pr.text_rank.text);
			// Then each tutorial the rank unlocks, one after the other.
			var tu = GameRun.Get<ui_popup_tutorial>();
			foreach (var t in new[] { "tutorial_mastery", "tutorial_special_000" })
			{
				g.Do(() => ui.ins.popup.Next());
				Assert.Equal(t.get_language(), tu.text_title.text);
			}
			// The boss of a passed rank no longer bites: the field's ready charge brings its rare fish.
			WaitFor(g, game.state.found);
			Assert.Equal(Fish("fish_rare_000"), game.ins.fish.fish);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void FastTapsStirTheRampageFromRankOne()
	{
		using (var g = new GameRun())
		{
			// A player's pace: down and up a frame each, 15 taps a second. At rank 0 they stir nothing.
			Cast(g, 0.1f);
			StartFight(g);
			for (int i = 0; i < 200 && game.ins.state_now == game.state.fight; i++) Touch(g, 0f);
			Assert.True(game.ins.success);
			Assert.Equal(0, (int)game.ins.character.rampage_lv);
			GameRun.Ranks(1);
			// The line is cast again by itself; ten taps a second stir the rampage.
			WaitFor(g, game.state.found, 15f);
			StartFight(g);
			for (int i = 0; i < 12; i++) Touch(g, 0f);
			Assert.Equal(1, (int)game.ins.character.rampage_lv);
			Assert.Equal("1", GameRun.Get<ui_center_rampage>().text_rampage.text);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void AnUnansweredBiteOrALostFightPaysNothing()
	{
		using (var g = new GameRun())
		{
			// A third finger, or a touch that closes an open bottom page, neither wakes nor charges.
			Touch(g, 0.1f, 2);
			g.Do(() => ui.ins.tab_bottom.Open_Page(0));
			Assert.Equal(0, ui.ins.tab_bottom.page_opened);
			Touch(g, 0.1f);
			Assert.Equal(-1, ui.ins.tab_bottom.page_opened);
			Assert.Equal(game.state.sleep, game.ins.state_now);
			Cast(g, 0.1f);
			Assert.Equal(1, game.ins.helper.stat_charge_low);
			// No press at the bite: the fish escapes.
			WaitFor(g, game.state.initiate);
			Assert.True(game.ins.auto);
			Assert.False(game.ins.success);
			Assert.Equal(1, game.ins.helper.stat_autoFail);
			// A fight without taps runs out of time.
			WaitFor(g, game.state.found);
			data_fish_element f = game.ins.fish.fish;
			Fight(g, 0);
			Assert.False(game.ins.success);
			Assert.Equal(1, game.ins.helper.stat_hard);
			Assert.Equal(0, (double)player.ins.currency.gold.num);
			Assert.Equal(0, (int)player.ins.fish.dic[f]);
			Assert.Equal(0, player.ins.record.Get_num("record_fish"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void ThePinnedLevelCapsTheFishOfAFullCharge()
	{
		using (var g = new GameRun())
		{
			var pin = GameRun.Get<ui_center_pin>();
			Assert.False(pin.slider_pin.gameObject.activeSelf);
			GameRun.Learn("mastery_chargepin", 1);
			g.Wait(0.1f);
			Assert.True(pin.slider_pin.gameObject.activeSelf);
			// One tap, then another too late: no field. A double tap opens it with the rank's top level.
			g.Do(() => pin.Click_Test(), 0.3f);
			g.Do(() => pin.Click_Test());
			Assert.False(pin.input_lv.isFocused);
			g.Do(() => pin.Click_Test());
			Assert.True(pin.input_lv.isFocused);
			Assert.Equal("10", pin.input_lv.text);
			foreach (var (typed, lv) in new[] { ("abc", 10), ("99", 10), ("5", 5) })
			{
				pin.input_lv.text = typed;
				g.Do(() => pin.Input_finished());
				Assert.Equal(lv.ToString(), pin.text_lv.text);
			}
			// The slider moves the pin only while dragged.
			g.Do(() => { pin.slider_pin.value = 3; pin.Slider_Changed(); });
			Assert.Equal("5", pin.text_lv.text);
			g.Do(() => { pin.Pointer_Down(); pin.slider_pin.value = 3; pin.Slider_Changed(); pin.Pointer_Up(); });
			Assert.Equal("3", pin.text_lv.text);
			Cast(g, 2.1f);
			Assert.InRange(game.ins.fish.lv, 1, 3);
			// Not while the line is out.
			Assert.False(pin.slider_pin.interactable);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void CancelReelsInTheLineOnlyWhileItWaits()
	{
		using (var g = new GameRun())
		{
			var cancel = GameRun.Get<ui_side_cancel>();
			g.Wait(0.1f);
			Assert.False(cancel.button_cancel.interactable);
			Cast(g, 0.1f);
			Assert.True(cancel.button_cancel.interactable);
			g.Do(() => cancel.OnClick());
			Assert.Equal(game.state.idle, game.ins.state_now);
			Assert.Null(game.ins.fish.fish);
			Assert.False(cancel.button_cancel.interactable);
			// The line stays in: no new cast, no catch.
			g.Wait(8f);
			Assert.Equal(game.state.idle, game.ins.state_now);
			Assert.Equal(0, player.ins.record.Get_num("record_fish"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void TheLegendPaysAmberAndAnAdWatchedInTimeDoublesIt()
	{
		using (var g = new GameRun())
		{
			// A full trace reveals the legend's place.
			player.ins.currency.trace.Add(player.ins.currency.trace.element.max);
			g.Wait(1.1f);
			Assert.NotNull(player.ins.place.place_legend);
			g.SailTo(player.ins.place.place_legend.name);
			Cast(g, 0.5f);
			Assert.Equal(data_fish.Type.legend, game.ins.fish.fish.type);
			Fight(g, 30);
			Assert.True(game.ins.success);
			double amber = game.ins.fish_legend.amber_num;
			Assert.True(amber > 0);
			Assert.Equal(amber, (double)player.ins.currency.amber.num, 6);
			Assert.Null(player.ins.place.place_legend);
			var pl = GameRun.Get<ui_popup_legend>();
			Assert.True(pl.gameObject.activeSelf);
			Assert.Equal(stringFormat.get_language("popup_legend_amber", stringFormat.bigNum_toString(amber)), pl.text_popup_legend_amber.text);
			g.Do(() => pl.Click());
			Assert.Equal(2 * amber, (double)player.ins.currency.amber.num, 6);
			// The bonus is taken once; the popup closes.
			Assert.False(pl.gameObject.activeSelf);
			g.Do(() => pl.Click());
			Assert.Equal(2 * amber, (double)player.ins.currency.amber.num, 6);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void AutoMasteryCatchesKnownFishAndAutoFightFightsNewOnes()
	{
		using (var g = new GameRun())
		{
			var side = GameRun.Get<ui_side_autoFight>();
			g.Do(() => side.OnClick());
			Assert.False(game.ins.character.autofight);
			Assert.False(side.button_cancel.gameObject.activeSelf);
			GameRun.Learn("mastery_auto", 1);
			// A fish already caught at this level is caught at once without a press.
			bool autoCaught = false;
			for (int i = 0; i < 6 && !autoCaught; i++)
			{
				Cast(g, 0.1f);
				if (player.ins.fish.dic[game.ins.fish.fish] < game.ins.fish.lv) { Fight(g); continue; }
				WaitFor(g, game.state.fightDone);
				Assert.True(game.ins.auto && game.ins.success);
				autoCaught = true;
			}
			Assert.True(autoCaught);
			GameRun.Learn("mastery_auto", 5);
			g.Do(() => side.OnClick());
			Assert.True(game.ins.character.autofight);
			Assert.True(side.button_cancel.gameObject.activeSelf);
			Assert.True(side.obj_Enabled.activeSelf);
			// A fish never caught at its level starts its fight by itself, the turrets striking.
			g.Do(() => game.ins.Force_Idle());
			Cast(g, 2.1f);
			Assert.True(player.ins.fish.dic[game.ins.fish.fish] < game.ins.fish.lv);
			WaitFor(g, game.state.fight);
			Assert.False(game.ins.auto);
			double life = game.ins.life_left;
			g.Wait(2f);
			Assert.True(game.ins.life_left < life);
			g.Do(() => side.OnClick());
			Assert.False(game.ins.character.autofight);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void TheEndlessFishPaysEachMilestoneOnce()
	{
		using (var g = new GameRun())
		{
			var inf = (data_fish_infinite_element)Fish("fish_infinite_000");
			player.ins.character.Add_Exp(1e6f);
			GameRun.Ranks(2);
			g.SailTo("place_field_000");
			double gem = player.ins.currency.gem.num;
			Cast(g, 2.1f);
			Assert.Equal(inf, game.ins.fish.fish);
			Fight(g);
			Assert.True(game.ins.success);
			int lv = game.ins.fish_infinite.lv_now;
			Assert.True(lv >= 10);
			Assert.Equal(lv, (int)player.ins.fish.dic[inf]);
			Assert.Equal(gem + 10, (double)player.ins.currency.gem.num);
			Assert.Equal(lv >= 30, player.ins.skin.list.Contains(inf.reward_list[1].reward));
			var pi = GameRun.Get<ui_popup_infinite>();
			for (int i = 0; i < 10 && !pi.gameObject.activeSelf; i++) g.Do(() => ui.ins.popup.Next());
			g.Wait(3f);
			Assert.Equal(lv.ToString(), pi.text_lv.text);
			// A weaker catch passes no new milestone.
			WaitFor(g, game.state.found);
			Fight(g, 3);
			Assert.Equal(gem + 10, (double)player.ins.currency.gem.num);
			Assert.Equal(lv, (int)player.ins.fish.dic[inf]);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void Boss039LegTapsCancelItsAttackAndALandedOneCostsFightTime()
	{
		using (var g = new GameRun())
		{
			player.ins.character.Add_Exp(1e6f);
			GameRun.Ranks(1);
			g.SailTo("place_field_001");
			Cast(g, 2.1f);
			Assert.Equal(Fish("fish_boss_001"), game.ins.fish.fish);
			StartFight(g);
			var boss = GameRun.Get<prefab_fish_boss_039_manager>();
			System.Func<bool> attacking = () => boss.leftLegTouchbox.activeSelf || boss.rightLegTouchbox.activeSelf;
			Assert.False(attacking() || boss.UILeftAttackWarning.gameObject.activeSelf || boss.UIRightAttackWarning.gameObject.activeSelf);
			// An attack comes by itself and lights a leg; enough taps on that leg cancel it, and it costs nothing.
			for (int i = 0; i < 100 && !attacking(); i++) g.Wait(0.1f);
			bool left = boss.leftLegTouchbox.activeSelf;
			Assert.True((left ? boss.UILeftAttackWarning : boss.UIRightAttackWarning).gameObject.activeSelf);
			float time = game.ins.time_left, start = Time.time;
			for (int i = 0; i < boss.attackCancelTouchCount; i++)
			{
				Assert.True(attacking());
				g.Do(() => (left ? boss.leftLegTouchbox : boss.rightLegTouchbox).GetComponent<EventTrigger>().OnPointerDown(new PointerEventData(null)));
			}
			Assert.False(attacking() || boss.UILeftAttackWarning.gameObject.activeSelf || boss.UIRightAttackWarning.gameObject.activeSelf);
			g.Wait(4f);
			Assert.Equal(time - (Time.time - start), game.ins.time_left, 1);
			// The next one, left alone, lands and takes its time off the fight.
			for (int i = 0; i < 100 && !attacking(); i++) g.Wait(0.1f);
			time = game.ins.time_left; start = Time.time;
			for (int i = 0; i < 100 && attacking(); i++) g.Wait(0.1f);
			Assert.Equal(time - (Time.time - start) - boss.timeDecreaseAmountWhenAttacked, game.ins.time_left, 1);
			Assert.Equal(game.state.fight, game.ins.state_now);
			g.Wait(0.1f);
			Assert.Empty(g.Errors);
		}
	}

	static System.Collections.Generic.List<MonoBehaviour> Projectiles()
	{
		return Object.FindObjectsOfType<MonoBehaviour>().Where(m => m is prefab_fish_legend_essence_prj || m is prefab_fish_legend_mermaid_prj).ToList();
	}

	[Fact]
	public void LegendProjectilesTappedAreHarmlessAndEachMissCostsASecond()
	{
		using (var g = new GameRun())
		{
			player.ins.currency.trace.Add(player.ins.currency.trace.element.max);
			g.Wait(1.1f);
			g.SailTo(player.ins.place.place_legend.name);
			Cast(g, 0.5f);
			StartFight(g);
			var essence = anim.ins.fish.prefab.GetComponent<prefab_fish_legend_essence>();
			// Its attack comes by itself: the essence rains projectiles from above, the mermaid throws a volley.
			for (int i = 0; i < 150 && Projectiles().Count == 0; i++) g.Wait(0.1f);
			var prjs = Projectiles();
			int misses = (essence != null ? essence.fallProjectileCount : prjs.Count) - 1;
			float left = game.ins.time_left, start = Time.time;
			if (prjs[0] is prefab_fish_legend_essence_prj e) e.onTouched();
			else ((prefab_fish_legend_mermaid_prj)prjs[0]).OnPointerClick(new PointerEventData(null));
			for (int i = 0; i < 100 && (Projectiles().Count > 0 || Time.time - start < 3f); i++) g.Wait(0.1f);
			Assert.Equal(left - (Time.time - start) - misses, game.ins.time_left, 1);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void ATappedBalloonPaysGoldOrManaOnceFromRankOne()
	{
		using (var g = new GameRun())
		{
			var b = GameRun.Get<game_balloon>();
			var tap = new PointerEventData(null);
			Touch(g, 0.1f);
			g.Wait(45f);
			Assert.False(b.myAnim.GetBool("activated"));
			GameRun.Ranks(1);
			bool gold = false, mana = false;
			for (int n = 1; n <= 8 && !(gold && mana); n++)
			{
				for (int i = 0; i < 50 && !b.myAnim.GetBool("activated"); i++) g.Wait(1f);
				bool isGold = b.icons[0].activeSelf;
				player.ins.currency.mana.Use(player.ins.currency.mana.num);
				double gold0 = player.ins.currency.gold.num, mana0 = player.ins.currency.mana.num, mult = player.ins.status.balloon_mult;
				b.OnPointerDown(tap);
				if (isGold) Assert.Equal(data.ins.setting.Get_gold(player.ins.fish.bestRecord) * player.ins.status.gold_mult * mult / 2, player.ins.currency.gold.num - gold0, 6);
				else Assert.InRange(player.ins.currency.mana.num - mana0, mult, 10 * mult);
				gold |= isGold;
				mana |= !isGold;
				Assert.Equal(n, player.ins.record.Get_num("record_balloon"));
				Assert.False(b.myCollider.enabled || b.myAnim.GetBool("activated"));
				// A second tap on the same balloon pays nothing.
				g.Do(() => b.OnPointerDown(tap));
				Assert.Equal(n, player.ins.record.Get_num("record_balloon"));
			}
			Assert.True(gold && mana);
			Assert.Empty(g.Errors);
		}
	}

	static place_field_045_fish_object[] Volley(GameRun g, place_field_045_anim_manager m)
	{
		for (int i = 0; i < 100 && m.fish_spawner.fish_pool.GetComponentsInChildren<place_field_045_fish_object>().Length == 0; i++) g.Wait(0.1f);
		var fishes = m.fish_spawner.fish_pool.GetComponentsInChildren<place_field_045_fish_object>();
		Assert.InRange(fishes.Length, 1, 3);
		return fishes;
	}

	[Fact]
	public void Field045ChargingFishGoesAfterEnoughTapsAndOneThatReachesCostsASecond()
	{
		using (var g = new GameRun())
		{
			for (int r = 0; r < 2; r++) { player.ins.character.Add_Exp(1e6f); player.ins.character.Rank_Up(); }
			g.SailTo("place_field_002");
			Cast(g, 2.1f);
			Assert.Equal(Fish("fish_boss_002"), game.ins.fish.fish);
			StartFight(g);
			// The boss throws toys by itself, then each toy becomes a charging fish.
			var m = GameRun.Get<place_field_045_anim_manager>();
			var toys = m.fish_spawner.toy_pool.GetComponentsInChildren<place_field_045_toy_object>(true);
			for (int i = 0; i < 100 && !toys.Any(t => t.gameObject.activeSelf); i++) g.Wait(0.1f);
			Assert.InRange(toys.Count(t => t.gameObject.activeSelf), 1, 3);
			var fishes = Volley(g, m);
			Assert.False(toys.Any(t => t.gameObject.activeSelf));
			// Each needs touch_counts_to_explode taps to go.
			for (int i = 1; i < fishes[0].touch_counts_to_explode; i++) g.Do(() => { foreach (var f in fishes) f.onTouched(); });
			Assert.All(fishes, f => Assert.True(f.gameObject.activeSelf));
			float left = game.ins.time_left, start = Time.time;
			g.Do(() => { foreach (var f in fishes) f.onTouched(); }, 1f);
			Assert.All(fishes, f => Assert.False(f.gameObject.activeSelf));
			Assert.Equal(left - (Time.time - start), game.ins.time_left, 1);
			// Untapped, the next ones swim, spin and charge the character.
			fishes = Volley(g, m);
			left = game.ins.time_left; start = Time.time;
			for (int i = 0; i < 150 && fishes.Any(f => f.gameObject.activeSelf); i++) g.Wait(0.1f);
			Assert.Equal(left - (Time.time - start) - fishes.Length, game.ins.time_left, 1);
			Assert.Empty(g.Errors);
		}
	}
}
