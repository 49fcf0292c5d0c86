/*
 * On click, opens the rename dialog and then sets the rename controller's tag to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChangeNameBtn : MonoBehaviour {
	
	void Start () {
		
		Button btn = this.gameObject.GetComponent<Button>();
		btn.onClick.AddListener (ClickBtn);
	}
	
	private void ClickBtn()
	{
		ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Setting/ReName");
		ControlsBase<ReNameControls>.Instance.setTag(2);
	}
	
	
	void Update () {
		
	}
}
