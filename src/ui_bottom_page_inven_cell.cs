/*
 * Inventory slot that tells a tap from a long press: a short press sells the item, while a press
 * held past half a second toggles its lock instead. Refresh binds an item, or null for an empty
 * slot, and marks the item with an arrow when the current place's craft needs it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ui_bottom_page_inven_cell : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    private bool isPressing = false;
    private bool longPressTriggered = false;
    private float timePressStarted;
    /// <summary>
    /// Seconds a press must last before it counts as a long press.
    /// </summary>
    private float durationThreshold = 0.5f;

    public Image img_icon;
    public Image img_locked;
    public Image img_arrow;
    public Text text_num;

    //data
    player_inven_element item;

    bool interactable { get { return (item != null); } }

    //unity_-
    void Update()
    {
        if (isPressing && !longPressTriggered)
        {
            // Clearing isPressing here means the later pointer up does not also sell the item.
            if (Time.time - timePressStarted > durationThreshold)
            {
                longPressTriggered = true;
                isPressing = false;

                OnLongPress();
            }
        }
    }

    //eventSystem_-
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!interactable) { return; }

        timePressStarted = Time.time;
        isPressing = true;
        longPressTriggered = false;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // Only a press that was neither cancelled by leaving the cell nor turned into a long press
        // reaches the sale.
        if (isPressing && interactable)
        {
            player.ins.inven.Sell(item, transform.position);
        }

        isPressing = false;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Dragging off the cell cancels both the pending sale and the long press.
        isPressing = false;
    }
    
    public void Refresh(player_inven_element item)
    {
        this.item = item;

        img_arrow.gameObject.SetActive(false);

        if (this.item == null)
        {
            img_icon.gameObject.SetActive(false);
            img_locked.gameObject.SetActive(false);

            // An empty slot clears any press in progress.
            isPressing = false;

            text_num.text = string.Empty;
        }
        else
        {
            //①craft__place____
            data_place_element place = player.ins.ship.place_now;
            if (place != null && player.ins.place.Get_dic(place).craft != null)
            {
                data_craft_element craft = player.ins.place.Get_dic(place).craft;

                if (player.ins.craft.Get_element(craft).Need_item(item.element))
                {
                    img_arrow.gameObject.SetActive(true);
                }
            }

            img_icon.gameObject.SetActive(true);
            img_locked.gameObject.SetActive(item.locked);

            img_icon.sprite = item.element.icon;
            // stack counts copies beyond the first: stack 2 shows 3, and a single item shows no
            // number.
            if (item.stack > 0) { text_num.text = (item.stack + 1).ToString(); }
            else { text_num.text = string.Empty; }
        }
    }
    void OnLongPress()
    {
        if (!interactable) { return; }

        item.Set_Locked();

        if (item.locked) { ui.ins.alert.alert("alert_inven_locked", true); }
        else { ui.ins.alert.alert("alert_inven_unlocked", true); }

        Refresher.UI.Invoke();
    }
}
