/// <summary>
/// Computes the whole-number mana a portal jump costs, either between places or between raw points,
/// with single-argument overloads starting from the ship's current place or position. Cost is
/// distance times the portal rate, where the place overload measures from the ship's current
/// position, reduced 2% per mastery_portal level, clamped to zero through the mana maximum and
/// rounded up; e.g. distance 10, rate 3, level 5 gives 30 × 0.9 = 27. A same-place move, a move
/// between two free-portal places and a dimension switch cost zero.
/// </summary>
public class PortalManaCalculator
{
	public static int Get_Portal_needMana(data_place_element to)
	{
		return Get_Portal_needMana(player.ins.ship.place_now, to);
	}

	public static int Get_Portal_needMana(data_place_element from, data_place_element to)
	{
		double mana = 0;
		
		if(from == to)
		{	
			mana = 0;
		}
		else if(from != null && from.freePortal && to.freePortal) 
		{
			mana = 0;
		}else 
		{
			mana = UnityEngine.Vector2.Distance(player.ins.ship.position, to.position) * (float)data.ins.setting.portal_need_mana_rate;
		}

		mana *= 1f - 0.02f * (int)player.ins.mastery.dic["mastery_portal"];

		if(mana < 0)
		{
			mana = 0;
		}else if(mana > (double)player.ins.currency.mana.element.max)
		{
			mana = player.ins.currency.mana.element.max;
		}

		return (int)System.Math.Ceiling(mana);
	}

	public static int Get_Portal_needMana(UnityEngine.Vector2 to)
	{
		return Get_Portal_needMana(player.ins.ship.position, to);
	}

	public static int Get_Portal_needMana(UnityEngine.Vector2 from, UnityEngine.Vector2 to)
	{
		double mana = 0;
		
		mana = UnityEngine.Vector2.Distance(from, to) * (float)data.ins.setting.portal_need_mana_rate;

		mana *= 1f - 0.02f * (int)player.ins.mastery.dic["mastery_portal"];

		if(mana < 0)
		{
			mana = 0;
		}else if(mana > (double)player.ins.currency.mana.element.max)
		{
			mana = player.ins.currency.mana.element.max;
		}

		return (int)System.Math.Ceiling(mana);
	}

	public static int Get_Portal_needMana_For_Dimension_Switch()
	{
		return 0;
	}
}
