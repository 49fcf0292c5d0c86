/*
 * Fills a scrolling list of guilds to join. Start builds seven entries with a random level and
 * member count. RefreshScroll then clears the layout group and instantiates one clickable row
 * prefab per entry, writing into its child Text objects named name, level and num. Clicking a row
 * or the create button pushes a tag onto the GuildViews tag stack and asks it to redraw, which
 * switches the visible guild panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AddGuildViews : MonoBehaviour {

    public InputField m_SearchContent;
    public VerticalLayoutGroup m_GuildContent;
    private List<GuildInfo> guildInfos = new List<GuildInfo>();
	// Use this for initialization
	void Start () {
        for (int i = 0; i < 7; i++)
        {
            GuildInfo info = new GuildInfo();
            info.name = "我的猫";
            // Random.Range with ints excludes the maximum, so levels run from 1 to 14 and member
            // counts from 1 to 98.
            info.level = Random.Range(1, 15);
            info.num = Random.Range(1, 99);
            guildInfos.Add(info);
        }
        RefreshScroll();
	}

    private void RefreshScroll()
    {
        // The search also returns the layout group's own object, and the name check keeps it;
        // Destroy only takes effect at the end of the frame.
        RectTransform[] allCom = m_GuildContent.GetComponentsInChildren<RectTransform>();
        foreach (RectTransform com in allCom)
        {
            if (com.name != "Content")
            {
                GameObject.Destroy(com.gameObject);
            }
        }
        for (int i = 0; i < guildInfos.Count; i++)
        {
            GameObject itemPrefab = (GameObject)GameObject.Instantiate(ResourcesLoad.Load("Prefab/Guild/guild_item"));
            itemPrefab.transform.SetParent(m_GuildContent.transform, false);
            Transform[] allCom1 = itemPrefab.transform.GetComponentsInChildren<Transform>();
            // A fresh copy is made on each iteration because the lambda would otherwise capture
            // the shared loop variable, and every button would see guildInfos.Count.
            int index = i;
            itemPrefab.GetComponent<Button>().onClick.AddListener(() => { gotoGuildInfo(index); });
            foreach (Transform com1 in allCom1)
            {
                switch (com1.name)
                {
                    case "name":
                        com1.GetComponent<Text>().text = guildInfos[i].name;
                        break;
                    case "level":
                        com1.GetComponent<Text>().text = "LV." + guildInfos[i].level;
                        break;
                    case "num":
                        com1.GetComponent<Text>().text = "公会成员:" + guildInfos[i].num;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public void gotoGuildInfo(int index)
    {
        // Tag 2 makes GuildViews show its guild info panel.
        ViewBase<GuildViews>.Instance.m_TagList.Add(2);
        ViewBase<GuildViews>.Instance.RefreshView();
    }

    public void onClickSearch()
    {
    }

    public void onClickCreateGuild()
    {
        ViewBase<GuildViews>.Instance.m_TagList.Add(5);
        ViewBase<GuildViews>.Instance.RefreshView();
    }

	// Update is called once per frame
	void Update () {
	
	}

    private class GuildInfo
    {
        public string name;
        public int level;
        public int num;
    }
}
