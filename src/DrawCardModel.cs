/*
 * Model holding two int-to-int dictionaries, each created empty; DrawCardInfo in StructDefine
 * keeps fields with matching names as strings instead.
 */
using System.Collections.Generic;

public class DrawCardModel : ModelsBase {
    private Dictionary<int,int>  m_dictOnceDrawReward = new Dictionary<int,int>();
    private Dictionary<int,int>  m_dictRewardList = new Dictionary<int, int>();

    public Dictionary<int,int>  DictOnceDrawReward{
        get{ return m_dictOnceDrawReward;}
        set{ m_dictOnceDrawReward = value;}
    }

    public Dictionary<int,int>  DictRewardList{
        get{ return m_dictRewardList;}
        set{ m_dictRewardList = value;}
    }

    
}
