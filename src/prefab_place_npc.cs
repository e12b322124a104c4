/*
 * Has an NPC repeatedly show a random line of dialogue in a speech bubble that grows in, stays for
 * six seconds and shrinks out. The lines depend on the player's current rank. Each enable starts
 * the loop afresh from a hidden bubble.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class prefab_place_npc : MonoBehaviour {
	public data_npc_element npc;

	private int rank_now;
	private List<string> _dialogues;
	List<string> dialogues{
		get{
			// The list is fetched again whenever the player's rank differs from the rank it was
			// cached for.
			if (_dialogues == null || rank_now != (int)player.ins.character.rank) {
				_dialogues = npc.get_dialogues_by_rank ((int)player.ins.character.rank);
				rank_now = (int)player.ins.character.rank;
			}
			return _dialogues;
		}
	}

	public Transform parent_dialogue;
	public Text text_dialogue;

	IEnumerator cor;

	void OnEnable(){
		cor = IE_dialogue ();
		StartCoroutine (cor);
	}

	IEnumerator IE_dialogue(){
		parent_dialogue.localScale = Vector3.zero;
		while (true) {
			yield return new WaitForSeconds (3f);
			// The integer Random.Range excludes its max, so every index from 0 to Count - 1 can be
			// picked.
			text_dialogue.text = stringFormat.get_language (dialogues [Random.Range (0, dialogues.Count)]);

			float scale = 0f;
			while (scale < 1f) {
				// The Lerp never reaches the target by itself. The snap at 0.999 ends the loop,
				// and the fade-out below uses the same snap at 0.001.
				scale = Mathf.Clamp01 (Mathf.Lerp (scale, 1f, Time.deltaTime * 10f));
				if (scale > 0.999f)
					scale = 1f;
				parent_dialogue.localScale = Vector3.one * scale;
				yield return null;
			}

			yield return new WaitForSeconds (6f);
			while (scale > 0f) {
				scale = Mathf.Clamp01 (Mathf.Lerp (scale, 0f, Time.deltaTime * 10f));
				if (scale < 0.001f)
					scale = 0f;
				parent_dialogue.localScale = Vector3.one * scale;
				yield return null;
			}
		}
	}
}
