using UnityEngine;


/// <summary>
/// Mail list drawn through a pool, with an empty-state panel when there is no mail.
/// </summary>
public class ui_win_rewards_mail : MonoBehaviour {

    public SimplePool<player_mail_element> pool;
    public Transform pool_parent;
    public GameObject pool_prefab;
    public GameObject panel_empty;

    void Awake()
    {
        // The pool is built in Awake, so it exists before the first OnEnable refresh uses it.
        pool = new SimplePool<player_mail_element>(pool_prefab, pool_parent, false);
    }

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

    void Refresh_UI()
    {
        // Draws one pooled cell per mail entry, in list order.
        pool.Use_withList(player.ins.mail.list);

        panel_empty.SetActive(player.ins.mail.list.Count <= 0);
    }

	
}
