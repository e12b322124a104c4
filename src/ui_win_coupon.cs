/*
 * Sends the typed coupon code to Coupon_Request and clears the field; an empty field sends
 * nothing, but spaces alone are still sent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_coupon : ui_win_base
{
    public InputField inputfield_coupon;

    public void Submit()
    {
        var str = inputfield_coupon.text;
        if (string.IsNullOrEmpty(str))
            return;

        addon.ins.ralvaren.Coupon_Request(str, true);

        inputfield_coupon.text = string.Empty;
    }
}
