/*
 * Builds popups from prefabs at runtime. Each popup finds a named parent with GameObject.Find,
 * instantiates a prefab loaded through ResourcesLoad and parents it there. Optional Callback
 * delegates are wired onto descendant Buttons matched by name. popSecPageDialog and popTipsDialog
 * use "SecPage", the loading overlay uses "SecPageCanvas", and popReward uses "TrdPageCanvas".
 * popReward fills one reward_item per '|'-separated entry and reveals them one after another with
 * DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopDialogControl : ControlsBase<PopDialogControl> {

    private void Start()
    {
    }

    private void Update()
    {
        
    }

    public void Init()
    {
        
    }

    public void popDialogLogic(GameObject go)
    {
        Debug.Log(go.name);
    }

    public GameObject popSecPageDialog(string path)
    {
        if(path == null || path == string.Empty)
            return null;
        
        GameObject go = null;
        if(Util.Singleton<SceneManager>.Instance.SceneTag == 4)
        {
            // GameObject.Find returns only active objects, so "SecPage" must already be active for
            // a popup to appear; otherwise the method returns null.
            go = GameObject.Find("SecPage") as GameObject;
        }else{
            go = GameObject.Find("SecPage") as GameObject;
        }

        if(go != null)
        {
            GameObject temp = GameObject.Instantiate(ResourcesLoad.Load(path),Vector3.zero,Quaternion.identity) as GameObject;
            go.SetActive(true);
            temp.SetActive(true);
            // Passing false keeps the prefab's local position, rotation and scale instead of its
            // world placement, which keeps the UI layout under the canvas.
            temp.transform.SetParent(go.transform,false); 
            return temp;
        }

        return null;
    }

    /// <summary>
    /// With a single argument C# picks the overload above, since it needs no default value; this
    /// one runs only when a callback argument is written, even null.
    /// </summary>
    public GameObject popSecPageDialog(string path,Callback func = null)
    {
        if(string.IsNullOrEmpty(path))
            return null;
        
        GameObject go = null;
        if(Util.Singleton<SceneManager>.Instance.SceneTag == 4)
        {
            go = GameObject.Find("SecPage") as GameObject;
        }else{
            go = GameObject.Find("SecPage") as GameObject;
        }

        if(go != null)
        {
            GameObject temp = GameObject.Instantiate(ResourcesLoad.Load(path),Vector3.zero,Quaternion.identity) as GameObject;
            go.SetActive(true);
            temp.SetActive(true);
            temp.transform.SetParent(go.transform,false); 

            if(func != null)
            {
                // GetComponentsInChildren includes the popup root and skips inactive children by
                // default, so a "button" that starts inactive gets no listener; each match must
                // carry a Button, or GetComponent returns null and AddListener throws.
                RectTransform[] goodsArr = temp.GetComponentsInChildren<RectTransform>();
                foreach (RectTransform goods in goodsArr)
                {
                    if (goods.name == "button" && func != null)
                    {
                        goods.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            func();
                        });
                    }
                }
            }

            return temp;
        }

        return null;
    }

    /// <summary>
    /// The tip text and the listeners are set when either callback is given; each listener only
    /// for its own callback. "close" and "button1" both run funca.
    /// </summary>
    public GameObject popSecPageDialog(string path,string data,Callback func = null,Callback funca=null)
    {
        if(string.IsNullOrEmpty(path))
            return null;
        
        GameObject go = GameObject.Find("SecPage") as GameObject;

        if(go != null)
        {
            GameObject temp = GameObject.Instantiate(ResourcesLoad.Load(path),Vector3.zero,Quaternion.identity) as GameObject;
            go.SetActive(true);
            temp.SetActive(true);
            temp.transform.SetParent(go.transform,false); 
            
            if(func != null || funca != null)
            {
                RectTransform[] goodsArr = temp.GetComponentsInChildren<RectTransform>();
                foreach (RectTransform goods in goodsArr)
                {
                    // Each "tip" element needs a Text component; when both callbacks are null this
                    // loop is skipped and the prefab keeps its own tip text.
                    if(goods.name == "tip")
                    {
                        goods.GetComponent<Text>().text = data;
                    }

                    if (goods.name == "button" && func != null)
                    {
                        goods.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            func();
                        });
                    }

                    if(goods.name == "button1" && funca != null)
                    {
                        goods.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            funca();
                        });
                    }

                    if(goods.name == "close" && funca != null)
                    {
                        goods.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            funca();
                        });
                    }
                }
            }

            return temp;
        }

        return null;
    }

    public void popTipsDialog(string data,Callback func = null,Callback closeFunc = null)
    {
        
        GameObject go = GameObject.Find("SecPage") as GameObject;
        if(go != null)
        {
            // The TipsDialog prefab needs a TipsDialogView on its root, whose m_Content receives
            // the text.
            GameObject temp = GameObject.Instantiate(ResourcesLoad.Load("Prefab/Public/TipsDialog"),Vector3.zero,Quaternion.identity) as GameObject;
            
            if(temp != null)
            {
                temp.SetActive(true);
                temp.transform.SetParent(go.transform,false);
                temp.GetComponent<TipsDialogView>().m_Content.text = data;

                // closeFunc is attached only inside this check, so passing closeFunc without func
                // leaves the close button without it.
                if(func != null)
                {
                    RectTransform[] goodsArr = temp.GetComponentsInChildren<RectTransform>();
                    foreach (RectTransform goods in goodsArr)
                    {
                        if (goods.name == "sure" && func != null)
                        {
                            goods.GetComponent<Button>().onClick.AddListener(() =>
                            {
                                func();
                            });
                        }

                        if(goods.name == "close" && closeFunc != null)
                        {
                            goods.GetComponent<Button>().onClick.AddListener(() =>
                            {
                                closeFunc();
                            });
                        }
                    }
                }
            }
        }
    }

    public void OpenLoading()
    {
        // The loading overlay is parented to "SecPageCanvas", the object CloseLoading searches.
        GameObject go = GameObject.Find("SecPageCanvas") as GameObject;
        if(go != null)
        {
            GameObject temp = GameObject.Instantiate(ResourcesLoad.Load("Prefab/Load/loading") ,Vector3.zero,Quaternion.identity) as GameObject;
            go.SetActive(true);
            temp.SetActive(true);
            temp.transform.SetParent(go.transform,false);
        }
    }

    public void CloseLoading()
    {
        GameObject go = GameObject.Find("SecPageCanvas") as GameObject;
        if(go != null)
        {
            // Unity names an instantiated copy after its prefab plus "(Clone)", so this finds the
            // overlay made by OpenLoading; Find without a slash searches direct children only, and
            // one match is destroyed per call. Destroy takes effect at the end of the frame, so a
            // second call in the same frame finds the same object again.
            Transform temp =  go.transform.Find("loading(Clone)") as Transform;
            if(temp != null)
            {
                GameObject.Destroy(temp.gameObject);
            }
        }
    }

    /// <summary>
    /// Parameterless void callback type used by every popup here for button clicks.
    /// </summary>
    public delegate void Callback();


    //弹出奖励面板
    public void popReward(string data,string content,Callback func)
    {
        GameObject go = GameObject.Find("TrdPageCanvas") as GameObject;
        if(go != null)
        {
            AudioManager.PlayEffectAudio("Reward", false, false);
            // Each '|'-separated entry becomes one reward_item, so "28-280001-50-0|1-3-2-0" shows
            // two items.
            string[] itemsArray = data.Split(new char[]{'|'});
            int itemsCount = itemsArray.Length;
            go.SetActive(true);
            GameObject temp = GameObject.Instantiate(ResourcesLoad.Load("Prefab/Reward/reward") ,Vector3.zero,Quaternion.identity) as GameObject;
            if(temp != null)
            {
                temp.SetActive(true);
                temp.transform.SetParent(go.transform,false); 
                    
                //点击领取奖励跳窗
                if(func != null)
                {
                    // The reward prefab's root must carry a Button; func is added to that root
                    // button's onClick.
                    temp.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        func();
                    });
                }

                // A null content passes this check and is assigned; only the empty string keeps
                // the prefab's text.
                if(content != string.Empty)
                {
                    temp.GetComponent<RewardDialogView>().m_Content.text = content;
                }

                GameObject[] goItem = new GameObject[itemsCount];
                RectTransform[] goodsArr = temp.GetComponentsInChildren<RectTransform>();
                foreach (RectTransform goods in goodsArr)
                {
                    // The prefab needs a descendant named "content": items are created only under
                    // it, and the delayed reveal below uses every goItem slot.
                    if (goods.name == "content")
                    {
                        for(int i = 0 ; i < goItem.Length ; i++)
                        {
                            GameObject tempItem = GameObject.Instantiate(ResourcesLoad.Load("Prefab/Reward/reward_item") ,Vector3.zero,Quaternion.identity) as GameObject;
                            if(tempItem != null)
                            {
                                goItem[i] = tempItem;
                                tempItem.SetActive(true);
                                tempItem.transform.Find("icon").GetComponent<Image>().sprite = getItemIcon(itemsArray[i]);
                                tempItem.transform.Find("icon").GetComponent<Image>().SetNativeSize();
                                // The count text is the entry's third field as written, not
                                // parsed; getNumText throws on an entry with fewer than three
                                // fields.
                                tempItem.transform.Find("num").GetComponent<Text>().text = getNumText(itemsArray[i]);    
                                foreach (Image img in tempItem.GetComponentsInChildren<Image>())
                                {
                                    // Zero-duration fades set alpha to 0 at once, hiding each item
                                    // until its reveal callback restores alpha 1.
                                    img.DOFade(0f, 0f);
                                }
                                foreach (Text txt in tempItem.GetComponentsInChildren<Text>())
                                {
                                    txt.DOFade(0f, 0f);
                                }
                                tempItem.transform.SetParent(goods.transform,false); 
                            }
                            
                        }
                    }
                }
                    
                for(int i = 0 ; i < goItem.Length; i++)
                { 
                    // Copies i so each callback sees its own index; the loop variable is shared by
                    // all closures and would read goItem.Length once the loop ends.
                    int index = i;
                    // Reveals are 0.2 seconds apart, starting at 0: with three items, at 0, 0.2
                    // and 0.4 seconds.
                    DOTween.Sequence().AppendInterval(0.2f * i).AppendCallback(delegate
                    {
                        // The get_01 effect is parented to the item, so it moves and is destroyed
                        // with it; PopRewardEff is then added to the item.
                        GameObject tempEffect = GameObject.Instantiate(ResourcesLoad.Load("Prefab/Effect/Interface/get_01") ,Vector3.zero,Quaternion.identity) as GameObject;
                        if(tempEffect != null)
                        {
                            goItem[index].SetActive(true);
                            foreach (Image img in goItem[index].GetComponentsInChildren<Image>())
                            {
                                img.DOFade(1f, 0f);
                            }
                            foreach (Text txt in goItem[index].GetComponentsInChildren<Text>())
                            {
                                txt.DOFade(1f, 0f);
                            }
                            tempEffect.SetActive(true);
                            tempEffect.transform.SetParent(goItem[index].transform,false); 
                            goItem[index].AddComponent<PopRewardEff>();
                        }
                    });
                }
            }
        }
    }

    private Sprite getItemIcon(string data)
    {
        string itemString = data; 
        string[] item_Array = itemString.Split(new char[]{'-'});
        if (item_Array.Length <= 0)
        {
            return null;
        }

        int type = int.Parse(item_Array[1]);
        Sprite objSprite = null;
        
        return objSprite;
    }

    private string getNumText(string data)
    {
        string itemString = data; 

        string[] item_Array = itemString.Split(new char[]{'-'});

        // Example: "28-280001-50-0" gives "50".
        return item_Array[2];
    }

    /// <summary>
    /// Unlike ItemControls.getItemInfos, this has no null or field-count check: null input throws
    /// on Split, fewer than four fields throw IndexOutOfRangeException, extra fields are ignored,
    /// and the catch rethrows every exception.
    /// </summary>
    public ItemStruct[] getItemInfos(string itemInfos)
    {
        string[] itemsString = itemInfos.Split(new char[]{'|'});
        ItemStruct[] item = new ItemStruct[itemsString.Length];
        for(int i = 0 ; i < itemsString.Length;i++)
        {
            try
            {
                string[] itemString = itemsString[i].Split(new char[]{'-'});
                string tpStr = itemString[0];
                string idStr = itemString[1];
                string numsStr = itemString[2];
                string exStr = itemString[3];

                item[i].tp = int.Parse(tpStr);
                item[i].id = int.Parse(idStr);
                item[i].nums = int.Parse(numsStr);
                item[i].ex = int.Parse(exStr);
            }catch(System.Exception e)
            {
                throw e;
            }
        }
        return item;
    }
}
