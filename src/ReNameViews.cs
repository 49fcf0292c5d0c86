/*
 * Rename dialog for either an NPC or the player; the tag held in ReNameControls decides which one
 * the confirm button renames.
 */
using UnityEngine;
using UnityEngine.UI;
using Util;

public class ReNameViews : MonoBehaviour
{

    public InputField m_InputName;
    public Image m_Diamond;
    public Text m_Price;
    void Start ()
    {
        ControlsBase<ReNameControls>.Instance.Init();

        // Before the player's first rename, the diamond icon is hidden, the price reads "first
        // time free", and the text is moved to x 0.
        if (ControlsBase<SettingControl>.Instance.getReNameCount() == 0)
        {
            m_Diamond.gameObject.SetActive(false);
            m_Price.text = "第一次免费";
            m_Price.transform.localPosition = new Vector3(0, m_Price.transform.localPosition.y);
        }
    }
	
	void Update ()
    {
		
	}

    public void onClickBtn()
    {
        if (string.IsNullOrEmpty(m_InputName.text))
        {
            Debug.Log("请输入昵称");
            return;
        }

        //防止按钮多次点击
        if (ControlsBase<ReNameControls>.Instance.getTag() == 0)
        {
            return;
        }

        // Tag 1 renames the selected NPC at no cost and runs the NPC panel's refresh callback.
        if (ControlsBase<ReNameControls>.Instance.getTag() == 1)
        {
            ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_NpcName = m_InputName.text;
            ControlsBase<ReNameControls>.Instance.RefreshNpcReNameView();
        }
        else if (ControlsBase<ReNameControls>.Instance.getTag() == 2)
        {
            // Tag 2 renames the player. The first rename is free; later ones apply only when
            // addDiamond(-100) returns true. The rename count rises only when the rename goes
            // through, and the save runs either way.
            if (ControlsBase<SettingControl>.Instance.getReNameCount() == 0)
            {
                ControlsBase<UserBaseInfoControl>.Instance.setName(m_InputName.text);
                ControlsBase<ReNameControls>.Instance.RefreshUserReNameView();
                ControlsBase<SettingControl>.Instance.setReNameCount(ControlsBase<SettingControl>.Instance.getReNameCount() + 1);
            }
            else if (ControlsBase<UserBaseInfoControl>.Instance.addDiamond(-100))
            {
                ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceDiamond_ReName", 100);
                ControlsBase<UserBaseInfoControl>.Instance.setName(m_InputName.text);
                ControlsBase<ReNameControls>.Instance.RefreshUserReNameView();
                ControlsBase<SettingControl>.Instance.setReNameCount(ControlsBase<SettingControl>.Instance.getReNameCount() + 1);
            }
            SaveDataManager.Instance.SaveDate();
        }

        // With the tag at 0, further clicks return early until a caller sets the tag again.
        ControlsBase<ReNameControls>.Instance.setTag(0);

    }
}
