/*
 * Grows the object from zero to full scale over 0.2 seconds, e.g. to 0.5 at 0.1 s.
 */
using UnityEngine;

/// <summary>
/// 奖励物品出现效果：从无放大到原大小，0.2 秒后移除自己
/// </summary>
public class PopRewardEff : MonoBehaviour
{
    private float m_Time;

    void Start()
    {
        transform.localScale = Vector3.zero;
    }

    void Update()
    {
        m_Time += Time.deltaTime;
        float scale = Mathf.Min(1f, m_Time / 0.2f);
        transform.localScale = new Vector3(scale, scale, 1f);
        if (scale >= 1f)
        {
            // Destroys only this component; the object stays at full scale.
            Destroy(this);
        }
    }
}
