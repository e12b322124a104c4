/*
 * Checks a typed email and shows an alert if it is empty or badly formed; a valid one is saved,
 * the window hidden and a one-shot callback run.
 */
using UnityEngine;
using UnityEngine.UI;
public class ui_win_shopEmail : ui_win_base {
	public InputField inputfield_email ;

	public System.Action	onSubmitAction;
	public void Submit()
	{
		string email = inputfield_email.text;
		if( string.IsNullOrEmpty( email ) ){
			ui.ins.alert.alert( "alert_shopEmail_isEmpty" , true);
		}else{
			bool isValidEmail = EmailValidityChecker.EmailIsValid(email);
			MyDebug.Log("IsValidEmail : " + isValidEmail);

			if( isValidEmail ){
				player.ins.saveEmail( email );
				this.gameObject.SetActive( false );

				if( onSubmitAction != null ){
					onSubmitAction();
				}
				// Cleared after firing so that a later submit does not rerun the same callback.
				onSubmitAction = null;
			}else{
				ui.ins.alert.alert( "alert_shopEmail_wrongFormat" , true);
			}
		}
	}
}
