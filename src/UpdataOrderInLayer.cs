/*
 * Every frame, sets each child renderer's sorting order to minus the truncated world y, e.g. y 3.7
 * gives -3.
 */
using UnityEngine;

/// <summary>
/// 按高度排序渲染层：越靠下越靠前，所以顺序取 y 的相反数
/// </summary>
public class UpdataOrderInLayer : MonoBehaviour
{
    void Update()
    {
        int order = -(int)transform.position.y;
        foreach (Renderer render in GetComponentsInChildren<Renderer>())
        {
            render.sortingOrder = order;
        }
    }
}
