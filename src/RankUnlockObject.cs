using UnityEngine;

/// <summary>
/// Something a rank unlocks, with the icon shown for it: a place, turret, skill, currency, or a
/// hand-listed entry with only an icon.
/// </summary>
public class RankUnlockObject
{
    public enum Type { Place, Turret, Skill, Currency, Manual }

    public Type type;
    public Object obj;
    public int turret_no = -1;
    public Sprite icon;

    public RankUnlockObject(Type type, Object obj, Sprite icon)
    {
        this.type = type;
        this.obj = obj;
        this.icon = icon;
    }

    public RankUnlockObject(Type type, int turret_no, Sprite icon)
    {
        this.type = type;
        this.turret_no = turret_no;
        this.icon = icon;
    }

    public RankUnlockObject(Type type, Sprite icon)
    {
        this.type = type;
        this.icon = icon;
    }
}
