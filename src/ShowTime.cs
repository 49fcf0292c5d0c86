using UnityEngine;
using UnityEngine.UI;

public class ShowTime : MonoBehaviour {

	public Text m_UILabel;
	// Use this for initialization
	void Start () {
		// Falls back to a Text on the same object when none is assigned.
		if(m_UILabel == null){
			m_UILabel = GetComponent<Text>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m_UILabel != null){
			System.DateTime sys = System.DateTime.Now;
			// Rewritten every frame from local time, using the current culture's short time
			// format.
			m_UILabel.text = sys.ToShortTimeString();
		}
	}
}
