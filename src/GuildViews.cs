/*
 * Switches between six guild panels using a stack of integer tags. Other views push a tag and call
 * RefreshView, which hides every panel, shows only the one matching the top tag and sets the title
 * text. Closing pops one tag and redraws, or hides the whole window when only one tag is left, so
 * the stack works as back navigation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildViews : ViewBase<GuildViews>
{

    public Text m_TipText;
    public GameObject m_AddGuild;
    public GameObject m_GuildInfo;
    public GameObject m_MyGuild;
    public GameObject m_ApplyView;
    public GameObject m_CreateGuild;
    public GameObject m_ChanggeSetting;
    /// <summary>
    /// Tags: 1 join, 2 guild info, 3 my guild, 4 applications, 5 create, 6 settings.
    /// </summary>
    public List<int> m_TagList = new List<int>();
    // Use this for initialization
    void Start()
    {
        AddTagList(1);
        RefreshView();
    }

    public void RefreshView()
    {
        m_AddGuild.SetActive(false);
        m_GuildInfo.SetActive(false);
        m_MyGuild.SetActive(false);
        m_ApplyView.SetActive(false);
        m_CreateGuild.SetActive(false);
        m_ChanggeSetting.SetActive(false);
        // Reads the last element, so the list must not be empty; a tag outside 1 to 6 leaves all
        // panels hidden and the title unchanged.
        if (m_TagList[m_TagList.Count - 1] == 1)
        {
            m_AddGuild.SetActive(true);
            m_TipText.text = "加入公会";
        }
        else if (m_TagList[m_TagList.Count - 1] == 2)
        {
            m_GuildInfo.SetActive(true);
            m_TipText.text = "公会信息";
        }
        else if (m_TagList[m_TagList.Count - 1] == 3)
        {
            m_MyGuild.SetActive(true);
            m_TipText.text = "我的公会";
        }
        else if (m_TagList[m_TagList.Count - 1] == 4)
        {
            m_ApplyView.SetActive(true);
            m_TipText.text = "查看申请";
        }
        else if (m_TagList[m_TagList.Count - 1] == 5)
        {
            m_CreateGuild.SetActive(true);
            m_TipText.text = "创建公会";
        }
        else if (m_TagList[m_TagList.Count - 1] == 6)
        {
            m_ChanggeSetting.SetActive(true);
            m_TipText.text = "变更设置";
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void AddTagList(int tag)
    {
        if (m_TagList != null)
        {
            m_TagList.Add(tag);
        }
    }

    public void RemoveTagList()
    {
        if (m_TagList.Count > 0)
        {
            m_TagList.RemoveAt(m_TagList.Count - 1);
        }
    }

    public void onClickClose()
    {
        if (m_TagList.Count > 0)
        {
            if (m_TagList.Count == 1)
            {
                // The remaining tag is not removed, so the list stays non-empty for RefreshView.
                this.gameObject.SetActive(false);
            }
            else
            {
                RemoveTagList();
                RefreshView();
            }
        }
    }
}
