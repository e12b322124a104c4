/*
 * Holds the designer-set data for one map place as a ScriptableObject asset, and derives from it
 * and the current player state whether the place shows on the map, can be used, charges, or is the
 * current boss. Visibility feeds interactability, and the place type plus the asset name build
 * both the prefab path and the prefix removed for the short name. Subclasses override the charge
 * time and visibility.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

[System.Serializable]
public class data_place_element : ScriptableObject
{
    #region 필드
    [Tooltip("지도에서 이 Place가 보이는가? OR 체크임에 주의")]
    public List<DimensionalConditionChecker> visibility_checker;

    public data_place.Type type;

    public ObscuredInt rank;

    public ObscuredBool prevent_load = false;
    #endregion

    #region 필드-Option
    public ObscuredVector2 position;

    public Sprite icon;

    public ObscuredBool freePortal;

	public data_cutscene_element cutscene;

    public ObscuredInt charge_time;

    public bool upgradable_place;
    [ConditionalHide("upgradable_place", true)]
    public UpgradeManager upgrade_manager;

    public bool constant = true;
    #endregion
    #region property
   public GameObject prefab
    {
        // Loaded fresh on every access from Prefab/place/<type>/<asset name>, and null when no
        // such prefab exists.
        get { return Resources.Load(string.Format("Prefab/place/{0}/{1}", type.ToString(), name), typeof(GameObject)) as GameObject; }
    }

    public bool chargeable_place
    {
        get { return (int)charge_time > 0; }
    }

    public virtual double charge_time_now()
    {
        return (int)charge_time;
    }

    public bool isInteractable
    {
        // Hidden places are never interactable, and a legend place must also be the player's
        // current legend place.
        get
        {
            if (isVisible == false)
                return false;
            else if (type == data_place.Type.legend && player.ins.place.place_legend != this)
                return false;
            return true;
        }
    }

	public virtual bool isVisible
	{
		get
		{
            foreach (var item in visibility_checker)
            {
                if (item.check_condition())
                    return true;
            }
            return false;
		}
	}

    public bool isCurrentBoss
    {
        get
        {
            return type == data_place.Type.field && (int)player.ins.character.rank == (int)rank;
        }
    }

    public string name_noPrefix
    {
        // Removes "place_<type>_" wherever it occurs, so an asset named place_field_lake of type
        // field yields lake.
        get { return name.Replace(string.Format("place_{0}_", type.ToString()), string.Empty); }
    }
    #endregion
}
