/*
 * A panel whose only behaviour is hiding itself on close.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialViews : MonoBehaviour {
	
	void Start () {

	
	}
	

	void Update () {
	
	}

	public void onClickClose(){
		gameObject.SetActive(false);
	}
}
