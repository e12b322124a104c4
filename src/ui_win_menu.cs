/*
 * Window type with no members beyond those of ui_win_base.
 */
using UnityEngine;

public class ui_win_menu : ui_win_base {

	
}
