/*
 * Tracks the player's ship on the map each frame. The marker takes the ship position, a line to
 * the destination place is drawn while the two positions differ, and a moving indicator follows
 * the ship's moving flag. Sonar events and Refresher.UI both refresh the reach image and the sonar
 * scale, and a sonar event also fires the "play" animation trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class map_player : MonoBehaviour
{
	LineRenderer myLine;
	public GameObject obj_moving;
	Vector3 offset = new Vector3(1000, 0, -0.2f);
	Vector3 pos_player;
	Vector3 pos_target;
	public Transform transform_sonar;
	public Animator animator;
	public Image img_reach;

	private void Awake()
	{
		myLine = GetComponent<LineRenderer>();
		game_sonar.Refresh_Sonar += Refresh_Sonar;
		Refresher.UI.AddListener(Refresh_UI);
	}
	private void Update()
	{
		pos_player = (Vector3)player.ins.ship.position;
		transform.localPosition = pos_player;
		if (player.ins.ship.place != null)
		{
			pos_target = (Vector3)player.ins.ship.place.position;
			if (pos_player != pos_target)
			{
				myLine.enabled = true;
				// The same offset shifts both endpoints, so it changes only where the line sits,
				// not its length or direction.
				myLine.SetPosition(0, pos_player + offset);
				myLine.SetPosition(1, pos_target + offset);
			}
			else
			{
				myLine.enabled = false;
			}
		}
		else
		{
			myLine.enabled = false;
		}
		obj_moving.SetActive(player.ins.ship.moving);
	}

	void Refresh_Sonar()
	{
		Refresh_UI();
		animator.SetTrigger("play");
	}
	void Refresh_UI()
	{
		img_reach.gameObject.SetActive(game.ins.sonar.isActive);
		// The scale grows linearly with sonar_distance; for example, a distance of 3 gives a scale
		// of (3, 3, 3).
		transform_sonar.localScale = Vector3.one * player.ins.status.sonar_distance;
	}
}
