/*
 * Whenever game_sonar raises Refresh_Sonar, fires the sonar animation and lays out one pooled cell
 * per hidden element in sight; UI refreshes toggle the reach image with the sonar's active flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_center_sonar : MonoBehaviour
{
    public Animator animator;
    public RectTransform rectTransform;

    public GameObject prefab_cell;

    public Image img_reach;

    private SimplePool<data_hidden_element> pool;

    private void Awake()
    {
        game_sonar.Refresh_Sonar += Play;

        // Cells are created from prefab_cell under this object.
        pool = new SimplePool<data_hidden_element>(prefab_cell, transform, false);

        Refresher.UI.AddListener(Refresh_UI);
    }

    private void Play()
    {
        animator.SetTrigger("play");

        pool.Use_withList(player.ins.hidden.Get_elements_inSight());
    }

    private void Refresh_UI()
    {
        img_reach.gameObject.SetActive(game.ins.sonar.isActive);
    }
}
