/*
 * Shows a quest's journal text one page at a time. Open stores the quest and state and resets to
 * the first page, then calls Refresh_UI. Refresh_UI rebuilds the title and pages from the
 * localized strings, then redraws the page and arrow buttons. The UI refresh event also runs
 * Refresh_UI while the panel is enabled, so a language change re-splits the text. Prev and Next
 * move the page within range.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_popup_journal : MonoBehaviour
{
    public Text text_title;
    public Text text_contents;
    public Button prev;
    public Button next;
    public Image img_new;

    private data_quest_element journal_quest;
    private ui_popup.State state;

    private int total_page;
    private int current_page;

    private string title_string;
    private string[] paged_content_strings;

    private void OnEnable()
    {
        // Subscribing only while enabled means a hidden popup does not rebuild its text on refresh
        // events.
        Refresher.UI.AddListener(Refresh_UI);
    }

    private void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    public void Open(data_quest_element journal_quest, ui_popup.State state)
    {
        MyDebug.print(journal_quest.name);

        gameObject.SetActive(true);

        this.journal_quest = journal_quest;
        this.state = state;

        current_page = 0;

        Refresh_UI();
    }

    private void Refresh_UI()
    {
        // Refresh events can arrive before any quest has been opened; in that case nothing is
        // drawn.
        if (journal_quest == null) return;

        init_texts();
        refresh_page();

        img_new.gameObject.SetActive(state == ui_popup.State.isNew);
    }

    private void init_texts()
    {
        title_string = stringFormat.get_language(journal_quest.name);

        string combined = stringFormat.get_language("info_" + journal_quest.name);
        // Pages are separated by the "{np}" marker. "A{np}B{np}C" gives three pages, and text
        // without the marker gives one page. Empty pieces are kept, so "A{np}" gives two pages,
        // the second of them empty.
        paged_content_strings = combined.Split(new string[] { "{np}" }, System.StringSplitOptions.None);

        total_page = paged_content_strings.Length;
        // A new language may have fewer pages than the one shown.
        current_page = current_page >= total_page ? total_page - 1 : current_page;
    }

    private void refresh_page()
    {
        setup_title();
        setup_current_page();

        setup_arrow_button_state();
    }

    private void setup_title()
    {
        text_title.text = title_string;
    }

    private void setup_current_page()
    {
        text_contents.text = paged_content_strings[current_page];
    }

    private void setup_arrow_button_state()
    {
        // Either button may be unassigned; the arrow state is then not touched at all.
        if (prev == null) return;
        if (next == null) return;

        if (current_page == 0) prev.interactable = false;
        else prev.interactable = true;

        // With a single page, both arrows end up disabled.
        if (current_page == total_page - 1) next.interactable = false;
        else next.interactable = true;        
    }

    public void Prev()
    {
        current_page--;

        // Prev on the first page stays on page 0 and just redraws.
        current_page = current_page < 0 ? 0 : current_page;

        refresh_page();       
    }

    public void Next()
    {
        current_page++;

        // Next on the last page stays on the last page.
        current_page = current_page >= total_page ? total_page - 1 : current_page;

        refresh_page();
    }

    public void Click_Godmod()
    {
        godmod.ins.Quest_Dond(journal_quest);
    }
}
