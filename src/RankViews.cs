/*
 * Switches between two child views, with m_TagScene tracking which one is shown (1 for the first,
 * 2 for the second). Start shows the first, ClickFirst moves to the second, and ClickClose goes
 * back to the first or, from the first, hides the whole object.
 */
using UnityEngine;

public class RankViews : MonoBehaviour
{
    public GameObject m_FirstView;
    public GameObject m_ApplyView;
    private int m_TagScene;

    // Use this for initialization
    void Start()
    {
        m_FirstView.SetActive(true);
        m_ApplyView.SetActive(false);
        m_TagScene = 1;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ClickFirst()
    {
        m_FirstView.SetActive(false);
        m_ApplyView.SetActive(true);
        m_TagScene = 2;
    }

    public void ClickClose()
    {
        if (m_TagScene == 2)
        {
            m_FirstView.SetActive(true);
            m_ApplyView.SetActive(false);
            m_TagScene = 1;
        }
        else if (m_TagScene == 1)
        {
            gameObject.SetActive(false);
        }
    }
}
