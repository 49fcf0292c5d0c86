/*
 * Loads scenes asynchronously through Unity and records a numeric tag for the requested scene,
 * which other code reads via SceneTag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManager :  Util.Singleton<SceneManager>
{
    private int m_SceneTag;
    public int  SceneTag { get { return m_SceneTag; } }
    protected override void Init()
    {
        m_SceneTag = 0;
    }

    //切换场景 异步加载
    public AsyncOperation LoadSceneAsync(string sceneName)
    {
        // Hall and EarlyHall share tag 2, and an unrecognised name keeps the previous tag but is
        // still loaded. The tag is set before loading starts, so it already names the target scene
        // while the load is in progress.
        switch (sceneName)
        {
            case "Loading":
                m_SceneTag = 0;
                break;
            case "Login":
                m_SceneTag = 1;
                break;
            case "Hall":
                m_SceneTag = 2;
                break;
            case "EarlyHall":
                m_SceneTag = 2;
                break;
            case "MainGame":
                m_SceneTag = 3;
                break;
            case "GameView":
                m_SceneTag = 4;
                break;
            case "WXHHGame":
                m_SceneTag = 5;
                break;
            case "ShzGame":
                m_SceneTag = 6;
                break;
            case "BenzBMW":
                m_SceneTag = 7;
                break;
          default:
                break;
        }
        // Fully qualified because this class's own name hides Unity's SceneManager. The returned
        // operation lets the caller track progress.
        return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);

    }

}
