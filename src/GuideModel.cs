/*
 * Model holding the current guide step, which starts at 1, and a string-to-int record dictionary.
 */
using System.Collections.Generic;

public class GuideModel : ModelsBase
{
    //记录本次引导，引导进行到哪一步
    private int m_GuideId = 1;
    /// <summary>
    /// Starts empty; GuideInfo in StructDefine keeps its GuideRecord field as a string instead.
    /// </summary>
    private Dictionary<string, int> m_dictGuideRecord = new Dictionary<string, int>();

    public  int GuideId
    {
        get
        {
            return m_GuideId;
        }
        set
        {
            m_GuideId = value;
        }
    }

    public Dictionary<string, int> GuideRecord
    {
        get
        {
            return m_dictGuideRecord;
        }
        set
        {
            m_dictGuideRecord = value;
        }
    }
}
