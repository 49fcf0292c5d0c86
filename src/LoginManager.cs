/*
 * Forwards login starts to NetworkMsgManager, which initialises and connects the network layer.
 */
using UnityEngine;

/// <summary>
/// 登陆管理
/// </summary>
public class LoginManager : Util.Singleton<LoginManager> {

    public bool m_IsUserLogout = false;
	

	
	protected override void Init(){
        test();
	}


    public void RegParseFun()
    {
       
    }

    public void DetachParseFun()
    {
      
    }

    public void HandleLogin(ResponseMsgBase msgBase)
    {
        int tmpActionId = msgBase.getActionId();
    }

    public void startLogin()
    {
        // The network side clears its queued send and receive messages before connecting, so any
        // earlier pending messages are lost.
        NetworkMsgManager.Instance.startLogin();
    }

    public void startLoginWeChat(string code)
    {
        // Unlike startLogin, this path does not clear the pending message queues.
        NetworkMsgManager.Instance.startLoginWeChat(code);
    }


    public void Send_GetHallInfo()
    {      
      
    }

    private void test()
    {

    }
}
