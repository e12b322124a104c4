/*
 * Moves the player's ship and runs portal jumps, keeping a separate position and target place for
 * the base and the parallel dimension, with the position and place properties routing to whichever
 * one the dimension component reports as current. Each frame Update_Move steps the ship toward its
 * target place and calls OnArrive on reaching it, which applies stop effects, auto-sell, quests, a
 * save and refresh events. A portal request gets a mana cost, shows a warning or confirms at once,
 * tops up mana from potions if short, and then runs one fade coroutine that performs the arrival
 * while the screen is black. Both dimension states are saved and loaded under the "ship" JSON
 * node.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class player_ship : MonoBehaviour 
{
	private const float SPEED_BASE = 1f;
	/// <summary>
	/// The base pair is used while is_base_dimension is true and the parallel pair otherwise; a
	/// null place means the ship has no target.
	/// </summary>
	private ObscuredVector2 base_position;
	private data_place_element base_place;

	private ObscuredVector2 parallel_position;
	private data_place_element parallel_place;

	void Awake()
	{
		Refresher.Save.AddListener(Save);
		Refresher.Load.AddListener(Load);
	}

	void Update()
	{
		Update_Move();
	}

	public ObscuredVector2 position
	{
		get
		{
			if(player.ins.dimension.is_base_dimension())
			{
				return this.base_position;
			}
			
			return this.parallel_position;
		}
		set
		{
			if(player.ins.dimension.is_base_dimension())
			{
				base_position = value;
			}
			else 
			{
				parallel_position = value;
			}
		}
	}

	public data_place_element place 
	{ 
		get

		{
			if(player.ins.dimension.is_base_dimension())
			{
				return this.base_place;
			}
			
			return this.parallel_place;

		}
		set
		{
			if(player.ins.dimension.is_base_dimension())
			{
				base_place = value;
			}
			else 
			{
				this.parallel_place = value;
			}
		}
	}


	public float speed
	{
		get
		{
			return SPEED_BASE * speed_mult * godmod.ins.speed_mult;
		}
	}

	/// <summary>
	/// Example: a skin multSum of 0.5 with the speed skill on at multiplier 2 gives (1 + 0.5) × 2 =
	/// 3, which speed then scales by the godmod multiplier.
	/// </summary>
	public float speed_mult
	{
		get
		{
			float sum = 1f 
			+ player.ins.skin.Get_Stat(data_skin.Type.ship).multSum
			;

			if(player.ins.skill.dic[data.ins.skill.speed].isOn)
				sum *= player.ins.skill.Get_mult_now(data.ins.skill.speed);

			return sum;
		}
	}
	
	/// <summary>
	/// The ship counts as moving while a target place is set and its position differs from that
	/// place's position; reaching the place ends movement without clearing the target.
	/// </summary>
	public bool moving
	{
		get
		{
			return place != null && (Vector2)place.position != (Vector2)position;
		}
	}

	public bool isHarbor
	{
		get
		{
			return this.place_now != null && this.place_now.type == data_place.Type.harbor;
		}
	}

	public bool isStartPos
	{
		get
		{
			return this.position.x == data.ins.setting.default_position.x
			&& this.position.y == data.ins.setting.default_position.y;
		}
	}

	public bool isOcean
	{
		get 
		{
			return this.moving || this.place == null;
		}
	}

	/// <summary>
	/// Only true once the ship is stopped at its target (place_now non-null), and then only for the
	/// four place types that OnArrive also treats as stops.
	/// </summary>
	public bool isUnFishable
	{
		get
		{
			return place_now != null 
			&& ( place.type == data_place.Type.harbor 
				|| place.type == data_place.Type.special
				||place.type == data_place.Type.farm
				|| place.type == data_place.Type.monument
			);
		}
	}

	/// <summary>
	/// True while moving, when stopped at a non-fishing place, or when stopped at a place whose
	/// charge is not ready; false when idle with no place or at a place whose charge is ready.
	/// </summary>
	public bool isUseful
	{
		get
		{
			bool ret = moving;

			if(ret)
			{
				return ret;
			}
			
			if(place != null)
			{
				if(isUnFishable)
				{
					return ret = true;
				}
				
				if(player.ins.place.Get_dic(place).charge_isReady == false)
				{
					return ret = true;
				}
			}

			return ret;
		}
	}

	public bool isPlace(data_place_element place)
	{
		return moving == false && place == this.place;
	}

	public bool isType(data_place.Type type)
	{
		return moving == false && place != null && place.type == type;
	}

	/// <summary>
	/// The target place only counts once it has been reached; while the ship is still on its way
	/// this returns null.
	/// </summary>
	public data_place_element place_now
	{
		get
		{
			if(moving == false && place != null)
			{
				return place;
			}
			
			return null;
		} 
	}

	public bool Entered_Fake_Base_Dimension
	{
		get
		{
			return player.ins.dimension.solid_current_dimension !=0 && game.ins.Is_Fighting_Legend;
		}
	}

	void Save()
	{
		Save_By_Dimension("base", this.base_position, this.base_place);
		Save_By_Dimension("parallel", this.parallel_position, this.parallel_place);
	}


	/// <summary>
	/// A zero vector is written as the default position; the place is stored by name, or as an
	/// empty string when there is none.
	/// </summary>
	void Save_By_Dimension(string key, ObscuredVector2 position, data_place_element place)
	{
		if(position == Vector2.zero)
		{
			position = data.ins.setting.default_position;
		}

		player.ins.json["ship"][key]["position"]["x"].AsFloat = position.x;
		player.ins.json["ship"][key]["position"]["y"].AsFloat = position.y;
		if(place != null)
		{
			player.ins.json["ship"][key]["place"] = place.name;
		}else
		{
			player.ins.json["ship"][key]["place"] = string.Empty;
		}
	}

	void Load()
	{
		Load_By_Dimension("base", ref this.base_position, ref this.base_place);
		Load_By_Dimension("parallel", ref this.parallel_position, ref this.parallel_place);
	}

	/// <summary>
	/// A missing position node falls back to the default position; a place name that is empty or
	/// absent from the place dictionary leaves the dimension with no target.
	/// </summary>
	void Load_By_Dimension(string key, ref ObscuredVector2 pos_ref, ref data_place_element place_ref)
	{
		Vector2 pos = data.ins.setting.default_position;
		if(player.ins.json["ship"][key]["position"] != null)
		{
			pos.x = player.ins.json["ship"][key]["position"]["x"].AsFloat;
			pos.y = player.ins.json["ship"][key]["position"]["y"].AsFloat;
		}else
		{
			MyDebug.Log("Load Player ship pos / null, " + key);
		}

		pos_ref = pos;
		place_ref = null;
		string name = player.ins.json["ship"][key]["place"].Value;
		if(!string.IsNullOrEmpty(name) && data.ins.place.dic.ContainsKey(name))
		{
			place_ref = data.ins.place.dic[name];
		}
	}

	public void reset_parallel_ship()
	{
		parallel_position = data.ins.setting.default_position;
		this.parallel_place = null;
	}

	/// <summary>
	/// Reads place.position, so it needs a target place; Update_Move only reads it while moving,
	/// which guarantees one.
	/// </summary>
	public float distance
	{
		get
		{
			return Vector2.Distance(place.position, position);
		}
	}

	void Update_Move()
	{
		if(moving)
		{
			// Snaps to the place when the remaining distance is below this frame's step, so the
			// ship never overshoots; e.g. speed 3 and deltaTime 0.02 give a 0.06 step.
			if(distance < speed * Time.deltaTime)
			{
				OnArrive(place);
			}else 
			{
				position += (place.position - position).normalized * speed * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Harbor, special, farm and monument places stop fishing with a vibration. Auto-sell runs only
	/// during auto-move, only at harbors, and spends one autosell charge.
	/// </summary>
	void OnArrive(data_place_element place)
	{
		// Snapping the position first means moving turns false before the refresh events below
		// fire.
		position = place.position;
		if(place.type == data_place.Type.harbor 
			|| place.type == data_place.Type.special
			||place.type == data_place.Type.farm
			||place.type == data_place.Type.monument)
		{
            addon.ins.setting.Vibrate_Play();
            game.ins.Force_Idle();
		}

		if(game.ins.automove.state_now != game_automove.State.off && game.ins.automove.autoSell)
		{
			if(place.type == data_place.Type.harbor 
				&& player.ins.currency.autosell.Can_Use(1)
				&& player.ins.inven.Can_SellAnyItems()
				)
			{
				player.ins.inven.Sell_All_Autosell(Vector2.zero, true);
				player.ins.currency.autosell.Use(1);
			}
		}

		// Every arrival, whether by sailing or by portal, counts toward the place's quest task,
		// adds its quests and is saved at once.
		player.ins.quest.Add_Task(place.name, 1);
		player.ins.quest.Add_Quest_List(data.ins.quest.Get_Place_Quest_List(place));
		sound.ins.Play_Sfx("sfx_place_arrive");
		player.ins.Save();
		Refresher.UI.Invoke();
		Refresher.Place.Invoke();
	}

	/// <summary>
	/// Arrival at a bare point skips the place effects of OnArrive and only plays the sound, checks
	/// the tutorial, saves and refreshes.
	/// </summary>
	private void OnArrivePoint(Vector2 target_point)
	{
		this.position = target_point;
		On_Parallel_FirstArrive(position);
        sound.ins.Play_Sfx("sfx_place_arrive");
		player.ins.Save();
		Refresher.UI.Invoke();
		Refresher.Place.Invoke();
	}

	/// <summary>
	/// The parallel tutorial is queued only on arrival exactly at the default position while
	/// dimension 1 has no clears.
	/// </summary>
	private void On_Parallel_FirstArrive(Vector2 position)
	{
		if(position != data.ins.setting.default_position)
		{
			return;
		}
		
		if(player.ins.dimension.get_dimension_cleared_count(1) > 0)
		{
			return;
		}

		ui.ins.popup.Add_tutorial("tutorial_parallel");
	}

	/// <summary>
	/// Passing the current target back to Set_Place clears it when the ship has not yet reached it,
	/// stopping the ship; when already there nothing changes.
	/// </summary>
	public void UnSet_Place()
	{
		Set_Place(player.ins.ship.place);
	}

	public void Set_Place(data_place_element place_target)
	{
		Set_Place(place_target, false);
	}

	/// <summary>
	/// Manual calls stop auto-move. A new target fires Force_Shot first if the ship sits at a
	/// non-fishing place, then retargets; the same target not yet reached is cleared, acting as a
	/// toggle; a null target does nothing.
	/// </summary>
	public void Set_Place(data_place_element place_target, bool isAuto)
	{
		if(isAuto == false)
		{
			game.ins.automove.Stop();
		}

		if(place_target != null)
		{
			if(this.place != place_target)
			{
				if(isUnFishable)
				{
					game.ins.Force_Shot();
				}
				
				this.place = place_target;
				sound.ins.Play_Sfx("sfx_tic_pos");
				Refresher.UI.Invoke();
				Refresher.Place.Invoke();
			}else
			{
				if((Vector2)position != (Vector2)place_target.position)
				{
					this.place = null;
					sound.ins.Play_Sfx("sfx_tic_pos");
					Refresher.UI.Invoke();
					Refresher.Place.Invoke();
				}
			}
		}
	}

	/// <summary>
	/// Checks in order: no target, already here, zero portal cost (free portals, or mastery high
	/// enough to drive the cost to zero) jumps straight away, a ready farm portal is used for farm
	/// targets, and anything else sails there.
	/// </summary>
	public void SmartMove(data_place_element place_target)
	{
		if(place_target == null)
		{
			return;
		}
		
		if(place_target == place_now)
		{
			ui.ins.alert.alert("alert_place_ishere", true);
			return;
		}

		if(PortalManaCalculator.Get_Portal_needMana(place_now, place_target) <= 0)
		{
			Portal(place_target);
			return;
		}

		if(place_target.type == data_place.Type.farm && player.ins.farm.portal_isReady)
		{
			this.Portal_farm();
			return;
		}

		Set_Place(place_target);
	}

	
	/// <summary>
	/// Dimension 1 selects the parallel state and any other value the base state; its stored place
	/// is used, or its position when no place is stored. A fight blocks only a change of dimension.
	/// </summary>
	public void Portal(int target_dimension)
	{
		if(game.ins.isFighting && target_dimension != player.ins.dimension.solid_current_dimension)
		{
			ui.ins.alert.alert("alert_cannot_portal_during_fight", true);
			return;
		}

		if(target_dimension == 1)
		{
			if(this.parallel_place == null)
			{
				Portal(this.parallel_position, target_dimension);
			}else 
			{
				Portal(this.parallel_place, target_dimension);
			}
		}else 
		{
			if(this.base_place == null)
			{
				Portal(this.base_position, target_dimension);
			}else 
			{
				Portal(this.base_place, target_dimension);
			}
		}
	}
	
	public void Portal(data_place_element place_target, int target_dimension)
	{
		if(target_dimension != player.ins.dimension.solid_current_dimension)
		{
			Portal_Dimension(place_target);
			return;
		}

		Portal(place_target);
	}

	public void Portal(Vector2 point_target, int target_dimension)
	{
		if(target_dimension != player.ins.dimension.solid_current_dimension)
		{
			Portal_Dimension(point_target);
			return;
		}

		Portal(point_target);
	}


	/// <summary>
	/// Cost is measured from place_now, which is null while the ship is moving, so no free-portal
	/// discount applies mid-voyage.
	/// </summary>
	public void Portal(data_place_element place_target)
	{
		int mana_need = PortalManaCalculator.Get_Portal_needMana(place_now, place_target);
		System.Action action = () => 
		{
			onArriveAction(place_target);
		};
		Portal(mana_need, action);
	}
	
	public void Portal(Vector2 point_target)
	{
		int mana_need = PortalManaCalculator.Get_Portal_needMana(this.position, point_target);
		System.Action action = () => 
		{
			onArriveAction(point_target);
		};

		Portal(mana_need, action);
	}

	public void Portal_Dimension(data_place_element place_target)
	{
		int mana_need = PortalManaCalculator.Get_Portal_needMana_For_Dimension_Switch();
		System.Action action = () => 
		{
			// The switch runs before the arrival so the position and place setters write into the
			// new dimension's state.
			player.ins.dimension.switch_dimension();
			onArriveAction(place_target);
			
		};
		Portal_Dimension(mana_need, action);
	}

	public void Portal_Dimension(Vector2 point_target)
	{
		int mana_need = PortalManaCalculator.Get_Portal_needMana_For_Dimension_Switch();
		System.Action action = () => 
		{
			player.ins.dimension.switch_dimension();
			onArriveAction(point_target);
			Refresher.UI.Invoke();
		};
		Portal_Dimension(mana_need, action);
	}

	/// <summary>
	/// A zero cost skips the warning and confirms at once.
	/// </summary>
	private void Portal(int mana_need, System.Action on_arrive_action)
	{
		System.Action onClickConfirm = () =>
		{
			onPortalWarningClickContinue(mana_need, false, on_arrive_action);
		};
		
		bool need_warning = mana_need > 0;
		Show_Portal_Warning(onClickConfirm, "warning_portal", need_warning, mana_need);

	}

	/// <summary>
	/// Dimension switches always show a warning even at zero cost. On success, a ship still under
	/// way loses its target in the dimension current at confirm time, and the game is forced idle.
	/// </summary>
	private void Portal_Dimension(int mana_need, System.Action on_arrive_action)
	{
		System.Action onClickConfirm = () =>
		{
			bool isContinue = onPortalWarningClickContinue(mana_need, true, on_arrive_action);
			if(isContinue)
			{
				if(moving)
				{
					place = null;
				}

				game.ins.Force_Idle();
			}
		};

		if(player.ins.dimension.is_base_dimension())
		{
			Show_Portal_Warning(onClickConfirm, "warning_dimension_enter", true, mana_need);
		}else 
		{
			Show_Portal_Warning(onClickConfirm, "warning_dimension_return", true, mana_need);
		}
	}

	/// <summary>
	/// The farm jump costs no mana; its charge is spent only when the warning is confirmed.
	/// </summary>
	public void Portal_farm()
	{
		if(player.ins.farm.portal_isReady == false)
		{
			ui.ins.alert.alert("alert_no_charge", true);
			return;
		}

		System.Action on_arrive_action = () => 
		{
			onArriveAction(player.ins.place.farm.place);
		};

		System.Action onClickConfirm = () =>
		{
			onPortalWarningClickContinue_Farm(on_arrive_action);
		};

		Show_Portal_Warning(onClickConfirm, "warning_portal_farm", true, 0);
	}

	private void Show_Portal_Warning(System.Action onClickContinue, string warning_text_id, bool show_warning, int opt_mana_need)
	{
		if(show_warning)
		{
			ui.ins.warning.Add(
			warning_text_id,
			"continue",
			"cancel",
			onClickContinue,
			opt_mana_need
			);

		}else 
		{
			onClickContinue();

		}
	}




	/// <summary>
	/// Only one portal coroutine can run at a time. A shortfall is covered with whole potions: need
	/// 50, have 20, 25 mana per potion gives a lack of 30, so ceil(1.2) = 2 potions add 50 mana,
	/// making 70, and preparePortal then spends the 50.
	/// </summary>
	private bool onPortalWarningClickContinue(int mana_need, bool changing_dimension, System.Action on_arrive_action)
	{
		if(cor_portal != null)
		{
			return false;
		}

		if(game.ins.isFighting && changing_dimension)
		{
			ui.ins.alert.alert("alert_cannot_portal_during_fight", true);
			return false;
		}

		if(player.ins.currency.mana.Can_Use(mana_need) == false)
		{
			
			double mana_lack = mana_need - (double)player.ins.currency.mana.num;
			double potion_use = System.Math.Ceiling(mana_lack / data.ins.setting.skill_potion_mana);
			if(player.ins.currency.potion.Can_Use(potion_use) == false)
			{
				ui.ins.alert.alert("alert_no_potion", true);
				return false;	
			}else 
			{
				player.ins.currency.potion.Use(potion_use);
				player.ins.currency.mana.Add(data.ins.setting.skill_potion_mana * potion_use);
				sound.ins.Play_Sfx("sfx_drink");
			}
		}

		cam.ins.Set_Mod(cam.mode.main);
		// cor_portal stays set until wrapupPortal, so every new confirm is refused for the whole
		// fade sequence.
		cor_portal = IE_Portal(on_arrive_action, mana_need);
		StartCoroutine(cor_portal);

		return true;
	}

	private bool onPortalWarningClickContinue_Farm(System.Action on_arrive_action)
	{
		if(cor_portal != null)
		{
			return false;
		}

		cam.ins.Set_Mod(cam.mode.main);
		player.ins.farm.portal_use();
		cor_portal = IE_Portal(on_arrive_action, 0);
		StartCoroutine(cor_portal);

		return true;
	}

	private IEnumerator cor_portal;

	/// <summary>
	/// Timeline: mana is spent, a fade to black of about one second, two seconds of wait, the
	/// arrival under the black screen, four more seconds, a fade back of about one second, then the
	/// lock is released.
	/// </summary>
	private IEnumerator IE_Portal(System.Action onArriveAction, int mana_need)
	{
		preparePortal(mana_need);
		yield return StartCoroutine(fadeOut());
		yield return new WaitForSeconds(2f);
		onArriveAction();
		yield return new WaitForSeconds(4f);
		yield return StartCoroutine(fadeIn());
		wrapupPortal();
	}

	private void preparePortal(int mana_need)
	{
		player.ins.currency.mana.Use(mana_need);
		game.ins.automove.Stop();
		sound.ins.Play_Sfx("sfx_fx_skill");
	}

	private void onArriveAction(data_place_element target)
	{
		if(target != place)
		{
			Set_Place(target);
		}

		OnArrive(target);
	}

	private void onArriveAction(Vector2 target)
	{
		OnArrivePoint(target);
	}

	private void wrapupPortal()
	{
		cor_portal = null;
	}

	private IEnumerator fadeOut()
	{
		Image fader = ui.ins.loading.Panel_Fader.GetComponent<Image>();
		fader.gameObject.SetActive(true);

		Color color_target = new Color(0,0,0,0);
		float time = 1f;
		// Alpha rises by elapsed frame time each frame; the final line sets exact full opacity
		// because the last step can pass the target.
		while(time > 0)
		{
			yield return null;
			time -= Time.deltaTime;
			color_target.a = 1f - time;
			fader.color = color_target;
		}

		fader.color = new Color(0,0,0,1);
	}
	
	private IEnumerator fadeIn()
	{
		Image fader = ui.ins.loading.Panel_Fader.GetComponent<Image>();
		float time = 1f;
		Color color_target = new Color(0,0,0,0);
		// Mirrors fadeOut, lowering alpha to zero and then hiding the fader panel so it no longer
		// covers the screen.
		while(time > 0)
		{
			yield return null;
			time -= Time.deltaTime;
			color_target.a = time;
			fader.color = color_target;
		}

		fader.color = new Color(0,0,0,0);
		fader.gameObject.SetActive(false);
	}
	
}
