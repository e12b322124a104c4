using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stretch of the map's background. Once the character's base rank reaches rank_need it is
/// visible, and the map camera may pan over its poses (x positions).
/// </summary>
public class map_background : MonoBehaviour
{
    public int rank_need;
    public List<float> poses = new List<float>();

    public bool visible { get { return player.ins.character.base_rank >= rank_need; } }
}
