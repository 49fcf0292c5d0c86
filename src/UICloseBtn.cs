using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 关闭按钮：点击后销毁它所在的对话框（m_Dialog）。A dialog opened through PopDialogControl is a
/// new copy each time, so closing destroys it rather than hiding it.
/// </summary>
public class UICloseBtn : MonoBehaviour {

	public GameObject m_Dialog;

	void Start () {

		Button btn = this.gameObject.GetComponent<Button>();
		btn.onClick.AddListener (ClickBtn);
	}

	private void ClickBtn()
	{
		Destroy(m_Dialog);
	}


	void Update () {
	
	}
}
