/*
 * Holds a reward dialog's content text; Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardDialogView : ViewBase<RewardDialogView>
{
    public Text m_Content;
    void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}
}
