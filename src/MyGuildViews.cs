/*
 * Backs the own-guild panel. Its settings and applications buttons push tags 6 and 4 onto the
 * GuildViews stack and redraw it, swapping to the settings or application panel. The nested
 * classes describe row data for the Presented, Help, Member and Activity lists held in the four
 * layout groups.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyGuildViews : ViewBase<MyGuildViews> {
    public Text m_GuildName;
    public Text m_GuildPresident;
    public Text m_GuildLevel;
    public Text m_GuildNum;

    public GameObject m_SettingBtn;
    public GameObject m_ApplyBtn;
    public GameObject m_DismissBtn;

    public VerticalLayoutGroup m_Presented;
    public VerticalLayoutGroup m_Help;
    public GridLayoutGroup m_Member;
    public VerticalLayoutGroup m_Activity;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void onClickSetting()
    {
        // Writes the list directly rather than through AddTagList, and RefreshView must follow for
        // the change to show.
        ViewBase<GuildViews>.Instance.m_TagList.Add(6);
        ViewBase<GuildViews>.Instance.RefreshView();
    }

    public void onClickApply()
    {
        ViewBase<GuildViews>.Instance.m_TagList.Add(4);
        ViewBase<GuildViews>.Instance.RefreshView();
    }

    public void onClickDismiss()
    {

    }

    private class PresentedInfo
    {
        public int treasureType;
        public long time;
    }

    private class HelpInfo
    {
        public int icon;
        public string name;
        public string taskStr;
        public int currentNum;
        public int allNum;
    }

    private class MemberInfo
    {
        public string name;
        public int level;
    }

    private class ActivityInfo
    {
        public string name;
        public long time;
    }
}
