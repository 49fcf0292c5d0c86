/*
 * Shows one entry of the craft queue, with its remaining time and progress fill. The time left is
 * recomputed each frame from timestamps: duration minus time elapsed since StartTime minus
 * AccelerateTime. When it falls below zero, Update marks the CreateInfo complete and calls
 * RefreshCreate. RefreshCreate then gives food to the backpack, flags furniture complete, removes
 * the entry from CreateControl's dictionary and list, and asks for the progress view to refresh.
 * ClickSpeedUp sets the quicken type and craft id on QuickenControl before opening the speed-up
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CreateItem : MonoBehaviour
{
    public Image m_Icon;
    public Text m_CreateTimeLeft;
    public Image m_ProgressFill;

    [HideInInspector]
    public int m_CreateId;
    [HideInInspector]
    public float m_TimeLeft;
    public CreateInfo m_CreateInfo;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The isComplete flag makes the completion path run only once from Update, even though
        // m_TimeLeft stays negative afterwards.
        if (m_TimeLeft < 0 && !m_CreateInfo.isComplete)
        {
            m_CreateInfo.isComplete = true;
            RefreshCreate();
        }
        else
        {
            m_TimeLeft -= Time.deltaTime;

            if (m_CreateTimeLeft != null && m_ProgressFill != null)//刷新制作时间和制作进度
            {
                long currentStamp=TimeUtil.GetTimeStamp(true);
                // Example: Time 60, started 20 s ago, 10 s accelerated gives 60 - 20 - 10 = 30 s
                // left. The fill is then 30 / 60 = 0.5, so it shrinks from 1 toward 0.
                m_TimeLeft=m_CreateInfo.Time - (currentStamp - m_CreateInfo.StartTime)-m_CreateInfo.AccelerateTime;
                m_CreateTimeLeft.text = "" + TimeUtil.GetSecondStrings((long)m_TimeLeft);
                m_ProgressFill.fillAmount = m_TimeLeft / m_CreateInfo.Time;
            }
        }
    }

    //刷新当前创建项
    public void RefreshCreate()
    {
        // Without a CreateInfo there is nothing to show, so the entry keeps its current look.
        if (m_CreateInfo != null)
        {
            if (!m_CreateInfo.isComplete)
            {
                long currentStamp=TimeUtil.GetTimeStamp(true);
                m_TimeLeft = m_CreateInfo.Time - (currentStamp - m_CreateInfo.StartTime) - m_CreateInfo.AccelerateTime;
            }
            else
            {
                // Rewards are given before the entry leaves the queue. Food, which has Eatable 1,
                // is added in the stored quantity, and furniture, which has Eatable 2, marks its
                // furniture object complete by CreateInfo.Id.
                CreateComplete();
                if (Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine>(m_CreateInfo.Type).Eatable == 2)
                {
                    ControlsBase<FurnitureControl>.Instance.GetFurnitureObj(m_CreateInfo.Id).m_IsComplete = true;
                }
                // The dictionary is keyed by m_CreateId, and the list is searched for entries
                // whose Id equals m_CreateId.
                ControlsBase<CreateControl>.Instance.m_dictCreateObj.Remove(m_CreateId);//把物品从创建字典中删除
                List<CreateInfo> createList = ControlsBase<CreateControl>.Instance.getCreateInfoList();
                for (int i = 0; i < createList.Count; i++)
                {
                    if (createList[i].Id == m_CreateId)
                    {
                        
                        createList.RemoveAt(i);
                        ControlsBase<CreateControl>.Instance.setCreateInfoList(createList);
                    }
                }
                ControlsBase<CreateControl>.Instance.RefreshCreateProgressView();
            }


            
           
            // The icon is set on both paths. Its sprite path comes from the craft type, and the
            // same craft data's Zoom sets the scale.
            m_Icon.overrideSprite = ResourcesLoad.Load<Sprite>("Texture/UI/CreateItem/" + m_CreateInfo.Type);
            m_Icon.SetNativeSize();
            CraftDataDefine data = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine>(m_CreateInfo.Type);
            m_Icon.transform.localScale = new Vector3(data.Zoom, data.Zoom);
            
        }
    }

    //制作完成获得物品
    public void CreateComplete()
    {
        if (Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<CraftDataDefine>(m_CreateInfo.Type).Eatable == 1)
        {
            ControlsBase<BackpackControl>.Instance.addFoodItem(m_CreateInfo.Type, m_CreateInfo.num);
        }
    }

    //加速按钮
    public void ClickSpeedUp()
    {
        // Type 2 and this entry's id are stored on QuickenControl before the speed-up dialog is
        // opened.
        ControlsBase<QuickenControl>.Instance.setQuickenType(2);
        ControlsBase<QuickenControl>.Instance.setCraftId(m_CreateInfo.Id);
        ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Quicken/QuickView");
        Debug.Log("speedUp");
    }
}
