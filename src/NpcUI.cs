/*
 * Shows the selected NPC's name, a random chat line and its outfit on a Spine skeleton, and sends
 * the panel's buttons to their dialogs. Refresh runs on Start, can be called again, and reads the
 * NPC from NpcControl each time.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Util;

public class NpcUI : MonoBehaviour
{
    public Text m_NpcName;
    public Text m_ChatText;
    public SkeletonAnimation m_skin;

    void Start ()
    {
        Refresh();
    }
	
	void Update ()
    {
		
	}

    public void Refresh()
    {
        m_NpcName.text = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_NpcName;

        int npcId = ControlsBase<NpcControl>.Instance.m_SelectNpcId;
        // With no chat ids, only a debug message is logged and the chat text keeps its previous
        // value.
        if (ControlsBase<NpcControl>.Instance.GetNpcObj(npcId).m_ChatList == null
            || ControlsBase<NpcControl>.Instance.GetNpcObj(npcId).m_ChatList.Count == 0)
        {
            Debug.Log("xuebeng");
        }
        else
        {
            // The int Range picks any index of m_ChatList.
            int id = ControlsBase<NpcControl>.Instance.GetNpcObj(npcId).m_ChatList[Random.Range(0, ControlsBase<NpcControl>.Instance.GetNpcObj(npcId).m_ChatList.Count)];
            // The chosen chat id is used as a key into the talks table.
            m_ChatText.text = FileDataManager.Instance.m_AdventurersTalksData[id].Talks_CN;
        }

        int[] iDressUpId = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_OutFit;
        Vector3[] tatColor = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_OutfitRGB;

        // For each outfit slot, loads the texture from Part/PartName, attaches it to the skeleton
        // slot named by Part, and tints that slot with the m_OutfitRGB entry at the same index.
        for (int i = 0; i < iDressUpId.Length; i++)
        {
            NpcOutfitDefine dData = FileDataManager.Instance.LoadDataByItemId<NpcOutfitDefine>(iDressUpId[i]);
            Texture2D textur = ResourcesLoad.Load<Texture2D>("Texture/UI/Npc/" + dData.Part + "/" + dData.PartName);
            SkeletonAnimationDressup.CreateRegionAttachmentByTexture(m_skin.skeleton.FindSlot(dData.Part),textur);
            m_skin.skeleton.FindSlot(dData.Part).SetColor(new Color(tatColor[i].x, tatColor[i].y, tatColor[i].z));
        }
    }

    public void ClickChat()
    {
        Debug.Log("Chat");
        // The chat button calls NpcPlacement on the selected NPC.
        ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).NpcPlacement();


    }

    public void ClickQuest()
    {
        Debug.Log("Quest");
        ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Quest/QuestChoose");
    }

    public void ClickServer()
    {
        Debug.Log("Server");
        ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/Server/Server");
    }

    public void ClickInfo()
    {
        Debug.Log("Info");
        ControlsBase<PopDialogControl>.Instance.popSecPageDialog("Prefab/NpcInfo/NpcInfo");
    }


    public void ClickClose()
    {
        // Clears GameView's NPC-touch flag before hiding this panel.
        GameView.Instance.m_IsTouchNpc = false;
        gameObject.SetActive(false);
    }
}
