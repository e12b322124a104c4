/*
 * A harbor place that also lists the skins obtainable there.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class data_place_element_harbor : data_place_element
{
    #region 필드
    public List<data_skin_element> skin;
    #endregion
}
