/*
 * Shows one guild's details. Start first fills a member list, then InitView writes fixed header
 * texts, clears the member grid and instantiates a member row prefab per entry, filling child Text
 * objects by name. Only the member whose president value is 1 keeps its president marker visible.
 * The join button pushes tag 3 onto the GuildViews stack so it switches to the my-guild panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class GuildInfoViews : MonoBehaviour {
    public Text m_GuildName;
    public Text m_GuildLevel;
    public Text m_GuildExp;
    public Text m_GuildNeed;
    public GridLayoutGroup m_MemberContent;
    private List<MemberInfo> MemberInfos = new List<MemberInfo>();
	// Use this for initialization
	void Start () {
        // InitData must run first, because InitView only renders what MemberInfos already holds.
        InitData();
        InitView();
	}

    public void InitData()
    {
        // The list is not cleared here, so each call appends six more members.
        for (int i = 0; i < 6; i++)
        {
            MemberInfo info = new MemberInfo();
            info.icon = 1;
            info.name = "一一";
            // Level runs from 2 to 99 because the int maximum is exclusive.
            info.level = UnityEngine.Random.Range(2, 100);
            // Gives values 1 to 6, so only the first member is marked as president in InitView.
            info.president = i + 1;
            MemberInfos.Add(info);
        }
    }

    public void InitView()
    {
        m_GuildName.text = "名称:天下第二";
        m_GuildLevel.text = "等级:Lv.20";
        m_GuildExp.text = "EXP:1500/3000";
        m_GuildNeed.text = "要求等级:30";
        // The grid's own object is among the results and is kept by the name check.
        RectTransform[] allCom = m_MemberContent.GetComponentsInChildren<RectTransform>();
        foreach (RectTransform com in allCom)
        {
            if (com.name != "Content")
            {
                GameObject.Destroy(com.gameObject);
            }
        }
        for (int i = 0; i < MemberInfos.Count; i++)
        {
            GameObject itemPrefab = (GameObject)GameObject.Instantiate(ResourcesLoad.Load("Prefab/Guild/member_item"));
            itemPrefab.transform.SetParent(m_MemberContent.transform, false);
            Transform[] allCom1 = itemPrefab.transform.GetComponentsInChildren<Transform>();
            int index = i;
            foreach (Transform com1 in allCom1)
            {
                switch (com1.name)
                {
                    case "avatar":
                        break;
                    case "name":
                        com1.GetComponent<Text>().text = MemberInfos[i].name;
                        break;
                    case "level":
                        com1.GetComponent<Text>().text = "LV." + MemberInfos[i].level;
                        break;
                    case "president":
                        if (MemberInfos[i].president != 1)
                        {
                            com1.gameObject.SetActive(false);
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public void onClickJoin()
    {
        ViewBase<GuildViews>.Instance.m_TagList.Add(3);
        ViewBase<GuildViews>.Instance.RefreshView();
    }
	// Update is called once per frame
	void Update () {
	
	}

    private class MemberInfo
    {
        public int icon;
        public string name;
        public int level;
        public int president;
    }
}
