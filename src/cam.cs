/*
 * Switches the scene among six display modes, as a singleton. Each mode sets which roots are
 * active, which raycasters take input and the UI window's alpha. Entering map mode shows place
 * icons gradually through a coroutine, nearest to the ship first, and leaving it stops that
 * coroutine and hides the icons. After any switch, a UI refresh is broadcast once the game has
 * started. Set_Admob shrinks every camera's viewport, except the one named Camera_Admob, to leave
 * room for a banner.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class cam : MonoBehaviour
{
    public GameObject main;
    public GameObject mainUI;
    public GameObject globalUI;
    public GameObject ScreenSaver;
    public GameObject effectUI;
    public GraphicRaycaster ray_main;
    public GraphicRaycaster ray_map;
    public GraphicRaycaster ray_global;
    public cam_game game;
    public cam_map map;
    public GameObject map_place_icon_holder;

    public static cam ins;
    public mode mode_now;
    Coroutine map_icon_activator_coroutine;

    void Awake()
    {
        // Destroy(this) removes only this component from a duplicate, not its GameObject.
        if (ins == null) ins = this; else Destroy(this);

        Set_Mod(mode.main);
    }
    /// <summary>
    /// Values are cast without a check, so 0 is main and 5 is screensaver_hideAll, following the
    /// enum order. An out-of-range number matches no case, but it still sets mode_now and triggers
    /// the refresh.
    /// </summary>
    public void Set_Mod(int no)
    {
        Set_Mod((mode)no);
    }
    public void Set_Mod(string st)
    {
        // Enum.Parse is case-sensitive here and throws for a name that is not in mode.
        Set_Mod((mode)Enum.Parse(typeof(mode), st));
    }
    public void Set_Mod()
    {
        // Any mode other than map switches to map, so calling this from preview or cutscene opens
        // the map rather than returning to main.
        if (mode_now != mode.map)
        {
            Set_Mod(mode.map);
        }
        else
        {
            Set_Mod(mode.main);
        }
    }
    public void Set_Mod(mode mode_target)
    {
        // mode_now is recorded before the switch, so it holds the target even for a value that no
        // case handles.
        mode_now = mode_target;
        switch (mode_target)
        {
            // Main is the mode Awake enters during loading, which is why this branch alone checks
            // ui.ins before using it.
            case mode.main:
                main.SetActive(true);
                ScreenSaver.SetActive(false);

                mainUI.SetActive(true);
                globalUI.SetActive(true);
                effectUI.SetActive(true);
                this.map.gameObject.SetActive(false);
                Deactivate_Map_Icons();
                ScreenSaver.SetActive(false);
                
                ray_main.enabled = true;
                ray_global.enabled = true;
                ray_map.enabled = false;

                if (ui.ins != null) //ui instance not created yet (loading)
                {
                    ui.ins.window.canvasGroup.alpha = 1f;
                }
                break;

            case mode.map:
                main.SetActive(false);
                ScreenSaver.SetActive(false);

                mainUI.SetActive(false);
                globalUI.SetActive(true);
                effectUI.SetActive(true);
                this.map.gameObject.SetActive(true);
                Activate_Map_Icons();
                

                // Entering the map always resets the map's own state to normal.
                global::map.ins.state = global::map.State.normal;

                ray_main.enabled = false;
                ray_global.enabled = true;
                ray_map.enabled = true;

                ui.ins.window.canvasGroup.alpha = 1f;
                // The harbor tip appears when the inventory is full and the ship either has no
                // place or is at a place that is not a harbor.
                if (player.ins.inven.isFull)
                {
                    if (player.ins.ship.place == null)
                    {
                        ui.ins.alert.alert("alert_tip_move_harbor", 7f, fade: false);
                    }
                    else if (player.ins.ship.place.type != data_place.Type.harbor)
                    {
                        ui.ins.alert.alert("alert_tip_move_harbor", 7f, fade: false);
                    }
                }
                break;

            case mode.preview:
                main.SetActive(true);
                ScreenSaver.SetActive(false);

                mainUI.SetActive(false);
                globalUI.SetActive(true);
                effectUI.SetActive(true);
                this.map.gameObject.SetActive(false);
                Deactivate_Map_Icons();
                
                ray_main.enabled = true;
                ray_global.enabled = true;
                ray_map.enabled = false;

                ui.ins.window.canvasGroup.alpha = 0f;
                break;

            case mode.cutscene:
                main.SetActive(false);
                ScreenSaver.SetActive(false);

                mainUI.SetActive(false);
                globalUI.SetActive(false);
                effectUI.SetActive(true);
                this.map.gameObject.SetActive(false);
                Deactivate_Map_Icons();
                
                ray_main.enabled = false;
                ray_global.enabled = false;
                ray_map.enabled = false;

                ui.ins.window.canvasGroup.alpha = 0f;
                break;

            case mode.screensaver_uiOnly:
                main.SetActive(false);
                ScreenSaver.SetActive(true);

                mainUI.SetActive(true);
                globalUI.SetActive(true);
                effectUI.SetActive(true);
                this.map.gameObject.SetActive(false);
                Deactivate_Map_Icons();
                
                ray_main.enabled = true;
                ray_global.enabled = true;
                ray_map.enabled = false;

                ui.ins.window.canvasGroup.alpha = 1f;
                break;

            case mode.screensaver_hideAll:
                main.SetActive(false);
                ScreenSaver.SetActive(true);

                mainUI.SetActive(false);
                globalUI.SetActive(false);
                effectUI.SetActive(false);
                this.map.gameObject.SetActive(false);
                Deactivate_Map_Icons();

                ray_main.enabled = false;
                ray_global.enabled = false;
                ray_map.enabled = false;

                ui.ins.window.canvasGroup.alpha = 0f;
                break;

        }

        // The refresh is skipped until the game has started, which includes the call made from
        // Awake.
        if (global::game.ins.started)
            Refresher.UI.Invoke();
    }

    #region Map Icon
    void Activate_Map_Icons()
    {
        // Stopping any running activator first stops two coroutines from enabling icons at once
        // when map mode is entered again.
        Deactivate_Map_Icons();
        map_icon_activator_coroutine = StartCoroutine(cor_map_icon_activator());
    }
    IEnumerator cor_map_icon_activator()
    {
        map_place_icon_holder.SetActive(true);
        List<GameObject> place_icons = sort_place_icons_by_distance(); 
        int load_at_once_count = 3;
        // Icons are enabled three at a time with 0.02 s between groups. For 8 icons, iterate_count
        // is 2, so six icons come on over two steps and the remaining 2 come on together after the
        // last wait.
        int iterate_count = place_icons.Count / load_at_once_count;
        for (int i = 0; i < iterate_count; i++)
        {
            for (int j = 0; j < load_at_once_count; j++)
            {
                place_icons[i * load_at_once_count + j].SetActive(true);
            }
            yield return new WaitForSeconds(0.02f);
        }
        int iterate_remainder = place_icons.Count - (iterate_count * load_at_once_count);
        for (int i = iterate_count * load_at_once_count; i < (iterate_count * load_at_once_count) + iterate_remainder; i++)
        {
            place_icons[i].SetActive(true);
        }
    }
    List<GameObject> sort_place_icons_by_distance()
    {
        List<GameObject> place_icons = new List<GameObject>();
        foreach (Transform icon in map_place_icon_holder.transform)
        {
            place_icons.Add(icon.gameObject);
        }

        // Order by distance to player
        List<GameObject> icons_by_distace = place_icons.OrderBy(go => Vector2.Distance(player.ins.ship.position, go.transform.localPosition)).ToList();

        return icons_by_distace;
    }
    void Deactivate_Map_Icons()
    {
        if (map_icon_activator_coroutine != null)
        {
            StopCoroutine(map_icon_activator_coroutine);
            map_icon_activator_coroutine = null;
        }
        // Every child is hidden even if the coroutine had not reached it, so the next activation
        // starts from all icons off.
        foreach (Transform icon in map_place_icon_holder.transform)
        {
            icon.gameObject.SetActive(false);
        }
        map_place_icon_holder.SetActive(false);
    }
    #endregion

    #region Screenshot
    Camera[] Cams
    {
        get
        {
            // The cameras are collected once and cached, including cameras on inactive children
            // because of the true argument.
            if (_Cams == null)
            {
                _Cams = GetComponentsInChildren<Camera>(true);
            }

            return _Cams;
        }
    }
    Camera[] _Cams;
    #endregion

    public void Set_Admob(bool isAcitve)
    {
        Rect rect = new Rect(0f, 0f, 1f, 1f);
        float height_for_admob = 0;
        if (isAcitve)
        {
            // For example, dpToPx(50) at 320 dpi is 100 px. With Screen.height 1920 and resolution
            // 0, that is 100 / 1920 ≈ 0.052, so the viewport starts at y 0.052 with height 0.948.
            // The 2^resolution factor scales the screen height used as the divisor.
            height_for_admob = dpToPx(50) / (Screen.height * Mathf.Pow(2, addon.ins.setting.resolution));
            rect = new Rect(0f, height_for_admob, 1f, 1f - height_for_admob);
        }

        foreach (Camera cam in Cams)
        {
            // The banner camera keeps its own rect and is not squeezed.
            if (cam.name == "Camera_Admob")
                continue;
            cam.rect = rect;
        }
    }
    public float dpToPx(int dp)
    {
        float density = Screen.dpi; //6.25inch FHD+ Smartphone: 550
        // 160 dpi is the baseline where 1 dp equals 1 px, so 50 dp at 480 dpi becomes 150 px.
        return dp * density / 160;
    }

    /// <summary>
    /// The declaration order sets the numbers used by Set_Mod(int).
    /// </summary>
    public enum mode
    {
        main,
        map,
        preview,
        cutscene,
        screensaver_uiOnly,
        screensaver_hideAll
    }

}
