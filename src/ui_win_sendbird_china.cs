/*
 * Drives a second chat window variant. It has the same version-checked panel switching, message
 * cells and scroll behavior as the other chat window. Unlike that window, it has no room input
 * field and no rank-gated controls, and it labels the nickname with a localized prefix. While
 * disconnected, Update keeps the nickname and the choice between the input and loading panels in
 * step with the add-on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ui_win_sendbird_china : ui_win_base
{
    public GameObject cell_prefab;
    public Transform cell_parent;

    public GameObject panel_connected;
    public GameObject panel_disconnected;

    public GameObject panel_disc_input;
    public GameObject panel_disc_loading;

    public InputField input_message;

    public Text text_nickname;
    public Text text_room;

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
            // The label reads as the localized nickname word, a colon, and then the current
            // nickname.
            text_nickname.text = stringFormat.get_language("nickname") + " : " + addon.ins.social.nickname;

            panel_disc_input.SetActive(!addon.ins.sendbird.isConnecting);
            panel_disc_loading.SetActive(addon.ins.sendbird.isConnecting);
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
            // to lay out first.
            yield return null;
            yield return null;
            scrollbar.value = 0f;
        }
    }

    public void Submit_Login(string room)
    {
        // This window has no room input, so the room must come from the caller; the channel is
        // always korean_android.
        addon.ins.sendbird.Connect(room, "korean_android");
    }
    public void Submit_Login_Event()
    {
        // The event login passes an empty room together with the korean_event channel.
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
