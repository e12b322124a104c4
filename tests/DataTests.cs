/*
 * Starts one game run and checks that the data singleton has loaded its settings and can resolve,
 * by name, every element that the other tests and the game screens look up. It also checks that
 * the run reported no errors while it loaded.
 */
using System;
using System.Linq;
using Xunit;

public class DataTests
{
	[Fact]
	public void GameDataLoadsAndEveryNamedAssetResolves()
	{
		using (var g = new GameRun())
		{
			data d = data.ins;
			Assert.NotNull(d.setting);
			Assert.Equal(4, d.setting.turret.Length);
			Assert.All(new[] { d.currecny.diamond, d.currecny.potion, d.currecny.autosell, d.currecny.gem, d.currecny.gold, d.currecny.buff,
				d.currecny.amber, d.currecny.dimension, d.currecny.mastery, d.currecny.mana, d.currecny.essence, d.currecny.trace, d.currecny.vip }, Assert.NotNull);
			foreach (var s in new[] { "skill_fish", "skill_speed", "skill_haste" }) Assert.NotNull(d.skill.Get_Dic(s));
			Assert.NotNull(d.npc.Get_Default);
			// The infinite fish must load as the data_fish_infinite_element subtype, not just as
			// any fish entry.
			Assert.IsType<data_fish_infinite_element>(d.fish.dic["fish_infinite_000"]);
			foreach (var field in d.place.list.OfType<data_place_element_field>()) Assert.NotNull(field.fish_boss);
			foreach (var p in new[] { "place_special_000", "place_special_002", "place_special_003", "place_special_portal" }) Assert.True(d.place.dic.ContainsKey(p), p);
			foreach (var m in new[] { "mastery_auto", "mastery_portal", "mastery_move", "mastery_chargepin", "mastery_skill_auto", "mastery_skill_boost" }) Assert.True(d.mastery.dic.ContainsKey(m), m);
			foreach (var r in new[] { "record_balloon", "record_skin_rank", "record_place_special_000" }) Assert.NotNull(d.record.Get_Dic(r));
			Assert.Contains(d.relic.list, r => r.name == "relic_003");
			Assert.Contains(d.relic.list, r => r.name == "relic_005");
			foreach (var t in new[] { "tutorial_mastery", "tutorial_parallel", "tutorial_special_000", "tutorial_special_002", "tutorial_special_003" }) Assert.True(d.tutorial.dic.ContainsKey(t), t);
			Assert.NotNull(d.events.Get_element("events_001", true));
			// The sprite keys are built from the fish type enum, so a type named T needs a sprite
			// named text_T, and an enum member added without its sprite fails here.
			foreach (var s in new[] { "map_boss", "map_charge_fish", "map_charge_ready" }.Concat(Enum.GetNames(typeof(data_fish.Type)).Select(t => "text_" + t)))
				Assert.True(d.sprite.dic.ContainsKey(s), s);
			Assert.Empty(g.Errors);
		}
	}
}
