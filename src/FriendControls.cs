using UnityEngine;
using DG.Tweening;
/// <summary>
/// This is a plain singleton reached through Instance, not a component.
/// </summary>
public class FriendControls :ControlsBase<FriendControls>  {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
