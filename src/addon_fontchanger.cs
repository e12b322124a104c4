/*
 * Sets the default hyper text style's font to suit the chosen language.
 */
using UnityEngine;
using Candlelight.UI;
public class addon_fontchanger : MonoBehaviour {
	public Font arial;
	public Font nanumgothic;
	public HyperTextStyles defaultStyle;
	public HyperTextStyles numberStyle;

	public void set_font( stringFormat.lang_type language_type ){
		// English and Korean share nanumgothic; every other language falls back to arial.
		switch( language_type ){
		case stringFormat.lang_type.en:
		case stringFormat.lang_type.kr:
			defaultStyle.Font = nanumgothic;
			break;	
		default:
			defaultStyle.Font = arial;
			break;
		}
	}
}
