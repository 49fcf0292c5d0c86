/*
 * Links the client to the game server. SendConnect opens the TCP connection. SendMessage sends
 * type-0 requests through HttpClient and all others as socket frames. OnUpdate moves socket bytes
 * into m_Received and passes each whole frame to NetworkMsgManager.recMsg, which is also where
 * DispatchHttpProto delivers. Init, ReConnect, OnDisConnect and OnRemove all go through Close,
 * which nulls the client and stream so that IsConnected turns false.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

namespace Net
{
    /// <summary>
    /// 网络管理：长连接与 HTTP 协议的收发。A socket frame is a 4-byte big-endian length of the
    /// data, a 4-byte big-endian action id, then the UTF-8 JSON data. The settings GAME_SERVER_HTTP
    /// (an HTTP base such as http://127.0.0.1:8080, put in front of the path HttpUrlConst names) and
    /// GAME_SERVER_TCP (host:port) say where the game server is; both default to this machine.
    /// </summary>
    public class NetManager : Util.Singleton<NetManager>
    {
        public bool m_isBackLogin = false;

        private TcpClient m_Client;
        private NetworkStream m_Stream;
        /// <summary>
        /// Bytes read but not yet parsed; a frame split across reads waits here until all of it has
        /// arrived.
        /// </summary>
        private List<byte> m_Received = new List<byte>();

        private static string Setting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// This hides the base Init rather than overriding it, so Singleton's Instance getter runs
        /// the empty base Init, and this one runs only when it is called on NetManager itself.
        /// </summary>
        public new void Init()
        {
            Close();
            m_Received.Clear();
        }

        //连接游戏服务器
        public void SendConnect()
        {
            Close();
            string[] address = Setting("GAME_SERVER_TCP", "127.0.0.1:8081").Split(':');
            m_Client = new TcpClient();
            try
            {
                // Waits up to 3000 ms; on timeout the client is closed so IsConnected stays false.
                if (!m_Client.ConnectAsync(address[0], int.Parse(address[1])).Wait(3000))
                {
                    Debug.Log("connect timeout");
                    Close();
                    return;
                }
                m_Stream = m_Client.GetStream();
            }
            catch (AggregateException e)
            {
                // A refused or unreachable connect comes out of Wait as an AggregateException
                // wrapped around the socket error.
                Debug.Log("connect failed: " + e.InnerException.Message);
                Close();
            }
        }

        public bool IsConnected()
        {
            return m_Client != null && m_Stream != null && m_Client.Connected;
        }

        public void SendMessage(RequestMsgBase msgBase)
        {
            string data = Convert.ToString(msgBase.getData());
            // Any type other than 0 is written to m_Stream, so SendConnect must have succeeded
            // first.
            if (msgBase.getType() == 0)
            {
                // The user center is the one HTTP server the table names.
                Uri fixedUrl = new Uri(HttpUrlConst.Web_Urls[1001]);
                string url = Setting("GAME_SERVER_HTTP", "http://127.0.0.1:8080").TrimEnd('/') + fixedUrl.PathAndQuery;
                new HttpClient().Init(url, data, msgBase.getActionId());
                return;
            }
            byte[] body = Encoding.UTF8.GetBytes(data);
            // The length field counts only the data, e.g. 5 bytes of data with action id 1001 give
            // the header 00 00 00 05 00 00 03 E9.
            byte[] frame = new byte[8 + body.Length];
            BitConverter.GetBytes(Converter.GetBigEndian(body.Length)).CopyTo(frame, 0);
            BitConverter.GetBytes(Converter.GetBigEndian(msgBase.getActionId())).CopyTo(frame, 4);
            body.CopyTo(frame, 8);
            m_Stream.Write(frame, 0, frame.Length);
        }

        //读取收到的完整消息，交给 NetworkMsgManager
        public void OnUpdate()
        {
            if (!IsConnected())
                return;
            byte[] buffer = new byte[4096];
            while (m_Stream.DataAvailable)
            {
                int count = m_Stream.Read(buffer, 0, buffer.Length);
                if (count <= 0)
                {
                    OnDisConnect();
                    return;
                }
                for (int i = 0; i < count; i++)
                {
                    m_Received.Add(buffer[i]);
                }
            }
            // Stops at a frame whose data has not all arrived and leaves it for a later call, e.g.
            // a 5-byte body needs 13 buffered bytes.
            while (m_Received.Count >= 8)
            {
                byte[] head = m_Received.GetRange(0, 8).ToArray();
                int length = Converter.GetBigEndian(BitConverter.ToInt32(head, 0));
                int actionId = Converter.GetBigEndian(BitConverter.ToInt32(head, 4));
                if (m_Received.Count < 8 + length)
                    break;
                string data = Encoding.UTF8.GetString(m_Received.GetRange(8, length).ToArray());
                m_Received.RemoveRange(0, 8 + length);
                NetworkMsgManager.Instance.recMsg(actionId, data);
            }
        }

        public void ReConnect()
        {
            SendConnect();
        }

        public void OnDisConnect()
        {
            Close();
        }

        public void OnRemove()
        {
            Close();
        }

        private void Close()
        {
            if (m_Client != null)
            {
                m_Client.Close();
            }
            m_Client = null;
            m_Stream = null;
        }

        public void DispatchHttpProto(int actionId, string data)
        {
            NetworkMsgManager.Instance.recMsg(actionId, data);
        }
    }
}
