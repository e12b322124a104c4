/*
 * Debug panel for editing player levels directly. Awake maps every child InputField, including
 * inactive ones, by its GameObject name. OnEnable fills the fields from the player's character,
 * pet, four turrets, enhance elements and monument places. Click_Submit writes the same fields
 * back and then broadcasts a UI refresh. Field names must match the keys used here ("input_lv",
 * "input_turret_0", "input_" plus the element name).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_godmod_simulator : MonoBehaviour
{
    Dictionary<string, InputField> inputDic = new Dictionary<string, InputField>();

    private void Awake()
    {
        var list = GetComponentsInChildren<InputField>(true).ToList();
        foreach(var item in list)
        {
            // Two child fields with the same name make Add throw, and the fields after it are
            // never mapped.
            inputDic.Add(item.gameObject.name, item);
        }
    }
    private void OnEnable()
    {
        // Without a loaded player, the fields keep whatever text they last had.
        if (!player.isLoaded)
            return;

        inputDic["input_lv"].text = player.ins.character.lv.ToString();
        inputDic["input_rod"].text = player.ins.character.rod_lv.ToString();
        inputDic["input_pet"].text = player.ins.pet.lv.ToString();

        // Turret indexes 0–3 are fixed, so the player must have at least four turrets.
        inputDic["input_turret_0"].text = player.ins.turret[0].lv.ToString(); 
        inputDic["input_turret_1"].text = player.ins.turret[1].lv.ToString(); 
        inputDic["input_turret_2"].text = player.ins.turret[2].lv.ToString(); 
        inputDic["input_turret_3"].text = player.ins.turret[3].lv.ToString(); 

        var enhanceList = data.ins.enhance.list;
        foreach(var element in enhanceList)
        {
            inputDic["input_" + element.name].text = player.ins.enhance.Get_element(element).lv.ToString();
        }

        // Only monument places get a field, and Click_Submit applies the same filter, so both
        // passes touch the same set.
        var placeList = data.ins.place.list.Where(place => place.type == data_place.Type.monument).ToList();
        foreach(var element in placeList)
        {
            inputDic["input_" + element.name].text = player.ins.place.Get_dic(element).lv.ToString();
        }
    }

    public void Click_Submit()
    {
        // A field left empty or holding no number leaves every level as it was.
        int lv;
        // The check runs over every mapped field, including any the code below never reads.
        if (inputDic.Values.Any(input => !int.TryParse(input.text, out lv)))
            return;
        player.ins.character.lv = int.Parse(inputDic["input_lv"].text);
        player.ins.character.rod_lv = int.Parse(inputDic["input_rod"].text);
        player.ins.pet.lv = int.Parse(inputDic["input_pet"].text);

        player.ins.turret[0].lv = int.Parse(inputDic["input_turret_0"].text);
        player.ins.turret[1].lv = int.Parse(inputDic["input_turret_1"].text);
        player.ins.turret[2].lv = int.Parse(inputDic["input_turret_2"].text);
        player.ins.turret[3].lv = int.Parse(inputDic["input_turret_3"].text);

        var enhanceList = data.ins.enhance.list;
        foreach (var element in enhanceList)
        {
            player.ins.enhance.Get_element(element).lv = int.Parse(inputDic["input_" + element.name].text);
        }

        var placeList = data.ins.place.list.Where(place => place.type == data_place.Type.monument).ToList();
        foreach (var element in placeList)
        {
            player.ins.place.Get_dic(element).lv = int.Parse(inputDic["input_" + element.name].text);
        }

        // Other panels update only through this broadcast, after all levels are written.
        Refresher.UI.Invoke();
    }
}
