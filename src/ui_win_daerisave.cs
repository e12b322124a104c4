using UnityEngine;
using UnityEngine.UI;

#if SENDBIRD
using SendBird;
#endif



public class ui_win_daerisave : ui_win_base
{

    public Button save_button;
    public Button load_button;


    public void cloud_load_clicked() {  addon.ins.ralvaren.Cloud_Load_Warn( addon.ins.social.id );   }

    public void cloud_save_clicked(){   addon.ins.ralvaren.Cloud_Save_Warn();  }

}
