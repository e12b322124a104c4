using UnityEngine;
using UnityEngine.UI;

#if SENDBIRD
using SendBird;
#endif



public class ui_win_daerisave_testerLoad : ui_win_base
{

    public InputField inputfield_userid;

    void OnEnable()
    {

        inputfield_userid.text = addon.ins.social.id;

    }


    public void Submit()
    {
        if (string.IsNullOrEmpty(inputfield_userid.text)) { return; }
        
        addon.ins.ralvaren.Cloud_Load_Warn( inputfield_userid.text );
    }


}
