/*
 * Lets the player edit an outfit on a Spine skeleton preview, either for the currently selected
 * NPC (m_DressUpTag 0) or for the player's own character (any other tag). Init copies the owner's
 * part item ids and RGB tints into m_Outfit and m_OutfitRGB. RefreshView, ClickLeft, ClickRight,
 * ClickRandom and Scroll change only those copies and redraw the matching skeleton slots.
 * ClickConfirm charges 50 diamonds, writes clones back to the owner and saves. Init must run
 * before any other method, since all of them index the two arrays, and parts 2 and 4 drive parts 3
 * and 7 respectively.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class DressUpView : ViewBase<DressUpView>
{

    /// <summary>
    /// Chooses whose outfit is edited and written back: 0 means the NPC at NpcControl's
    /// m_SelectNpcId, any other value means the player's own outfit.
    /// </summary>
    [HideInInspector]
    public int m_DressUpTag;

    /// <summary>
    /// One label per outfit position, indexed in parallel with m_Outfit, so it needs at least as
    /// many entries as m_Outfit.
    /// </summary>
    public Text[] m_txtPart;

    public GameObject m_Palette;

    public SkeletonAnimation m_skin;

    public Scrollbar m_RBar;

    public Scrollbar m_GBar;

    public Scrollbar m_BBar;

    /// <summary>
    /// Working copy of the outfit item ids; the array index is the part position, which ClickRandom
    /// also treats as the outfit Type and the skeleton slot number.
    /// </summary>
    private int[] m_Outfit;

    /// <summary>
    /// Working tint per part position; x, y, z become the r, g, b of a Color and are written from
    /// scrollbar values, so each stays in 0..1.
    /// </summary>
    private Vector3[] m_OutfitRGB;

    /// <summary>
    /// Part position that Scroll recolors; set by OpenPalette and 0 until then.
    /// </summary>
    private int m_PaletteTag;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init()
    {
        int[] Outfit = new int[11];
        Vector3[] OutfitRGB = new Vector3[11];
        if (m_DressUpTag == 0)
        {
            Outfit = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_OutFit;

            OutfitRGB = ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_OutfitRGB;
        }
        else
        {
            Outfit = ControlsBase<UserBaseInfoControl>.Instance.getOutfit();

            OutfitRGB = ControlsBase<UserBaseInfoControl>.Instance.getOutfitRGB();
        }
        // New arrays are filled element by element, so edits in this view change only these copies
        // until ClickConfirm writes clones back; OutfitRGB must be at least as long as Outfit or
        // the copy throws.
        m_Outfit = new int[Outfit.Length];
        m_OutfitRGB = new Vector3[OutfitRGB.Length];
        for (int i = 0; i < Outfit.Length; i++)
        {
            m_Outfit[i] = Outfit[i];
            m_OutfitRGB[i] = OutfitRGB[i];
        }
    }

    /// <summary>
    /// Redraws every part from m_Outfit and m_OutfitRGB: loads the texture at
    /// Texture/UI/Npc/&lt;Part&gt;/&lt;PartName&gt;, builds an attachment on the slot named Part,
    /// applies the tint, then rewrites the label.
    /// </summary>
    public void RefreshView()
    {
        for (int i = 0; i < m_Outfit.Length; i++)
        {
            NpcOutfitDefine NpcOutfit = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[i]);
            Texture2D texture2D = ResourcesLoad.Load<Texture2D>("Texture/UI/Npc/" + NpcOutfit.Part + "/" + NpcOutfit.PartName);
            SkeletonAnimationDressup.CreateRegionAttachmentByTexture(m_skin.skeleton.FindSlot(NpcOutfit.Part), texture2D);
            m_skin.skeleton.FindSlot(NpcOutfit.Part).SetColor(new Color(m_OutfitRGB[i].x, m_OutfitRGB[i].y, m_OutfitRGB[i].z));

            // Collects every definition sharing this part's Type in m_DictOutfitData enumeration
            // order, the same order ClickLeft and ClickRight step through, so the label number
            // matches the arrow position.
            List<NpcOutfitDefine> NpcOutfitDefines = new List<NpcOutfitDefine>();
            foreach(KeyValuePair<int,object> dict in Util.Singleton<FileDataManager>.Instance.m_DictOutfitData)
            {
                if (((NpcOutfitDefine)dict.Value).Type == NpcOutfit.Type)
                {
                    NpcOutfitDefines.Add((NpcOutfitDefine)dict.Value);
                }
            }

            // Position of the current PartName in that list; stays 0 when nothing matches.
            int index = 0;
            for (int j = 0; j < NpcOutfitDefines.Count; j++)
            {
                if (NpcOutfitDefines[j].PartName == NpcOutfit.PartName)
                {
                    index = j;
                    break;
                }
            }
            // Label is Part_CN plus the zero-based position, e.g. the third match of its Type
            // shows Part_CN followed by "2".
            m_txtPart[i].text = NpcOutfitDefines[index].Part_CN + index.ToString();
        }
    }

    /// <summary>
    /// Discards unconfirmed edits; Init must come first because RefreshView reads the arrays it
    /// rebuilds.
    /// </summary>
    public void ClickReset()
    {
        Init();
        RefreshView();
    }

    /// <summary>
    /// Picks a random definition for each slot position i from the AdventurersOutfit config,
    /// treating i as the outfit Type. m_Outfit therefore needs an entry per skeleton slot, and
    /// every Type needs at least one definition, since an empty list makes the pick index out of
    /// range.
    /// </summary>
    public void ClickRandom()
    {
        List<NpcOutfitDefine> NpcOutfits = Util.Singleton<ConfigDataManager>.Instance.LoadJson<NpcOutfitDefine>("AdventurersOutfit");

        for (int i = 0; i < m_skin.skeleton.slots.Count; i++)
        {
            List<NpcOutfitDefine> NpcOutfitDefines = new List<NpcOutfitDefine>();
            foreach (NpcOutfitDefine NpcOutfit in NpcOutfits)
            {
                if (NpcOutfit.Type == i)
                {
                    NpcOutfitDefines.Add(NpcOutfit);
                }
            }

            // The integer overload excludes its upper bound, so r runs from 0 to Count - 1.
            int r = UnityEngine.Random.Range(0, NpcOutfitDefines.Count);

            m_Outfit[i] = NpcOutfitDefines[r].Item_ID;

            // Part 3 is re-picked to match part 2, which i has already passed. Its PartName's last
            // two characters are kept, and a candidate wins when its PartName equals its own Part
            // plus "_" plus those characters. For example, if part 2 ends in "07", the candidate
            // named <Part>_07 wins. When several match the last wins; with no match the random
            // pick stays.
            if (i == 3)
            {
                NpcOutfitDefine No = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[2]);

                string str = No.PartName;

                foreach (NpcOutfitDefine Ho in NpcOutfitDefines)
                {
                    if (Ho.PartName == Ho.Part + "_" + str.Substring(str.Length - 2, 2))
                    {
                        m_Outfit[i] = Ho.Item_ID;
                    }
                }
            }

            // Same matching as above, with part 7 following part 4, which the loop has already
            // set.
            if (i == 7)
            {
                NpcOutfitDefine No = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[4]);

                string str = No.PartName;
                foreach (NpcOutfitDefine Ho in NpcOutfitDefines)
                {
                    if (Ho.PartName == Ho.Part + "_" + str.Substring(str.Length - 2, 2))
                    {
                        m_Outfit[i] = Ho.Item_ID;
                    }
                }
            }
        }

        // Only a redraw; nothing is written back until ClickConfirm.
        RefreshView();
    }

    /// <summary>
    /// Applies the edited outfit to its owner for 50 diamonds and saves.
    /// </summary>
    public void ClickConfirm()
    {
        // If addDiamond refuses the charge, nothing is written or saved.
        if (ControlsBase<UserBaseInfoControl>.Instance.addDiamond(-50) == false) return;
        // Logged only after the charge has gone through.
        ControlsBase<StatisticControl>.Instance.CustomEvent("ReduceDiamond_DressUp", 50);

        if (m_DressUpTag == 0)
        {
            // Clones are handed over so later edits in this view do not change the NPC's arrays.
            ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_OutFit = (int[])m_Outfit.Clone();

            ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).m_OutfitRGB = (Vector3[])m_OutfitRGB.Clone();
            // Runs after both arrays are assigned, so the NPC rebuilds from the new ids and tints.
            ControlsBase<NpcControl>.Instance.GetNpcObj(ControlsBase<NpcControl>.Instance.m_SelectNpcId).InitOutfit();

            // These panels are found by their instance names and refreshed only if they are
            // currently open.
            GameObject NpcInfo = GameObject.Find("NpcInfo(Clone)");
            if (NpcInfo != null)
            { 
                NpcInfo.GetComponent<NpcInfoView>().InitView();
            }

            GameObject NpcOperate = GameObject.Find("NpcOperate");

            if (NpcOperate != null)
            {
                NpcOperate.GetComponent<NpcUI>().Refresh();
            }
        }
        else
        {
            // The player's outfit gets clones too; the game view header and any open settings
            // panel are then refreshed from it.
            ControlsBase<UserBaseInfoControl>.Instance.setOutfit((int[])m_Outfit.Clone());
            ControlsBase<UserBaseInfoControl>.Instance.setOutfitRGB((Vector3[])m_OutfitRGB.Clone());

            ViewBase<GameView>.Instance.RefreshHead();

            GameObject Setting = GameObject.Find("Setting(Clone)");

            if (Setting != null)
            {
                Setting.GetComponent<SettingViews>().RefreshHead();
            }
        }
        // Runs once for either branch, after the charge and the write-back.
        Util.Singleton<SaveDataManager>.Instance.SaveDate();
    }

    /// <summary>
    /// tag is the part position whose tint the three scrollbars will edit.
    /// </summary>
    public void OpenPalette(int tag)
    {
        m_PaletteTag = tag;
        // The bars are loaded from the stored tint before the palette is shown, so they start at
        // the part's current color.
        m_RBar.value = m_OutfitRGB[tag].x;
        m_GBar.value = m_OutfitRGB[tag].y;
        m_BBar.value = m_OutfitRGB[tag].z;
        m_Palette.SetActive(true);
        Debug.Log(m_PaletteTag);
    }

    public void ClosePalette()
    {
        m_Palette.SetActive(false);
    }

    /// <summary>
    /// Steps part tag back to the previous definition of its Type, wrapping to the last one. It
    /// updates the label, id, attachment and tint, and for parts 2 and 4 it also moves the paired
    /// part.
    /// </summary>
    public void ClickLeft(int tag)
    {
        NpcOutfitDefine NpcOutfit = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[tag]);
        List<NpcOutfitDefine> NpcOutfitDefines = new List<NpcOutfitDefine>();
        foreach (KeyValuePair<int, object> dict in Util.Singleton<FileDataManager>.Instance.m_DictOutfitData)
        {
            if (((NpcOutfitDefine)dict.Value).Type == NpcOutfit.Type)
            {
                NpcOutfitDefines.Add((NpcOutfitDefine)dict.Value);
            }
        }

        int index = 0;
        for (int i = 0; i < NpcOutfitDefines.Count; i++)
        {
            if (NpcOutfitDefines[i].PartName == NpcOutfit.PartName)
            {
                index = i;
                break;
            }
        }

        // Wraps around: with 5 entries and the current one at 0, index becomes -1 and then 4. An
        // unmatched PartName also starts at 0, so it lands on the last entry.
        index--;
        if (index < 0)
        {
            index = NpcOutfitDefines.Count - 1;
        }
        m_txtPart[tag].text = NpcOutfitDefines[index].Part_CN + index.ToString();

        m_Outfit[tag] = NpcOutfitDefines[index].Item_ID;

        NpcOutfitDefine NpcOutfitS = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(NpcOutfitDefines[index].Item_ID);
        Texture2D texture2D = ResourcesLoad.Load<Texture2D>("Texture/UI/Npc/" + NpcOutfitS.Part + "/" + NpcOutfitS.PartName);
        SkeletonAnimationDressup.CreateRegionAttachmentByTexture(m_skin.skeleton.FindSlot(NpcOutfitS.Part), texture2D);

        // The new attachment gets this part's stored tint.
        m_skin.skeleton.FindSlot(NpcOutfitS.Part).SetColor(new Color(m_OutfitRGB[tag].x, m_OutfitRGB[tag].y, m_OutfitRGB[tag].z));


        // Part 3 follows part 2 by list position: it takes entry index from part 3's own Type
        // list, which must be at least as long as part 2's list. It is tinted with part 2's stored
        // color.
        if (tag == 2)
        {
            NpcOutfitDefine NpcOutfit1 = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[3]);
            List<NpcOutfitDefine> NpcOutfitDefines1 = new List<NpcOutfitDefine>();
            foreach (KeyValuePair<int, object> dict in Util.Singleton<FileDataManager>.Instance.m_DictOutfitData)
            {
                if (((NpcOutfitDefine)dict.Value).Type == NpcOutfit1.Type)
                {
                    NpcOutfitDefines1.Add((NpcOutfitDefine)dict.Value);
                }
            }

            NpcOutfitDefine NpcOutfitS1 = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(NpcOutfitDefines1[index].Item_ID);
            Texture2D texture2D1 = ResourcesLoad.Load<Texture2D>("Texture/UI/Npc/" + NpcOutfitS1.Part + "/" + NpcOutfitS1.PartName);
            SkeletonAnimationDressup.CreateRegionAttachmentByTexture(m_skin.skeleton.FindSlot(NpcOutfitS1.Part), texture2D1);

            m_skin.skeleton.FindSlot(NpcOutfitS1.Part).SetColor(new Color(m_OutfitRGB[tag].x, m_OutfitRGB[tag].y, m_OutfitRGB[tag].z));

            // Set last, after the paired slot has been redrawn; part 3's label is not rewritten
            // here.
            m_Outfit[3] = NpcOutfitS1.Item_ID;
        }

        // Same pairing as above for part 7 following part 4.
        if (tag == 4)
        {
            NpcOutfitDefine NpcOutfit1 = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[7]);
            List<NpcOutfitDefine> NpcOutfitDefines1 = new List<NpcOutfitDefine>();
            foreach (KeyValuePair<int, object> dict in Util.Singleton<FileDataManager>.Instance.m_DictOutfitData)
            {
                if (((NpcOutfitDefine)dict.Value).Type == NpcOutfit1.Type)
                {
                    NpcOutfitDefines1.Add((NpcOutfitDefine)dict.Value);
                }
            }

            NpcOutfitDefine NpcOutfitS1 = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(NpcOutfitDefines1[index].Item_ID);
            Texture2D texture2D1 = ResourcesLoad.Load<Texture2D>("Texture/UI/Npc/" + NpcOutfitS1.Part + "/" + NpcOutfitS1.PartName);
            SkeletonAnimationDressup.CreateRegionAttachmentByTexture(m_skin.skeleton.FindSlot(NpcOutfitS1.Part), texture2D1);

            m_skin.skeleton.FindSlot(NpcOutfitS1.Part).SetColor(new Color(m_OutfitRGB[tag].x, m_OutfitRGB[tag].y, m_OutfitRGB[tag].z));

            m_Outfit[7] = NpcOutfitS1.Item_ID;
        }
    }

    /// <summary>
    /// Mirror of ClickLeft: steps to the next definition of the same Type, wrapping to the first,
    /// with the same 2→3 and 4→7 pairing.
    /// </summary>
    public void ClickRight(int tag)
    {
        NpcOutfitDefine NpcOutfit = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[tag]);
        List<NpcOutfitDefine> NpcOutfitDefines = new List<NpcOutfitDefine>();
        foreach (KeyValuePair<int, object> dict in Util.Singleton<FileDataManager>.Instance.m_DictOutfitData)
        {
            if (((NpcOutfitDefine)dict.Value).Type == NpcOutfit.Type)
            {
                NpcOutfitDefines.Add((NpcOutfitDefine)dict.Value);
            }
        }

        int index = 0;
        for (int i = 0; i < NpcOutfitDefines.Count; i++)
        {
            if (NpcOutfitDefines[i].PartName == NpcOutfit.PartName)
            {
                index = i;
                break;
            }
        }

        // Wraps around: with 5 entries and the current one at 4, index becomes 5 and then 0.
        index++;
        if (index >= NpcOutfitDefines.Count)
        {
            index = 0;
        }
        m_txtPart[tag].text = NpcOutfitDefines[index].Part_CN + index.ToString();

        m_Outfit[tag] = NpcOutfitDefines[index].Item_ID;

        NpcOutfitDefine NpcOutfitS = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(NpcOutfitDefines[index].Item_ID);
        Texture2D texture2D = ResourcesLoad.Load<Texture2D>("Texture/UI/Npc/" + NpcOutfitS.Part + "/" + NpcOutfitS.PartName);
        SkeletonAnimationDressup.CreateRegionAttachmentByTexture(m_skin.skeleton.FindSlot(NpcOutfitS.Part), texture2D);

        m_skin.skeleton.FindSlot(NpcOutfitS.Part).SetColor(new Color(m_OutfitRGB[tag].x, m_OutfitRGB[tag].y, m_OutfitRGB[tag].z));


        // Part 3 takes the same list position in its own Type list, so that list must be at least
        // as long as part 2's.
        if (tag == 2)
        {
            NpcOutfitDefine NpcOutfit1 = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[3]);
            List<NpcOutfitDefine> NpcOutfitDefines1 = new List<NpcOutfitDefine>();
            foreach (KeyValuePair<int, object> dict in Util.Singleton<FileDataManager>.Instance.m_DictOutfitData)
            {
                if (((NpcOutfitDefine)dict.Value).Type == NpcOutfit1.Type)
                {
                    NpcOutfitDefines1.Add((NpcOutfitDefine)dict.Value);
                }
            }

            NpcOutfitDefine NpcOutfitS1 = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(NpcOutfitDefines1[index].Item_ID);
            Texture2D texture2D1 = ResourcesLoad.Load<Texture2D>("Texture/UI/Npc/" + NpcOutfitS1.Part + "/" + NpcOutfitS1.PartName);
            SkeletonAnimationDressup.CreateRegionAttachmentByTexture(m_skin.skeleton.FindSlot(NpcOutfitS1.Part), texture2D1);

            m_skin.skeleton.FindSlot(NpcOutfitS1.Part).SetColor(new Color(m_OutfitRGB[tag].x, m_OutfitRGB[tag].y, m_OutfitRGB[tag].z));


            m_Outfit[3] = NpcOutfitS1.Item_ID;
        }

        // Part 7 follows part 4 in the same way.
        if (tag == 4)
        {
            NpcOutfitDefine NpcOutfit1 = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[7]);
            List<NpcOutfitDefine> NpcOutfitDefines1 = new List<NpcOutfitDefine>();
            foreach (KeyValuePair<int, object> dict in Util.Singleton<FileDataManager>.Instance.m_DictOutfitData)
            {
                if (((NpcOutfitDefine)dict.Value).Type == NpcOutfit1.Type)
                {
                    NpcOutfitDefines1.Add((NpcOutfitDefine)dict.Value);
                }
            }

            NpcOutfitDefine NpcOutfitS1 = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(NpcOutfitDefines1[index].Item_ID);
            Texture2D texture2D1 = ResourcesLoad.Load<Texture2D>("Texture/UI/Npc/" + NpcOutfitS1.Part + "/" + NpcOutfitS1.PartName);
            SkeletonAnimationDressup.CreateRegionAttachmentByTexture(m_skin.skeleton.FindSlot(NpcOutfitS1.Part), texture2D1);

            m_skin.skeleton.FindSlot(NpcOutfitS1.Part).SetColor(new Color(m_OutfitRGB[tag].x, m_OutfitRGB[tag].y, m_OutfitRGB[tag].z));


            m_Outfit[7] = NpcOutfitS1.Item_ID;
        }
    }

    /// <summary>
    /// rgb selects the channel ("r", "g" or "b"); any other string changes nothing. The bar value
    /// is stored in m_OutfitRGB[m_PaletteTag] and the slot is recolored. When the palette is on
    /// part 2 or 4, the same channel is also copied into part 3 or 7, which keeps paired parts in
    /// step one channel at a time.
    /// </summary>
    public void Scroll(string rgb)
    {
        if (rgb == "r")
        {
            // Stored first, so the Color built below already includes the new red value.
            m_OutfitRGB[m_PaletteTag].x = m_RBar.value;
            NpcOutfitDefine NpcOutfitS = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[m_PaletteTag]);

            m_skin.skeleton.FindSlot(NpcOutfitS.Part).SetColor(new Color(m_OutfitRGB[m_PaletteTag].x, m_OutfitRGB[m_PaletteTag].y, m_OutfitRGB[m_PaletteTag].z));


            if (m_PaletteTag == 2)
            {
                NpcOutfitDefine NpcOutfits = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[3]);
                // Only the red channel of part 3 is overwritten; its green and blue keep their own
                // values.
                m_OutfitRGB[3].x = m_RBar.value;
                m_skin.skeleton.FindSlot(NpcOutfits.Part).SetColor(new Color(m_OutfitRGB[3].x, m_OutfitRGB[3].y, m_OutfitRGB[3].z));

            }

            if (m_PaletteTag == 4)
            {
                NpcOutfitDefine NpcOutfits = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[7]);
                m_OutfitRGB[7].x = m_RBar.value;
                m_skin.skeleton.FindSlot(NpcOutfits.Part).SetColor(new Color(m_OutfitRGB[7].x, m_OutfitRGB[7].y, m_OutfitRGB[7].z));
            }
            Debug.Log(m_RBar.value);
        }

        if (rgb == "g")
        {
            // Green is stored the same way as red above.
            m_OutfitRGB[m_PaletteTag].y = m_GBar.value;
            NpcOutfitDefine NpcOutfitS = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[m_PaletteTag]);

            m_skin.skeleton.FindSlot(NpcOutfitS.Part).SetColor(new Color(m_OutfitRGB[m_PaletteTag].x, m_OutfitRGB[m_PaletteTag].y, m_OutfitRGB[m_PaletteTag].z));

            if (m_PaletteTag == 2)
            {
                NpcOutfitDefine NpcOutfits = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[3]);
                // Copies only the green channel into part 3.
                m_OutfitRGB[3].y = m_GBar.value;
                m_skin.skeleton.FindSlot(NpcOutfits.Part).SetColor(new Color(m_OutfitRGB[3].x, m_OutfitRGB[3].y, m_OutfitRGB[3].z));

            }

            if (m_PaletteTag == 4)
            {
                NpcOutfitDefine NpcOutfits = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[7]);
                m_OutfitRGB[7].y = m_GBar.value;
                m_skin.skeleton.FindSlot(NpcOutfits.Part).SetColor(new Color(m_OutfitRGB[7].x, m_OutfitRGB[7].y, m_OutfitRGB[7].z));
            }

            Debug.Log(m_GBar.value);
        }

        if (rgb == "b")
        {
            // Blue is stored the same way as red above.
            m_OutfitRGB[m_PaletteTag].z = m_BBar.value;
            NpcOutfitDefine NpcOutfitS = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[m_PaletteTag]);

            m_skin.skeleton.FindSlot(NpcOutfitS.Part).SetColor(new Color(m_OutfitRGB[m_PaletteTag].x, m_OutfitRGB[m_PaletteTag].y, m_OutfitRGB[m_PaletteTag].z));


            if (m_PaletteTag == 2)
            {
                NpcOutfitDefine NpcOutfits = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[3]);
                m_OutfitRGB[3].z = m_BBar.value;
                m_skin.skeleton.FindSlot(NpcOutfits.Part).SetColor(new Color(m_OutfitRGB[3].x, m_OutfitRGB[3].y, m_OutfitRGB[3].z));
            }
            if(m_PaletteTag == 4)
            {
                NpcOutfitDefine NpcOutfits = Util.Singleton<FileDataManager>.Instance.LoadDataByItemId<NpcOutfitDefine>(m_Outfit[7]);
                // Copies only the blue channel into part 7.
                m_OutfitRGB[7].z = m_BBar.value;
                m_skin.skeleton.FindSlot(NpcOutfits.Part).SetColor(new Color(m_OutfitRGB[7].x, m_OutfitRGB[7].y, m_OutfitRGB[7].z));
            }

            Debug.Log(m_BBar.value);
        }


    }

}
