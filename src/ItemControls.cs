/*
 * Turns reward strings into player gains. A reward string holds entries separated by '|', each
 * made of four '-'-separated integers: type, id, count and an extra value. getItems runs on the
 * HALL_ITEM_GET event once Init has attached it. It parses the string with getItemInfos, adds each
 * entry to coins, diamonds, backpack materials, props or a new NPC, logs a statistics event for
 * most types, and saves once at the end. getItemIconStr maps a type and id to a texture path.
 */
using System;
using UnityEngine;
using System.Security.AccessControl;
using System.Collections.Generic;

public class ItemControls:ControlsBase<ItemControls> {
    
	public void Init()
    { 
        InitEventListener();
    }

    public void InitEventListener()
    {
        Engine.EventsMgr.Instance.AttachEvent(HALL_EVENT_TYPE.HALL_ITEM_GET.ToString(), getItems);
    }

    public void RemoveEventListener()
    {
        Engine.EventsMgr.Instance.DetachEvent(HALL_EVENT_TYPE.HALL_ITEM_GET.ToString(), getItems);
    }

    //获得物品图标
    public string getItemIconStr(string data)
    {
        string ret = string.Empty;
        string itemString = data; 
        string[] item_Array = itemString.Split(new char[]{'-'});
        if (item_Array.Length <= 0)
        {
            return ret;
        }

        // The first field must be an integer or int.Parse throws; every type except 15 also reads
        // the second field, so an input such as "2" with no '-' throws there.
        int type = int.Parse(item_Array[0]);

        // Example: "2-5003" gives "Texture/UI/CreateItem/5003" and "16-7" gives
        // "Texture/UI/Item_Icon/7"; an unlisted type returns the empty string.
        if (type == 2)
        {
            //材料
            ret = "Texture/UI/CreateItem/" + item_Array[1];
        }
        else if (type == 1)
        {
            //素材
            ret = "Texture/UI/Material/" + item_Array[1];
        }
        else if (type == 15)
        {
            //npc
            ret = "Texture/UI/Public/pb_tx_npc_01";
        }
        else if (type == 16)
        {
            //道具
            ret = "Texture/UI/Item_Icon/" + item_Array[1];
        }else if(type == 28)
        {
            //货币
            if (item_Array[1] == "280001")
            {
                // Within type 28 only id 280001 gets this icon; every other id gets the coin icon.
                ret = "Texture/UI/Public/icon_zuanshi_01";
            }else{
                ret = "Texture/UI/Hall/Icon_coin_01";
            }
        }

        return ret;
    }

	//获得道具图标
    public Sprite getItemIcon(int data)
    {
        if (data <= 0)
        {
            return null;
        }
        int id = data;
		Sprite objSprite = null;
        return objSprite;
    }

    public Sprite getPublicIcon(int data)
    {
        if (data <= 0)
        {
            return null;
        }

        int id = data;
        Sprite objSprite = null;
        return objSprite;
    }

    //获取物品
    public void getItems(object data)
    {
        // A null payload casts to null and passes this check, but getItemInfos then returns null
        // and the method exits.
        if((string)data == string.Empty)
             return;

        ItemStruct[] item_array = getItemInfos((string)data);
        if(item_array == null)
            return;

        foreach(ItemStruct tempitem in item_array)
        {
            // Type 28 with id 280001 goes to diamonds and every other id to coins, each with its
            // own statistics event name.
            if(tempitem.tp == 28)
            {
                if(tempitem.id == 280001)
                {
                    ControlsBase<StatisticControl>.Instance.CustomEvent("AddDiamond_Reward",tempitem.nums);
                    ControlsBase<UserBaseInfoControl>.Instance.addDiamond(tempitem.nums);
                }else{
                    ControlsBase<StatisticControl>.Instance.CustomEvent("AddCoin_Reward",tempitem.nums);
                    ControlsBase<UserBaseInfoControl>.Instance.addCoins(tempitem.nums);
                }
                
            }
            else if(tempitem.tp == 1)
            {
                // Id 10000 adds the count to every key of table 1 in m_DictAllFileData: three keys
                // and a count of 5 give three backpack additions of 5.
                if(tempitem.id == 10000){
                    foreach(KeyValuePair<int, System.Object> temp in Util.Singleton<FileDataManager>.Instance.m_DictAllFileData[1])
                    {
                        ControlsBase<BackpackControl>.Instance.addBackpackItem(temp.Key,tempitem.nums);
                        ControlsBase<StatisticControl>.Instance.CustomEvent("AddMaterial_Reward_" + temp.Key,tempitem.nums);
                    }
                }else{
                    ControlsBase<BackpackControl>.Instance.addBackpackItem(tempitem.id,tempitem.nums);
                    ControlsBase<StatisticControl>.Instance.CustomEvent("AddMaterial_Reward_" + tempitem.id,tempitem.nums);
                }
                
            }
            else if (tempitem.tp == 15)
            {
                // Each type-15 entry makes one NPC whatever its count: the prefab is instantiated
                // only to run InitData, the Npc component is registered under m_NpcTag, the
                // backpack gets that tag with count 1, the tag advances, and the GameObject is
                // destroyed.
                GameObject goNPC = GameObject.Instantiate(ResourcesLoad.Load<GameObject>("Prefab/Npc/Npc")) as GameObject;
                Npc npcObj = goNPC.GetComponent<Npc>();
                npcObj.m_npcID = NpcControl.Instance.m_NpcTag;
                npcObj.m_IsInScene = false;
                npcObj.InitData();

                // Dictionary.Add throws if the tag is already a key, so m_NpcTag must stay ahead
                // of every registered id.
                NpcControl.Instance.m_dictNpcObj.Add(npcObj.m_npcID,npcObj);
                BackpackControl.Instance.addBackpackItem(NpcControl.Instance.m_NpcTag,1);
                NpcControl.Instance.m_NpcTag++;
                GameObject.Destroy(goNPC);

            }else if(tempitem.tp == 16)
            {
                //道具
                ControlsBase<BackpackControl>.Instance.addPropItem(tempitem.id,tempitem.nums);
                ControlsBase<StatisticControl>.Instance.CustomEvent("AddProp_" + tempitem.id,tempitem.nums);
            }
        }
        // Saved once after all entries; an exception part-way leaves earlier gains applied but not
        // saved by this call.
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
    }

    //解析物品信息
    public ItemStruct[] getItemInfos(string itemInfos)
    {
        if(string.IsNullOrEmpty(itemInfos))
        {
            return null;
        }

        string[] itemsString = itemInfos.Split(new char[]{'|'});
        ItemStruct[] item = new ItemStruct[itemsString.Length];
        for(int i = 0 ; i < itemsString.Length;i++)
        {
            try
            {
                string[] itemString = itemsString[i].Split(new char[]{'-'});
                // A single entry without exactly four fields makes the whole result null, so
                // nothing from that string is applied; non-integer fields make int.Parse throw,
                // and the catch rethrows it. Example: "28-280001-50-0|1-10000-3-0" gives two
                // items.
                if(itemString.Length != 4)
                {
                    return null;
                }
                string tpStr = itemString[0];
                string idStr = itemString[1];
                string numsStr = itemString[2];
                string exStr = itemString[3];

                item[i].tp = int.Parse(tpStr);
                item[i].id = int.Parse(idStr);
                item[i].nums = int.Parse(numsStr);
                item[i].ex = int.Parse(exStr);
            }catch(Exception e)
            {
                throw e;
            }
        }

        return item;
    }

    public UnityEngine.Object getItemPics(string itemInfos)
    {
        UnityEngine.Object ret = null;
        
        return ret;
    }

}
