/*
 * Drives the game through a GameRun harness to check quests, quest groups, records, mail, the
 * journal, reward cutscenes, the collection pages, skins and events from end to end. Each test
 * builds a fresh run in a using block. It acts through UI handlers wrapped in g.Do, lets game time
 * pass with g.Wait, and then reads the player singleton and UI components to assert the outcome.
 * Shared helpers look data up by name, finish quests including any reward cutscene, open window
 * tab pages and tap cutscenes through. Several tests call Start or Restart to check that progress
 * survives a reload, and most end by asserting the run logged no errors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameRun;

/// Jobs 48, 49, 52-64: quests, records, mail, cutscenes, collection, skins and events.
public class QuestTests
{
	/// <summary>
	/// Quest and skin lookups go through the static data, so assertions compare the same element
	/// objects that the player's lists hold.
	/// </summary>
	static data_quest_element Quest(string n) { return data.ins.quest.quest_dic[n]; }
	static data_skin_element Skin(string n) { return data.ins.skin.Get_item(n); }
	/// <summary>
	/// Localized text for a code, with optional format arguments, so assertions compare against
	/// what the UI shows rather than against raw codes.
	/// </summary>
	static string Lang(string code, params object[] args) { return code.get_language(args); }


	/// The task done as the game counts it (a catch, an arrival, a skill), then the reward taken.
	static void Finish(GameRun g, string quest)
	{
		data_quest_element q = Quest(quest);
		// Only a quest that has a task gets progress, and it gets exactly the count the task
		// needs, so Finish_Quest sees the task as complete.
		if (q.task.isExist) player.ins.quest.Add_Task(q.task.so.name, q.task.num);
		g.Do(() => player.ins.quest.Finish_Quest(q, Vector3.zero));
		// A quest with a reward cutscene also has it played out here, so the caller goes on from
		// the main view and not in the middle of the cutscene.
		if (q.reward_cutscene == null) return;
		g.Wait(5); // the fade, then the cutscene's lines, each read and tapped away
		// The controller is looked up only after the first wait, once the fade has ended and the
		// cutscene exists.
		GarlicCutsceneController cut = GameRun.Get<GarlicCutsceneController>();
		TapThrough(g, cut);
		// The closing wait lets the cutscene end and close before the caller's next step.
		g.Wait(5);
	}

	/// <summary>
	/// Opens a window by name, switches its ui_tab to the page and returns that page's object so
	/// callers can search its cells. In win_rewards these tests use page 0 for quest groups, 1 for
	/// records, 2 for fish, 3 for mail and 4 for ranks.
	/// </summary>
	static GameObject Page(string win, int page)
	{
		GameObject w = ui.ins.window.Open(win);
		w.GetComponent<ui_tab>().Open_Page(page);
		return w.GetComponent<ui_tab>().tab_pages[page];
	}

	[Fact]
	public void QuestRewardIsClaimedFromTheQuestPopup()
	{
		using (var g = new GameRun())
		{
			// Arriving at the home harbor pops quest_main_000, and its reward stays locked until
			// its task is counted.
			g.SailTo("place_harbor_000");
			ui_popup_quest pop = GameRun.Get<ui_popup_quest>();
			Assert.Equal(Lang("quest_main_000"), pop.text_title.text);
			Assert.False(pop.button_reward.interactable);
			// A click while the button is not interactable gives nothing, so gold is still 0.
			g.Do(() => pop.Click_Reward());
			Assert.Equal(0, player.ins.currency.gold.num);

			player.ins.quest.Add_Task("fish_nor_000", 3);
			// The popup is reopened through the quest cell before the button is checked again,
			// because the task was added outside the UI.
			g.Do(() => GameRun.Get<ui_quest_cell>().OnClick());
			Assert.True(pop.button_reward.interactable);
			g.Do(() => pop.Click_Reward());
			// The claim pays 100 gold, records the quest as done and moves the popup on to
			// quest_main_001, which leaves one cell in the list.
			Assert.Equal(100, player.ins.currency.gold.num);
			Assert.Contains(Quest("quest_main_000"), player.ins.quest.done);
			Assert.Equal(Lang("quest_main_001"), pop.text_title.text);
			ui_quest list = GameRun.Get<ui_quest>();
			Assert.Single(list.cell_parent.GetComponentsInChildren<ui_quest_cell>());
			// OnOff toggles the quest list: the first call hides it and the second shows it again.
			g.Do(() => GameRun.Get<ui_side_left>().OnOff());
			Assert.False(list.gameObject.activeSelf);
			g.Do(() => GameRun.Get<ui_side_left>().OnOff());
			Assert.True(list.gameObject.activeSelf);

			// the place shortcut: locked below its rank, then it sets the ship sailing
			g.Do(() => pop.option_task.Click_shortcut());
			// At the starting rank the shortcut to place_field_001 is refused with the not-yet
			// alert, and one Rank_Up is enough to let it sail.
			Assert.Equal(Lang("alert_place_notyet"), Alert);
			player.ins.character.Rank_Up();
			g.Do(() => pop.option_task.Click_shortcut());
			Assert.Equal(Place("place_field_001"), player.ins.ship.place);
			// Restart reloads the save, so the doing and done sets checked next come from saved
			// data. The keys are sorted by name so dictionary order cannot matter.
			g.Restart();
			Assert.Equal(new[] { "quest_main_001", "quest_sub_000" }, player.ins.quest.doing.Keys.Select(k => k.name).OrderBy(n => n)); // the second opened by the rank
			Assert.Contains(Quest("quest_main_000"), player.ins.quest.done);
			Assert.Empty(g.Errors);
		}
	}

	/// The first quest, opened on arriving at the home harbor, claimed from its popup.
	static void FirstQuestClaimed(GameRun g)
	{
		g.SailTo("place_harbor_000");
		// Adds the three catches quest_main_000 needs, as the test above shows, before it claims.
		player.ins.quest.Add_Task("fish_nor_000", 3);
		g.Do(() => GameRun.Get<ui_popup_quest>().Click_Reward());
	}

	/// <summary>
	/// Adds button 0 to Input.mouseDown and then waits a tenth of a second so that a frame can read
	/// the press.
	/// </summary>
	static void Tap(GameRun g) { Input.mouseDown.Add(0); g.Wait(0.1f); }
	/// <summary>
	/// Waits one second and taps, up to 30 times, which is at most about 33 s of game time. The
	/// loop stops early because a destroyed Unity object converts to false.
	/// </summary>
	static void TapThrough(GameRun g, GarlicCutsceneController cut) { for (int i = 0; i < 30 && cut; i++) { g.Wait(1); Tap(g); } }

	/// The cutscene of that name, once the fade before it is over.
	static GarlicCutsceneController Playing(GameRun g, string name)
	{
		// Finds the running controller whose cutscene has the given name. FirstOrDefault gives
		// null while none is running.
		Func<GarlicCutsceneController> now = () => UnityEngine.Object.FindObjectsOfType<GarlicCutsceneController>().FirstOrDefault(c => c.cutscene.name == name);
		// Polls every 0.1 s for up to 100 tries, about 10 s. If the named cutscene never appears,
		// the method returns null.
		for (int i = 0; i < 100 && !now(); i++) g.Wait(0.1f);
		return now();
	}

	[Fact]
	public void QuestRewardCutscenePlaysToItsEndBeforeTheReward()
	{
		using (var g = new GameRun())
		{
			FirstQuestClaimed(g);
			player.ins.character.Rank_Up();
			g.SailTo("place_field_001");
			ui_popup_quest pop = GameRun.Get<ui_popup_quest>();
			Assert.Equal(Lang("quest_main_001"), pop.text_title.text);
			// quest_main_001 has a reward cutscene, so the click puts the camera into cutscene
			// mode and holds the gems at 0 until the cutscene ends.
			g.Do(() => pop.Click_Reward(), 5);
			Assert.Equal(cam.mode.cutscene, cam.ins.mode_now);
			Assert.Equal(0, (double)player.ins.currency.gem.num);
			GarlicCutsceneController cut = GameRun.Get<GarlicCutsceneController>();
			// Its clip events reach the scene's event script through the holder, which plays the stage's animations.
			Animator stage = cut.cutsceneEventObject.GetComponent<cutscene_event_00>().animator;
			// The stage animator starts in event_01. Three seconds later it has reached event_10,
			// and the first line is showing.
			Assert.True(stage.GetCurrentAnimatorStateInfo(0).IsName("event_01"));
			g.Wait(3);
			Assert.True(stage.GetCurrentAnimatorStateInfo(0).IsName("event_10"));
			Assert.Equal(Lang("cutscene_000_0"), cut.text_script.text);
			Tap(g);
			g.Wait(3);
			Assert.Equal(Lang("cutscene_000_1"), cut.text_script.text);
			Tap(g);
			// The tap on the second line ends the cutscene, and the 5 gems, the done entry and the
			// seen cutscene all appear at that point.
			Assert.Equal(5, (double)player.ins.currency.gem.num);
			Assert.Contains(Quest("quest_main_001"), player.ins.quest.done);
			Assert.Contains(Quest("quest_main_001").reward_cutscene, player.ins.cutscene.list);
			g.Wait(5);
			// Unity's bool conversion is false for a destroyed object, so this checks that the
			// controller is gone. After it the camera is back in main mode and the fade panel is
			// hidden.
			Assert.False(cut);
			Assert.Equal(cam.mode.main, cam.ins.mode_now);
			Assert.False(ui.ins.loading.Panel_Fader.activeSelf);
			// seen once: not again
			g.Do(() => player.ins.cutscene.Show(Quest("quest_main_001").reward_cutscene), 5);
			Assert.Equal(cam.mode.main, cam.ins.mode_now);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void LastMainQuestsCutsceneBreaksTheHeartAndMovesOnByItself()
	{
		using (var g = new GameRun())
		{
			g.SailTo("place_harbor_000");
			player.ins.character.Rank_Up();
			// Finish taps through each earlier quest's cutscene, so the run is back in the main
			// view before quest_main_002 is finished.
			Finish(g, "quest_main_000");
			Finish(g, "quest_main_001");
			player.ins.quest.Add_Task("skill_fish", 1);
			g.Do(() => player.ins.quest.Finish_Quest(Quest("quest_main_002"), Vector3.zero), 5);
			GarlicCutsceneController cut = GameRun.Get<GarlicCutsceneController>();
			cutscene_event_05 ev = cut.cutsceneEventObject.GetComponent<cutscene_event_05>();
			// Its clip event starts the scene's heart explosion through the holder: shake, flashes, the model breaks.
			Assert.True(ev.main_camera.GetComponent<GarlicLoopingShake>());
			g.Wait(3);
			Assert.False(ev.main_camera.GetComponent<GarlicLoopingShake>());
			Assert.True(ev.obj_breakable.activeSelf && ev.burst_particle.activeSelf);
			Assert.False(ev.obj_default.activeSelf);
			// The true argument includes inactive children, so every piece of the broken model
			// must have physics turned on.
			Assert.All(ev.explosion_manager.GetComponentsInChildren<Rigidbody>(true), r => Assert.False(r.isKinematic));
			Assert.Equal(Lang("cutscene_005_0"), cut.text_script.text);
			// The core moves, then the event goes on to the next line without a tap.
			g.Wait(7);
			// Exact equality after 7 s means the core's move has finished at core_to and not
			// partway along.
			Assert.Equal(ev.core_to.position, ev.core_object.transform.position);
			Assert.Equal(Lang("cutscene_005_1"), cut.text_script.text);
			Tap(g);
			g.Wait(5);
			// The rod skin is the reward of quest_main_002, given only after the last line is
			// tapped and the cutscene has closed.
			Assert.Contains(Skin("skin_rod_001"), player.ins.skin.list);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void StoryQuestAndTheJournalPagesAfterItPlayTheirCutscenesEvents()
	{
		using (var g = new GameRun())
		{
			g.SailTo("place_harbor_000");
			// Rank_Up opens quest_sub_000, as the first test shows. Its task is added directly
			// before it is finished.
			player.ins.character.Rank_Up();
			player.ins.quest.Add_Task("fish_nor_001", 5);
			g.Do(() => player.ins.quest.Finish_Quest(Quest("quest_sub_000"), Vector3.zero));
			// Each cutscene's clip events reach its scene's event script through its holder.
			GarlicCutsceneController cut = Playing(g, "cutscene_001");
			g.Wait(3);
			Assert.True(cut.cutsceneEventObject.GetComponent<cutscene_event_01>().animator.GetCurrentAnimatorStateInfo(0).IsName("scene_17_before_script"));
			TapThrough(g, cut);
			// the journal page that the story quest opens plays the next, and so on
			cut = Playing(g, "cutscene_002");
			g.Wait(2);
			Assert.True(cut.cutsceneEventObject.GetComponent<cutscene_event_02>().animator.GetCurrentAnimatorStateInfo(0).IsName("scene_01_before_script"));
			TapThrough(g, cut);
			// the credits roll, then the line goes on without a tap
			cut = Playing(g, "cutscene_003");
			g.Wait(2);
			Assert.True(cut.cutsceneEventObject.GetComponent<cutscene_event_03>().credit_animator.GetCurrentAnimatorStateInfo(0).IsName("start_credit"));
			Assert.Equal(Lang("cutscene_003_0"), cut.text_script.text);
			// Four seconds after the credits start, the line has moved on with no tap.
			g.Wait(4);
			Assert.Equal(Lang("cutscene_003_1"), cut.text_script.text);
			TapThrough(g, cut);
			// the last boss greets and leaves, each giving the next line
			cut = Playing(g, "cutscene_004");
			// Nine seconds cover the greeting and the leaving, which puts the text at the third
			// line, index 2.
			g.Wait(9);
			Assert.True(cut.cutsceneEventObject.GetComponent<cutscene_event_04>().lastboss_animator.GetCurrentAnimatorStateInfo(0).IsName("lastboss_bye"));
			Assert.Equal(Lang("cutscene_004_2"), cut.text_script.text);
			TapThrough(g, cut);
			// it wakes, the camera zooms in at its shout, and it smiles
			cut = Playing(g, "cutscene_006");
			cutscene_event_06 ev = cut.cutsceneEventObject.GetComponent<cutscene_event_06>();
			// Twelve seconds cover the waking and the zoom, and the camera sits exactly on
			// Cam_Zoom.
			g.Wait(12);
			Assert.Equal(ev.Cam_Zoom.position, ev.main_camera.transform.position);
			Assert.True(ev.lastboss_animator.GetCurrentAnimatorStateInfo(0).IsName("smile_to_ahem"));
			Assert.Equal(Lang("cutscene_006_3"), cut.text_script.text);
			TapThrough(g, cut);
			g.Wait(5);
			Assert.Contains(Quest("quest_journal_004"), player.ins.quest.done);
			// Five cutscenes are seen: 001, 002, 003, 004 and 006.
			Assert.Equal(5, player.ins.cutscene.list.Count);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void EncounterQuestComesOneAtATimeAndCanComeAgain()
	{
		using (var g = new GameRun())
		{
			data_quest_element q = Quest("quest_encount_000");
			player.ins.quest.Add_Encount_Quest();
			// A second Add_Encount_Quest while one is running adds nothing, so exactly one
			// encounter quest is in doing.
			player.ins.quest.Add_Encount_Quest();
			Assert.Single(player.ins.quest.doing.Keys, k => k.info_type == data_quest.Type.encount);
			player.ins.quest.Add_Task("fish_nor_000", 5);
			Assert.Equal(q.task.num, player.ins.quest.Get_task_num(q)); // progress stops at the need
			player.ins.Save();
			g.Do(() => player.ins.quest.Finish_Quest(q, Vector3.zero));
			// The encounter quest pays 50 gold.
			Assert.Equal(50, (double)player.ins.currency.gold.num);
			player.ins.Save();
			// Start loads the save written just after the finish. The encounter quest is then
			// neither in doing nor in done, which is why it can be added again.
			g.Start();
			q = Quest("quest_encount_000");
			Assert.False(player.ins.quest.doing.ContainsKey(q));
			Assert.DoesNotContain(q, player.ins.quest.done);
			player.ins.quest.Add_Encount_Quest();
			Assert.True(player.ins.quest.doing.ContainsKey(q));
		}
	}

	[Fact]
	public void QuestRewardNeedsItsTaskAndItsPlace()
	{
		using (var g = new GameRun())
		{
			g.SailTo("place_harbor_000");
			player.ins.character.Rank_Up();
			Finish(g, "quest_main_000");
			Finish(g, "quest_main_001");
			data_quest_element q = Quest("quest_main_002");
			// Get_Can_Reward needs all three of these: a complete task, the player at the quest's
			// place, and reward_disabled off.
			Assert.False(player.ins.quest.Get_Can_Reward(q));
			player.ins.quest.Add_Task("skill_fish", 1);
			Assert.True(player.ins.quest.Get_Can_Reward(q));
			g.SailTo("place_field_000");
			Assert.False(player.ins.quest.Get_Can_Reward(q));
			// Finishing away from the quest's place gives no reward, so the rod skin is not added.
			g.Do(() => player.ins.quest.Finish_Quest(q, Vector3.zero));
			Assert.DoesNotContain(Skin("skin_rod_001"), player.ins.skin.list);
			g.SailTo("place_harbor_000");
			// The flag is set on the shared quest data, so it is cleared again before the quest is
			// finished.
			q.reward_disabled = true;
			Assert.False(player.ins.quest.Get_Can_Reward(q));
			q.reward_disabled = false;
			Finish(g, "quest_main_002");
			Assert.Contains(Skin("skin_rod_001"), player.ins.skin.list);
			// After the third main quest, no main quest is left in doing.
			Assert.DoesNotContain(player.ins.quest.doing.Keys, k => k.info_type == data_quest.Type.main);
		}
	}

	/// The three main quests done: the main group waits for its reward.
	static ui_win_rewards_quest_group MainGroupDone(GameRun g)
	{
		// Runs the three main quests through Finish, cutscenes included. It then returns the
		// questgroup_main_000 cell from the quest-group page, and First throws if that cell is
		// missing.
		g.SailTo("place_harbor_000");
		player.ins.character.Rank_Up();
		foreach (string q in new[] { "quest_main_000", "quest_main_001", "quest_main_002" }) Finish(g, q);
		return Page("win_rewards", 0).GetComponentsInChildren<ui_win_rewards_quest_group>().First(c => c.Data.name == "questgroup_main_000");
	}

	[Fact]
	public void QuestGroupRewardIsClaimedInTheRewardsWindow()
	{
		using (var g = new GameRun())
		{
			ui_win_rewards_quest_group cell = MainGroupDone(g);
			Assert.True(cell.button_reward.gameObject.activeSelf);
			Assert.True(GameRun.Get<ui_win_rewards>().icon_questgroup_new.activeSelf);
			// The currency is fetched by the reward's own currency name, so the check holds
			// whichever currency the group pays in.
			player_currency_element cur = player.ins.currency.Get_dic(cell.Data.quest_group_reward.currency.name);
			double had = cur.num;
			g.Do(() => cell.OnClick_GroupReward());
			// The balance rises by exactly the group reward's num.
			Assert.Equal(had + cell.Data.quest_group_reward.num, (double)cur.num);
			Assert.False(cell.button_reward.gameObject.activeSelf);
			// A finished group shows its count inside green tags, while an unfinished group shows
			// it plain, as "( 0 / 3 )" in the next test.
			Assert.Equal("<green>( 3 / 3 )</green>", cell.text_progress.text);
			Assert.Contains(Quest("quest_main_000").parent_group, player.ins.quest_group.done);
			// claimed once only
			g.Do(() => cell.OnClick_GroupReward());
			Assert.Equal(had + cell.Data.quest_group_reward.num, (double)cur.num);
			// its quests open under the group
			g.Do(() => cell.OnClick_ShowQuest());
			Assert.Equal(3, cell.quest_cells_parent.GetComponentsInChildren<ui_win_rewards_quest_group_cell>().Length);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void GroupOfUnfinishedQuestsGivesNothing()
	{
		using (var g = new GameRun())
		{
			g.SailTo("place_harbor_000");
			data_quest_group_element grp = Quest("quest_main_000").parent_group;
			// Nothing of the group is finished yet, so it stays Doing and shows 0 of its 3 quests.
			Assert.Equal(data_quest_group_element.Status.Doing, grp.currentStatus);
			ui_win_rewards_quest_group cell = Page("win_rewards", 0).GetComponentsInChildren<ui_win_rewards_quest_group>().First(c => c.Data == grp);
			Assert.False(cell.button_reward.gameObject.activeSelf);
			Assert.Equal("( 0 / 3 )", cell.text_progress.text);
			// Finish_Quest_Group on a group still Doing adds nothing to done.
			g.Do(() => player.ins.quest_group.Finish_Quest_Group(grp, Vector3.zero));
			Assert.Empty(player.ins.quest_group.done);
		}
	}

	[Fact]
	public void MailOfAFullWalletIsReceivedOnceThereIsRoom()
	{
		using (var g = new GameRun())
		{
			ui_win_rewards_quest_group cell = MainGroupDone(g);
			player_currency_element cur = player.ins.currency.Get_dic(cell.Data.quest_group_reward.currency.name);
			// Adding the currency's max leaves the wallet full, so the group reward goes to mail
			// instead, as a single entry.
			cur.Add(cur.element.max);
			g.Do(() => cell.OnClick_GroupReward());
			Assert.Single(player.ins.mail.list);
			GameObject page = Page("win_rewards", 3);
			ui_win_rewards_mail_cell mail = page.GetComponentInChildren<ui_win_rewards_mail_cell>();
			Assert.Equal(Lang("mail_added"), mail.text_info.text);
			Assert.False(page.GetComponent<ui_win_rewards_mail>().panel_empty.activeSelf);
			g.Do(() => mail.OnClick_Receive());
			// Receiving while the wallet is still full is refused with alert_max, and the mail
			// stays.
			Assert.Equal(Lang("alert_max"), Alert);
			Assert.Single(player.ins.mail.list);

			// Using exactly the reward amount frees just enough room. From a full balance M, the
			// balance becomes M − n, and receiving n brings it back to M.
			cur.Use(cell.Data.quest_group_reward.num);
			g.Do(() => mail.OnClick_Receive());
			Assert.Empty(player.ins.mail.list);
			Assert.True(page.GetComponent<ui_win_rewards_mail>().panel_empty.activeSelf);
			// Start reloads, so the empty list shows that the received mail was saved as removed.
			g.Start();
			Assert.Empty(player.ins.mail.list);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void RecordRewardIsClaimedAndItsRankRises()
	{
		using (var g = new GameRun())
		{
			player.ins.record.Add_num("record_balloon", 7);
			// The record was changed outside the UI, so the refresh event is invoked before the
			// page is opened. The short wait then lets the cells build.
			Refresher.UI.Invoke();
			GameObject page = Page("win_rewards", 1);
			g.Wait(0.1f);
			ui_win_rewards_record_cell cell = page.GetComponentsInChildren<ui_win_rewards_record_cell>().First(c => c.text_todo.text.StartsWith(Lang("record_balloon")));
			Assert.True(cell.button_reward.interactable);
			Assert.True(GameRun.Get<ui_side_record>().icon_new.activeSelf);
			g.Do(() => cell.Add_Reward());
			// The first rank pays 5 gems.
			Assert.Equal(5, player.ins.currency.gem.num);
			player_record_element rec = player.ins.record.Get_Dic("record_balloon");
			// Seven counted, less the first rank's need, leaves the 2 asserted next, so that need
			// is 5.
			Assert.Equal(1, (int)rec.rank);
			Assert.Equal(2, (int)rec.num); // the need is taken, the rest stays
			Assert.False(cell.button_reward.interactable);
			// The cell now shows the next level, and its button is off because 2 is below the next
			// need. A second Add_Reward pays nothing.
			Assert.Contains("Lv.2", cell.text_todo.text);
			g.Do(() => cell.Add_Reward());
			Assert.Equal(5, player.ins.currency.gem.num);
			// counts stop at twice the repeating need, less one
			player.ins.record.Add_num("record_balloon", 1000);
			// 99 is 2 × 50 − 1, so under this cap the repeating need is 50.
			Assert.Equal(99, (int)rec.num);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void JournalPagesTurnWithinTheirEnds()
	{
		using (var g = new GameRun())
		{
			FirstQuestClaimed(g);
			// Closing the quest popup brings up the journal of quest_journal_000.
			g.Do(() => GameRun.Get<ui_popup_quest>().Close());
			ui_popup_journal j = GameRun.Get<ui_popup_journal>();
			Assert.True(j.gameObject.activeSelf);
			Assert.Equal(Lang("quest_journal_000"), j.text_title.text);
			// Journal text is one localized string split on {np}, and each part is one page.
			string[] pages = Lang("info_quest_journal_000").Split("{np}");
			Assert.Equal(pages[0], j.text_contents.text);
			Assert.False(j.prev.interactable);
			// The asserts imply two pages: the second Next is held at the last page, and the next
			// button turns off there.
			g.Do(() => j.Next());
			g.Do(() => j.Next());
			Assert.Equal(pages[1], j.text_contents.text);
			Assert.False(j.next.interactable);
			g.Do(() => j.Prev());
			Assert.Equal(pages[0], j.text_contents.text);
			// Only reading the journal is needed to put quest_journal_000 in done.
			Assert.Contains(Quest("quest_journal_000"), player.ins.quest.done);
		}
	}

	[Fact]
	public void FishCollectionOpensCaughtFishOnly()
	{
		using (var g = new GameRun())
		{
			player.ins.fish.Add(data.ins.fish.dic["fish_nor_000"], 5);
			GameObject page = Page("win_rewards", 2);
			ui_win_rewards_fish fish = page.GetComponent<ui_win_rewards_fish>();
			// Switching to rare and back leaves nor as the current type, and the current type's
			// button is the one turned off.
			g.Do(() => fish.Set_Type((int)data_fish.Type.rare));
			g.Do(() => fish.Set_Type((int)data_fish.Type.nor));
			Assert.False(fish.buttons[(int)data_fish.Type.nor].interactable);
			var cells = page.GetComponentsInChildren<ui_win_rewards_fish_cell>();
			// Every nor fish in the data gets a cell, whether it was caught or not.
			Assert.Equal(data.ins.fish.list.Count(f => f.type == data_fish.Type.nor), cells.Length);
			// A caught fish shows a level, and an uncaught one has empty level text, a lock image
			// and a button that is off.
			ui_win_rewards_fish_cell open = cells.First(c => c.text_lv.text != ""), locked = cells.First(c => c.text_lv.text == "");
			Assert.True(locked.img_locked.activeSelf);
			Assert.False(locked.GetComponent<ui_button>().interactable);
			g.Do(() => open.OnClick());
			ui_popup_fish pop = GameRun.Get<ui_popup_fish>();
			Assert.Equal(Lang("fish_nor_000"), pop.text_name.text);
			// The popup's level text shows the 5 fish added.
			Assert.Contains("5", pop.text_lv.text);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void RanksShowWhichAreReached()
	{
		using (var g = new GameRun())
		{
			player.ins.character.Rank_Up();
			GameObject page = Page("win_rewards", 4);
			var cells = page.GetComponentsInChildren<ui_win_rewards_rank_cell>();
			// There are 46 rank cells. After one Rank_Up only rank 1 is reached, so its cell is
			// fully opaque while rank 2 is dimmed to 0.3.
			Assert.Equal(46, cells.Length);
			Assert.Equal(1f, cells.First(c => c.Data == 1).canvasGroup.alpha);
			Assert.Equal(0.3f, cells.First(c => c.Data == 2).canvasGroup.alpha);
			Assert.Equal("46", cells.First(c => c.Data == 46).text_rank.text);
			Assert.NotEmpty(cells.First(c => c.Data == 1).icons_parent.GetComponentsInChildren<ui_win_rewards_rank_cell_icon>()); // what rank 1 opens
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void HarborSkinIsBoughtWithGems()
	{
		using (var g = new GameRun())
		{
			g.SailTo("place_harbor_000");
			// The harbor's quest popup is closed first so that the bottom tab can be used.
			g.Do(() => GameRun.Get<ui_popup_quest>().Close());
			g.Do(() => ui.ins.tab_bottom.Open_Page(0));
			ui_bottom_sub_harbor shop = GameRun.Get<ui_bottom_sub_harbor>();
			Assert.True(shop.panel.activeSelf);
			var cells = shop.cell_parent.GetComponentsInChildren<ui_bottom_sub_harbor_cell>();
			// The shop has one cell for each skin the harbor lists.
			Assert.Equal(((data_place_element_harbor)Place("place_harbor_000")).skin.Count, cells.Length);
			g.Do(() => cells[0].OnClick());
			ui_popup_skin pop = GameRun.Get<ui_popup_skin>();
			// The popup shows only the skin's name, so the skin is found by matching localized
			// names.
			data_skin_element skin = data.ins.skin.list.First(s => s.name.get_language() == pop.text_name.text);
			Assert.True(pop.button_buy.activeSelf);
			g.Do(() => pop.Click_Buy());
			Assert.Equal(Lang("alert_no_currency"), Alert);
			Assert.DoesNotContain(skin, player.ins.skin.list);

			player.ins.currency.gem.Add(70);
			g.Do(() => pop.Click_Buy());
			// Seventy gems less the price leaves 20, so this skin costs 50.
			Assert.Equal(20, (double)player.ins.currency.gem.num);
			Assert.Contains(skin, player.ins.skin.list);
			Assert.True(pop.button_equip.activeSelf);
			// An owned skin leaves the shop, so one cell fewer remains.
			Assert.Equal(cells.Length - 1, shop.cell_parent.GetComponentsInChildren<ui_bottom_sub_harbor_cell>().Length);
			// A direct Buy of a skin already owned is refused with alert_have_skin.
			g.Do(() => player.ins.skin.Buy(skin, null, false, false));
			Assert.Equal(Lang("alert_have_skin"), Alert);
			// After Restart the skin is looked up again by name and must still be owned.
			g.Restart();
			Assert.Contains(Skin(skin.name), player.ins.skin.list);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void SkinRankRisesAtTheSkinWindowUpToItsMax()
	{
		using (var g = new GameRun())
		{
			data_skin_element skin = Skin("skin_hat_001");
			player.ins.skin.Add(skin);
			player.ins.character.Rank_Up();
			g.SailTo("place_harbor_001");
			g.Do(() => GameRun.Get<ui_popup_quest>().Close()); // the quest the rank opened
			// Clicking this harbor building opens the skin window.
			g.Do(() => GameRun.Get<prefab_place_harbor_003>().OnClick());
			ui_win_skin win = GameRun.Get<ui_win_skin>();
			Assert.True(win.gameObject.activeSelf);
			g.Do(() => win.Set_Type((int)data_skin.Type.hat));
			g.Do(() => win.cell_parent.GetComponentsInChildren<ui_win_skin_cell>().First(c => c.Data == skin).OnClick());
			ui_popup_skin pop = GameRun.Get<ui_popup_skin>();
			// The upgrade price shown is price_upgrade(1), the cost from rank 1, formatted as the
			// popup formats it.
			Assert.Equal(skin.price_upgrade(1).toStringFormat(true), pop.text_upgrade.text);
			g.Do(() => pop.Click_Upgrade());
			Assert.Equal(Lang("alert_no_currency"), Alert);
			Assert.Equal(1, player.ins.skin.Get_Rank(skin));

			// Two hundred fifty gems less the 200 cost leaves 50.
			player.ins.currency.gem.Add(250);
			g.Do(() => pop.Click_Upgrade());
			Assert.Equal(50, (double)player.ins.currency.gem.num); // 50 x 2^2
			Assert.Equal(2, player.ins.skin.Get_Rank(skin));
			Assert.Equal(1, player.ins.record.Get_num("record_skin_rank"));
			// Rank 2 is this skin's max, so the upgrade button is hidden and a further Upgrade
			// changes nothing.
			Assert.False(pop.button_upgrade.activeSelf);
			player.ins.skin.Upgrade(skin);
			Assert.Equal(2, player.ins.skin.Get_Rank(skin));
			// Upgrading the unowned hat_002 costs nothing and changes nothing.
			player.ins.skin.Upgrade(Skin("skin_hat_002"));
			Assert.Equal(50, (double)player.ins.currency.gem.num);
			// the free default skin has no rank-up
			g.Do(() => pop.Close());
			g.Do(() => win.cell_parent.GetComponentsInChildren<ui_win_skin_cell>().First(c => c.Data == Skin("skin_hat_000")).OnClick());
			Assert.False(pop.button_upgrade.activeSelf);
			player.ins.skin.Upgrade(Skin("skin_hat_000"));
			// The free default hat stays at rank 0, and the skin-rank record is not raised for it.
			Assert.Equal(0, player.ins.skin.Get_Rank(Skin("skin_hat_000")));
			Assert.Equal(1, player.ins.record.Get_num("record_skin_rank"));
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void SkinIsEquippedFromTheSkinWindowWhenOwned()
	{
		using (var g = new GameRun())
		{
			data_skin_element own = Skin("skin_hat_001"), other = Skin("skin_hat_002");
			player.ins.skin.Add(own);
			ui_win_skin win = ui.ins.window.Open("win_skinrank").GetComponent<ui_win_skin>();
			g.Do(() => win.Set_Type((int)data_skin.Type.hat));
			var cells = win.cell_parent.GetComponentsInChildren<ui_win_skin_cell>();
			// Owned skins are fully opaque and unowned ones are dimmed to 0.25.
			Assert.Equal(1f, cells.First(c => c.Data == own).canvasGroup.alpha);
			Assert.Equal(0.25f, cells.First(c => c.Data == other).canvasGroup.alpha);
			g.Do(() => cells.First(c => c.Data == other).OnClick());
			ui_popup_skin pop = GameRun.Get<ui_popup_skin>();
			// An unowned skin opened here offers neither equip nor buy, and Set_Skin leaves the
			// worn hat unchanged.
			Assert.False(pop.button_equip.activeSelf);
			Assert.False(pop.button_buy.activeSelf);
			player.ins.skin.Set_Skin(other);
			Assert.NotEqual(other, player.ins.skin.selected[data_skin.Type.hat]);
			g.Do(() => pop.Close());

			g.Do(() => cells.First(c => c.Data == own).OnClick());
			g.Do(() => pop.Click_Equip());
			Assert.Equal(own, player.ins.skin.selected[data_skin.Type.hat]);
			Assert.True(cells.First(c => c.Data == own).img_selected.activeSelf);

			// a category above the rank stays shut
			player.ins.skin.Get_Stat(data_skin.Type.pet).rank = 3;
			g.Do(() => win.Set_Type((int)data_skin.Type.pet));
			Assert.Equal(Lang("alert_skin_notyet"), Alert);
			// The refused switch leaves the window on hat cells.
			Assert.Equal(data_skin.Type.hat, win.cell_parent.GetComponentInChildren<ui_win_skin_cell>().Data.type);
			g.Restart();
			// The selection is saved: after Restart the worn hat is the re-fetched own skin.
			Assert.Equal(Skin(own.name), player.ins.skin.selected[data_skin.Type.hat]);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void SkinPreviewShowsTheSkinUntilClosed()
	{
		using (var g = new GameRun())
		{
			data_skin_element skin = Skin("skin_hat_001"), worn = player.ins.skin.selected[data_skin.Type.hat];
			g.Do(() => ui.ins.popup.Add_Skin(skin, ui_popup_skin.State.buy));
			// Preview puts the skin on the character and switches the camera to preview mode.
			g.Do(() => GameRun.Get<ui_popup_skin>().Click_Preview());
			ui_popup_preview pre = GameRun.Get<ui_popup_preview>();
			Assert.True(pre.gameObject.activeSelf);
			Assert.Equal(cam.mode.preview, cam.ins.mode_now);
			Assert.Equal(skin, player.ins.skin.selected[data_skin.Type.hat]);
			// Closing the preview restores the hat worn before, returns the camera to main mode,
			// and leaves the skin popup open.
			g.Do(() => pre.Close());
			Assert.Equal(worn, player.ins.skin.selected[data_skin.Type.hat]);
			Assert.Equal(cam.mode.main, cam.ins.mode_now);
			Assert.True(GameRun.Get<ui_popup_skin>().gameObject.activeSelf);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void EventSkinIsBoughtWithTheEventCurrency()
	{
		using (var g = new GameRun())
		{
			var cells = ui.ins.window.Open("win_events").GetComponentsInChildren<ui_win_events_skin_cell>();
			// The events window lists exactly the event's skins, in the same order.
			Assert.Equal(addon.ins.www.events_skin.skins, cells.Select(c => c.Data));
			data_skin_element skin = cells[1].Data;
			g.Do(cells[1].OnClick);
			ui_popup_skin pop = GameRun.Get<ui_popup_skin>();
			// The price is shown in the event currency, formatted with the skin's event price.
			Assert.Equal(skin.events.currency.toStringFormat(skin.events.skin_price, true), pop.text_price.text);
			g.Do(() => pop.Click_Buy());
			Assert.Equal(Lang("alert_no_currency"), Alert);
			player_currency_element cur = player.ins.currency.Get_dic(skin.events.currency.name);
			// Paying the price from price + 5 leaves 5.
			cur.Add(skin.events.skin_price + 5);
			g.Do(() => pop.Click_Buy());
			Assert.Equal(5, (double)cur.num);
			Assert.Contains(skin, player.ins.skin.list);
			// only a skin of an event sells for event currency
			cur.Add(1000);
			// The last argument asks for event currency. skin_body_001 is not an event skin, so it
			// is not bought and the currency stays at 1005.
			player.ins.skin.Buy(Skin("skin_body_001"), null, false, true);
			Assert.DoesNotContain(Skin("skin_body_001"), player.ins.skin.list);
			Assert.Equal(1005, (double)cur.num);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void EventFreeSkinComesWithTenPotionsWhenThereIsRoom()
	{
		using (var g = new GameRun())
		{
			ui_win_events_002 ev = ui.ins.window.Open("win_events").GetComponentInChildren<ui_win_events_002>();
			player_currency_element potion = player.ins.currency.potion;
			potion.Add(potion.element.max);
			// A full potion wallet refuses the free skin with alert_max_potion_consume, because
			// its 10 potions would not fit.
			g.Do(() => ev.Click_Skin());
			Assert.Equal(Lang("alert_max_potion_consume"), Alert);
			Assert.DoesNotContain(ev.skin_exam, player.ins.skin.list);
			potion.Use(20);
			g.Do(() => ev.Click_Skin());
			Assert.Contains(ev.skin_exam, player.ins.skin.list);
			// The wallet goes from max − 20 to max − 10: the 10 potions came with the skin.
			Assert.Equal(potion.element.max - 10, (double)potion.num);
			Assert.False(ev.button_skin.interactable);
			// The button is off once the skin is owned, and another click adds no potions.
			g.Do(() => ev.Click_Skin());
			Assert.Equal(potion.element.max - 10, (double)potion.num);
			Assert.Empty(g.Errors);
		}
	}

	[Fact]
	public void VipSkinComesWithEnoughLoginDays()
	{
		using (var g = new GameRun())
		{
			ui_win_shop_special_vip_skin vip = ui.ins.window.Open("win_shop").GetComponentInChildren<ui_win_shop_special_vip_skin>();
			// The VIP skins are ordered by need_days, so the first is the one with the fewest
			// login days.
			var early = vip.skins.OrderBy(s => s.need_days).First().skin;
			Assert.False(vip.obj_need.activeSelf);
			g.Do(() => vip.Click());
			Assert.Contains(early, player.ins.skin.list);
			// Once the early skin is claimed, the need display shows, and the next click only
			// opens the skin popup.
			Assert.True(vip.obj_need.activeSelf);
			g.Do(() => vip.Click());
			ui_popup_skin pop = GameRun.Get<ui_popup_skin>();
			Assert.True(pop.gameObject.activeSelf);
			var late = vip.skins.OrderBy(s => s.need_days).Last().skin;
			Assert.DoesNotContain(late, player.ins.skin.list);
			// a start on a later day, the seventh, brings the other skin, and the event's free skin is still to be had
			g.Do(() => pop.Close());
			player.ins.Save();
			// Login state lives in the save's www node. The test rewrites daily_date_num and
			// daily_last there and writes the string back, which moves the run to a later login
			// day before Start loads it.
			var save = SimpleJSON_Ex.JSONNode.Parse(PlayerPrefs.GetString(player.SAVE_KEY));
			save["www"]["daily_date_num"].AsInt = 6;
			save["www"]["daily_last"].AsInt = 0;
			PlayerPrefs.SetString(player.SAVE_KEY, save.ToString());
			g.Start();
			// Start rebuilt the UI, so the VIP panel is found again before the click.
			vip = ui.ins.window.Open("win_shop").GetComponentInChildren<ui_win_shop_special_vip_skin>();
			g.Do(() => vip.Click());
			Assert.Contains(vip.skins.OrderBy(s => s.need_days).Last().skin, player.ins.skin.list);
			Assert.True(ui.ins.window.Open("win_events").GetComponentInChildren<ui_win_events_002>().button_skin.interactable);
			Assert.Empty(g.Errors);
		}
	}
}
