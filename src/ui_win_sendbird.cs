/*
 * Drives a chat window on top of a chat add-on. It switches between the connected and disconnected
 * panels, mirrors the add-on's message list into reusable cells, and forwards login, logout and
 * send actions to the add-on. Update checks the add-on's version counter every frame and rebuilds
 * only when that counter has grown. While disconnected, Update also mirrors the nickname and the
 * connecting state and gates some controls on the player's base rank. After each rebuild a
 * coroutine moves the scrollbar to 0 when the lock toggle is on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ui_win_sendbird : ui_win_base
{
    public GameObject cell_prefab;
    public Transform cell_parent;

    public GameObject panel_connected;
    public GameObject panel_disconnected;

    public GameObject panel_disc_input;
    public GameObject panel_disc_loading;

    public InputField input_room;
    public InputField input_message;

    public Text text_nickname;
    public Text text_room;

    public ui_button button_qna;
    public ui_button button_default;
    public ui_button button_anime;

    public Toggle scrollbar_lock;
    public Scrollbar scrollbar;

    List<ui_win_sendbird_cell> cells = new List<ui_win_sendbird_cell>();

    /// <summary>
    /// Starts at -1, so an add-on version of 0 or more triggers the first rebuild; it is not reset
    /// on disable.
    /// </summary>
    int ver = -1;

    private void OnEnable()
    {
        // Calling Update here fills the panels at the moment of enabling instead of waiting for
        // the first frame.
        Update();
    }

    void Update()
    {
        // 버전이 변경된 시점에만 최신화
        if (addon.ins.sendbird.ver > ver)
        {
            panel_connected.SetActive(addon.ins.sendbird.isConnected);
            panel_disconnected.SetActive(!addon.ins.sendbird.isConnected);

            if (addon.ins.sendbird.isConnected)
            {
                // On the korean_android channel the room label shows the add-on's room value; on
                // any other channel it shows the channel's name.
                if (addon.ins.sendbird.channel.url == "korean_android")
                {
                    text_room.text = addon.ins.sendbird.room;
                }
                else
                {
                    text_room.text = addon.ins.sendbird.channel.name;
                }

                OnTextChanged();
            }

            // The version is stored after the rebuild, so the same version does not trigger
            // another one.
            ver = addon.ins.sendbird.ver;
        }


        // 닉네임을 실시간으로 감지
        if (!addon.ins.sendbird.isConnected)
        {
            text_nickname.text = addon.ins.social.nickname;

            panel_disc_input.SetActive(!addon.ins.sendbird.isConnecting);
            panel_disc_loading.SetActive(addon.ins.sendbird.isConnecting);

            // While a connection attempt is in progress, these controls keep whatever state they
            // had.
            if (!addon.ins.sendbird.isConnecting)
            {
                button_qna.interactable = true;

                // The two room buttons and the room input unlock at base rank 12; the other button
                // is always enabled here.
                button_default.interactable = player.ins.character.base_rank >= 12;
                button_anime.interactable = player.ins.character.base_rank >= 12;
                input_room.interactable = player.ins.character.base_rank >= 12;
            }
        }
    }

    private void OnTextChanged()
    {
        var cell_size = cells.Count;
        var text_size = addon.ins.sendbird.list_message.Count;

        // 텍스트가 추가되었으면, 셀도 추가
        if (text_size > cell_size)
        {
            // Message cells are only ever created, never destroyed; cells past the message count
            // are hidden in the loop below.
            int diff = text_size - cell_size;
            for (int i = 0; i < diff; i++)
            {
                var new_cell = GameObject.Instantiate(cell_prefab);
                new_cell.transform.SetParent(cell_parent, false);

                cells.Add(new_cell.GetComponent<ui_win_sendbird_cell>());
            }

            cell_size = cells.Count;
        }

        for (int i = 0; i < cell_size; i++)
        {
            if (i < text_size)
            {
                cells[i].gameObject.SetActive(true);
                cells[i].Refresh(addon.ins.sendbird.list_message[i].text, addon.ins.sendbird.list_message[i].id, addon.ins.sendbird.list_message[i].nickname);
            }
            else
            {
                cells[i].gameObject.SetActive(false);
            }
        }

        StartCoroutine(IE_GotoLast());
    }
    IEnumerator IE_GotoLast()
    {
        if (scrollbar_lock.isOn)
        {
            // Two frames pass before the scrollbar moves, so the newly activated cells have time
            // to lay out first; with the lock toggle off, nothing moves.
            yield return null;
            yield return null;
            scrollbar.value = 0f;
        }
    }
    
    public void Submit_Login()
    {
        // An empty room name sends no connect request.
        if (string.IsNullOrEmpty(input_room.text))
            return;

        addon.ins.sendbird.Connect(input_room.text, "korean_android");
    }
    public void Submit_Login(string room)
    {
        addon.ins.sendbird.Connect(room, "korean_android");
    }
    /// <summary>
    /// The event login passes an empty room together with the korean_event channel.
    /// </summary>
    public void Submit_Login_Event()
    {
        addon.ins.sendbird.Connect(string.Empty, "korean_event");
    }
    public void Submit_Logout()
    {
        addon.ins.sendbird.Disconnect();
    }

    public void Submit_Message()
    {
        if (string.IsNullOrEmpty(input_message.text))
            return;

        addon.ins.sendbird.Send(input_message.text);

        // The input is cleared only after a non-empty message has been handed to the add-on.
        input_message.text = string.Empty;
    }

    public void Submit_Email()
    {
        // Opens the mail client with a fixed support address.
        Application.OpenURL("mailto:support@gamestudio.example");
    }
}
