/*
 * Button handler that starts a purchase, passing null for both arguments.
 */
using UnityEngine;

public class ui_win_shop_china : MonoBehaviour
{
    public void open_xsolla()
    {
        addon.ins.iap.Purchase(null, null);
    }
}
