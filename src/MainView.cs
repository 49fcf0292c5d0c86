/*
 * Runs the login screen. Start initialises the statistics and ad controls. Pressing login hides
 * the buttons, shows a progress bar and loads the GameView scene asynchronously, while Update
 * drives the bar fill from the load's progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainView : ViewBase<MainView>
{
    public Button m_LoginBtn;
    public Button m_WxBtn;
    public Image m_Progeess;
    public Image m_Fill;
    private float m_Time;
    private bool m_IsLoding = false;
    private bool m_IsStart = false;
    private AsyncOperation async;
    // Use this for initialization
    void Start()
    {
        ControlsBase<StatisticControl>.Instance.Init();
        ControlsBase<AdControl>.Instance.Init();
    }

    // Update is called once per frame
    void Update()
    {
        if (m_IsStart)
        {
            // Unity reports load progress up to 0.9 before activation, so the offset lets the bar
            // reach full. async is already set because StartCoroutine runs loadScene up to its
            // first yield.
            m_Fill.fillAmount = async.progress + 0.1f;
        }
    }

    public void ClickLogin()
    {
        m_IsStart = true;
        m_Progeess.gameObject.SetActive(true);
        m_LoginBtn.gameObject.SetActive(false);
        m_WxBtn.gameObject.SetActive(false);
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        async = Util.Singleton<SceneManager>.Instance.LoadSceneAsync("GameView");
        yield return async;
    }
}
