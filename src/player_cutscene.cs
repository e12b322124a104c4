/*
 * Plays each cutscene once and remembers the seen ones by prefix-less name in the save JSON. Show
 * skips null, already-seen or non-base-dimension requests; IE_Show then fades to black while
 * lowering sound, waits, switches the camera and instantiates the cutscene prefab. Invoking
 * onCutsceneFinished ends it: the object is destroyed, the cutscene recorded as seen, IE_Finish
 * started to fade back in, and the caller's action run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class player_cutscene : MonoBehaviour {
	/// <summary>
	/// Set by IE_Show to the cleanup for the cutscene now playing, so a later cutscene replaces the
	/// earlier handler.
	/// </summary>
	public System.Action onCutsceneFinished;

	private void Awake() {
		Refresher.Save.AddListener(Save);
		Refresher.Load.AddListener(Load);
	}
	
	public List<data_cutscene_element> list {
		get;
		private set;
	}

	public void Load() {
		list = new List<data_cutscene_element>();

		if(player.ins.json["cutscene"] != null) {
			int count = player.ins.json["cutscene"].Count;
			for(int i = 0; i < count; i ++) {
				// Names with no matching cutscene data are dropped.
				var cutscene = data.ins.cutscene.Get_element(player.ins.json["cutscene"][i].Value, false);
				if(cutscene != null)
					list.Add(cutscene);
			}
		}
	}

	public void Save() {
		// With an empty list the existing "cutscene" node is left untouched.
		if(list.Count > 0) {
			player.ins.json["cutscene"] = new SimpleJSON_Ex.JSONArray();
			foreach(var element in list) {
				player.ins.json["cutscene"].Add(element.name_withoutPrefix);
			}
		}
	}
    
    public void Show(data_cutscene_element cutscene) {
		Show(cutscene, null);
	}

    public void Show(data_cutscene_element cutscene, System.Action action) {
        if (cutscene == null)
            return;
        if(list.Contains(cutscene))
            return;
        if(!player.ins.dimension.is_base_dimension(false))
            return;

        StartCoroutine(IE_Show(cutscene, action));
	}

    private IEnumerator IE_Show (data_cutscene_element cutscene, System.Action action) {
        game.ins.Force_Idle();
        player.ins.ship.UnSet_Place();

		var fader = ui.ins.loading.Panel_Fader.GetComponent<Image>();
		fader.gameObject.SetActive(true);

        Color color_target = new Color(0, 0, 0, 0);
		float time = 1;

        // Alpha rises from 0 to 1 over about one second, e.g. 0.25 after 0.25 s, while sfx volume
        // drops by the same elapsed time.
        while(time > 0) {
            yield return null;
			time -= Time.deltaTime;
			color_target.a = 1 - time;
			fader.color = color_target;
            sound.ins.sfx.volume -= Time.deltaTime;
        }
        addon.ins.admob.Hide();
        
        yield return new WaitForSeconds(3f);
        
        cam.ins.Set_Mod(cam.mode.cutscene);

        GameObject obj_cutscene = Instantiate(cutscene.prefab);
        var cutsceneMgr = obj_cutscene.GetComponent<cutscene_mgr>();
        cutsceneMgr.OnCutsceneStarted.Invoke();

        onCutsceneFinished = () => {
			Destroy(obj_cutscene);
			if(!list.Contains(cutscene)) {
				list.Add(cutscene);
			}
			StartCoroutine(IE_Finish());
			if(action != null) {
                action();
            }
		};
    }

    private IEnumerator IE_Finish() {
        cam.ins.Set_Mod(cam.mode.main);
        
        yield return new WaitForSeconds(3f);

        addon.ins.gc.GC();

        sound.ins.sfx.volume = 1f;
        player.ins.setting.Set_Admob();

		var fader = ui.ins.loading.Panel_Fader.GetComponent<Image>();
		
		Color color_target = new Color(0, 0, 0, 0);
		float time = 1;

        while(time > 0) {
            yield return null;
			time -= Time.deltaTime;
			color_target.a = time;
			fader.color = color_target;
            sound.ins.sfx.volume += Time.deltaTime;
        }
        fader.gameObject.SetActive(false);
    }

    public void Godmod_Show(data_cutscene_element cutscene) {
        if (cutscene == null)
			return;
		StartCoroutine(IE_Show(cutscene, null));
	}
}
