/*
 * In tester mode, removes the sibling Button and answers each click with an
 * unavailable-in-tester-mode alert; otherwise this component removes itself and leaves the button
 * working.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BlockOnClickInTesterMode : MonoBehaviour, IPointerClickHandler {

  private Button button;

  void Start(){
    if(Main.ins.BuildOptions.TesterMod){
      MyDebug.Log("Blocking Button Onclick : " + this.gameObject.name);
      button = GetComponent<Button>();
      Destroy(button);
    }
    else{
      Destroy(this);
    }
  }

  public void OnPointerClick(PointerEventData eventData){
    ui.ins.alert.alert("alert_unavaliable_in_tester_mode",true);
  }

}
