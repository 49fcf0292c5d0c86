namespace Net
{
    /// <summary>
    /// 网络管理：长连接与 HTTP 协议的收发
    /// </summary>
    public class NetManager : Util.Singleton<NetManager>
    {
        public bool m_isBackLogin = false;

        public new void Init()
        {
        }

        public void SendConnect()
        {
        }

        public bool IsConnected()
        {
            return false;
        }

        public void SendMessage(RequestMsgBase msgBase)
        {
        }

        public void OnUpdate()
        {
        }

        public void ReConnect()
        {
        }

        public void OnDisConnect()
        {
        }

        public void OnRemove()
        {
        }

        public void DispatchHttpProto(int actionId, string data)
        {
        }
    }
}
