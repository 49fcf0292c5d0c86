/*
 * On click, opens the settings dialog as a second-level page.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettingBtn : MonoBehaviour {

	void Start () {

		Button btn = this.gameObject.GetComponent<Button>();
		btn.onClick.AddListener (ClickBtn);
	}

	private void ClickBtn()
	{
		ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Setting/Setting");

	}
	

	void Update () {
	
	}
}
