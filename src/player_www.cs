using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Server gift marker, the count of days the game was opened, and the bought buff's end on the
/// play clock.
/// </summary>
public class player_www : UnityEngine.MonoBehaviour
{
    public ObscuredInt last_gift_received;
    public ObscuredInt daily_date_num { get; private set; }
    private ObscuredInt daily_last;
    private ObscuredDouble buff_end;

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
        Refresher.Initiate.AddListener(Check_Daily);
    }

    public void Load()
    {
        last_gift_received = player.ins.json["www"]["last_gift_received"].AsInt;
        daily_date_num = player.ins.json["www"]["daily_date_num"].AsInt;
        daily_last = player.ins.json["www"]["daily_last"].AsInt;
        buff_end = player.ins.json["www"]["buff_end"].AsDouble;
    }

    public void Save()
    {
        player.ins.json["www"]["last_gift_received"].AsInt = last_gift_received;
        player.ins.json["www"]["daily_date_num"].AsInt = daily_date_num;
        player.ins.json["www"]["daily_last"].AsInt = daily_last;
        player.ins.json["www"]["buff_end"].AsDouble = buff_end;
    }

    // The first start on a new calendar day counts one more day.
    private void Check_Daily()
    {
        int today = (int)(DateTime.Now.Date - new DateTime(2016, 7, 1)).TotalDays;
        if (today <= daily_last) return;
        daily_last = today;
        daily_date_num++;
    }

    /// <summary>
    /// Bought time adds on to a running buff.
    /// </summary>
    public void Add_Buff(double time)
    {
        buff_end = Math.Max(buff_end, player.ins.time.passed) + time;
    }

    public bool Check_Buff()
    {
        return player.ins.time.passed < buff_end;
    }
}
