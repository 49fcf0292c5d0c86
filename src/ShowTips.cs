/*
 * After Start, calls ChangeTips every three seconds, which writes a fixed text only while the list
 * holds at least one entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShowTips : MonoBehaviour {

	public Text m_showText;
	
	private List<string> m_showInfos;	
	void Start () {		
		m_showInfos = new List<string>();
		InvokeRepeating ("ChangeTips",0f,3f);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void ChangeTips(){
		if(m_showInfos.Count>0){
			m_showText.text = "tips";
		}
	}
}
