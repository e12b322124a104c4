/*
 * Holds the player's account flags (social id, ad removal, review, godmod and share rewards) in
 * anti-cheat obscured types. They are read from and written to the "setting" node of the shared
 * player JSON through the Refresher Save and Load events registered in Awake. The Set_ methods
 * turn a flag on and run its side effect only on the first call.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class player_setting : MonoBehaviour 
{
	void Awake()
	{
		Refresher.Save.AddListener(Save);
		Refresher.Load.AddListener(Load);
		Refresher.Initiate.AddListener(Refresh_Init);
	}

	public ObscuredString gpgs_id { get; private set; }
	public ObscuredBool removeAd { get; private set; }
	public ObscuredBool reviewed { get; private set; }
	public ObscuredBool godmod { get; private set; }
	public ObscuredBool reward_twitter;
	public ObscuredBool reward_facebook;

	/// <summary>
	/// Each flag is reset to its default before its key is read, so a key missing from the JSON
	/// clears any earlier value instead of keeping it.
	/// </summary>
	void Load()
	{
		gpgs_id = string.Empty;
		if(player.ins.json["setting"]["gpgs_id"] != null)
		{
			gpgs_id = player.ins.json["setting"]["gpgs_id"].Value;
		}

		removeAd = false;
		if(player.ins.json["setting"]["removeAd"] != null)
		{
			removeAd = player.ins.json["setting"]["removeAd"].AsBool;
		}

		reviewed = false;
		if(player.ins.json["setting"]["reviewed"] != null)
		{
			reviewed = player.ins.json["setting"]["reviewed"].AsBool;
		}

		this.godmod = false;
		if(player.ins.json["setting"]["godmod"] != null)
		{
			this.godmod = player.ins.json["setting"]["godmod"].AsBool;
		}

		reward_twitter = false;
		if(player.ins.json["setting"]["reward_twitter"] != null)
		{
			reward_twitter = player.ins.json["setting"]["reward_twitter"].AsBool;
		}

		reward_facebook = false;
		if(player.ins.json["setting"]["reward_facebook"] != null)
		{
			reward_facebook = player.ins.json["setting"]["reward_facebook"].AsBool;
		}
	}

	void Save()
	{
		// An empty id is not written, so any id already stored in the JSON is kept rather than
		// overwritten with an empty string.
		if(!string.IsNullOrEmpty(gpgs_id))
		{
			player.ins.json["setting"]["gpgs_id"] = gpgs_id.ToString();
		}

		player.ins.json["setting"]["removeAd"].AsBool = removeAd;
		player.ins.json["setting"]["reviewed"].AsBool = reviewed;
		player.ins.json["setting"]["godmod"].AsBool = this.godmod;
		player.ins.json["setting"]["reward_facebook"].AsBool = reward_facebook;
		player.ins.json["setting"]["reward_twitter"].AsBool = reward_twitter;
	}

	/// <summary>
	/// Ads are hidden on every initiate refresh as well as on the first ad-removal purchase.
	/// </summary>
	void Refresh_Init()
	{
		Set_Admob();
	}

	public void Set_Admob()
	{
		addon.ins.admob.Hide();
	}

	/// <summary>
	/// When no id is stored yet, the current social id is adopted first; the first check then
	/// matches exactly that social id.
	/// </summary>
	public bool Check_GPGS_id(string id)
	{
		if(string.IsNullOrEmpty(gpgs_id))
		{
			gpgs_id = addon.ins.social.id;
		}

		return ((ObscuredString)id) == gpgs_id;
	}

	public void Set_RemoveAD()
	{
		if(!removeAd)
		{
			removeAd = true;
			Set_Admob();
		}
	}

	/// <summary>
	/// The market page opens only the first time; later calls do nothing.
	/// </summary>
	public void Set_Reviewed()
	{
		if(!reviewed)
		{
			reviewed = true;
			addon.ins.url.Open_Market();
		}
	}

	public void Set_Godmod()
	{
		if(!this.godmod)
		{
			this.godmod = true;
			ui.ins.alert.alert("alert_godmod", true);
		}
	}
}
