/*
 * Shows a friend list. Start fills six entries with a random icon id (0–3), a random level (0–49)
 * and the same fixed name, then RefreshScroll rebuilds one prefab row per entry under
 * m_FriendContent. Each row's close button opens a confirmation popup, and only confirming removes
 * that entry and rebuilds the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class FriendViews : ViewBase<FriendViews>
{
    class FriendInfo
    {
        public string name;
        public int level;
        public int iconId;
    }

    public VerticalLayoutGroup m_FriendContent;

    List<FriendInfo> friendInfos = new List<FriendInfo>();

    void Start()
    {
        for (int i = 0; i < 6; i++)
        {
            FriendInfo info = new FriendInfo();
            info.iconId = Random.Range(0, 4);
            info.name = "发财发过周润发";
            info.level = Random.Range(0, 50);
            friendInfos.Add(info);
        }

        RefreshScroll();
    }
    void RefreshScroll()
    {
        // The results include m_FriendContent's own transform, so the object named "Content" is
        // skipped while every other transform under it is destroyed. Destroy only takes effect at
        // the end of the frame.
        RectTransform[] rtms = m_FriendContent.GetComponentsInChildren<RectTransform>();
        foreach (RectTransform rtm in rtms)
        {
            if (rtm.name != "Content")
            {
                Destroy(rtm.gameObject);
            }
        }
        for (int i = 0; i < friendInfos.Count; i++)
        {
            GameObject item = Instantiate((GameObject)ResourcesLoad.Load("Prefab/Friend/friend_item"));
            item.transform.SetParent(m_FriendContent.transform, false);

            Transform[] trans = item.transform.GetComponentsInChildren<Transform>();
            // The lambda captures a per-iteration copy, so each button deletes its own row. Every
            // rebuild adds fresh listeners, so indices stay aligned with friendInfos after a
            // removal.
            int index = i;
            foreach (Transform tm in trans)
            {
                switch (tm.name)
                {
                    case "avatar":

                        break;
                    case "name":
                        tm.GetComponent<Text>().text = friendInfos[i].name;
                        break;
                    case "level":
                        // Shown as "LV." followed by the level, e.g. "LV.12".
                        tm.GetComponent<Text>().text = "LV." + friendInfos[i].level;
                        break;
                    case "close":
                        tm.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            delectFriendBtn(index);
                        });
                        break;
                    default:

                        break;
                }
            }
        }
    }
    void Update()
    {

    }

    public void onClickClose()
    {
        gameObject.SetActive(false);
    }
    public void addFriendBtn()
    {
        ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Friend/addFriend");
    }
    public void delectFriendBtn(int index)
    {
        ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Friend/delectFriend", () =>
        {
            // Runs only in the popup's confirm callback; the rebuild then renumbers all rows.
            friendInfos.RemoveAt(index);
            RefreshScroll();
        });
    }
}
