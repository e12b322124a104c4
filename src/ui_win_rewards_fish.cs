using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Fish collection list filtered by the selected type tab. Cell objects are kept and reused: more
/// are created only when the list grows, and extras are hidden rather than destroyed.
/// </summary>
public class ui_win_rewards_fish : MonoBehaviour {

    public Button[] buttons;

    data_fish.Type type;

    public GameObject cell_prefab;
    public Transform cell_parent;
    List<ui_win_rewards_fish_cell> cells = new List<ui_win_rewards_fish_cell>();

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    /// <summary>
    /// Changing the tab plays a sound and redraws.
    /// </summary>
    public void Set_Type(data_fish.Type type)
    {
        this.type = type;
        sound.ins.Play_Sfx("sfx_paper_pos");
        Refresh_UI();
    }
    /// <summary>
    /// Integer overload for UI events; the number is cast straight to the fish type.
    /// </summary>
    public void Set_Type(int num)
    {
        Set_Type((data_fish.Type) num);
    }

    void Refresh_UI()
    {
        int type = (int)this.type;
        for (int i = 0, max = buttons.Length; i < max; i++)
        {
            // The button whose index equals the selected type is disabled, so tab order has to
            // match the enum values.
            buttons[i].interactable = (type != i);
        }

        // Only fish of the selected type that also reside in the right dimension are listed.
        List<data_fish_element> sorted = data.ins.fish.list.Where(fishes => fishes.type == this.type && fishes.resides_in_right_dimension).ToList();

        int curr = cells.Count;
        int next = sorted.Count;

        // creat
        if (next > curr)
        {
            // With 3 cells and 5 fish, 2 new cells are created.
            for (int i = 0; i < next - curr; i++)
            {
                GameObject instance = Instantiate(cell_prefab);
                instance.transform.SetParent(cell_parent, false);

                cells.Add(instance.GetComponent<ui_win_rewards_fish_cell>());
            }
        }
        // delete
        else if ( next < curr )
        {
            // Surplus cells are only hidden, so they can be reused when the list grows again.
            for (int i = next; i < curr; i++)
            {
                cells[i].gameObject.SetActive(false);
            }
        }

        // refresh
        for (int i = 0; i < next; i++)
        {
            // Each visible cell is re-shown and filled with the fish at the same index.
            cells[i].gameObject.SetActive(true);
            cells[i].Refresh(sorted[i]);
        }
    }
}
