/*
 * Queues network traffic and drains it from Update. recMsg turns a raw payload into a typed
 * response by action ID and appends it to the receive queue, and sendMsg files requests into a
 * socket or an HTTP queue by their type. On even frames, up to 19 responses reach the handler
 * registered for their action ID. Up to 19 requests are sent through NetManager, from the socket
 * queue while connected and from the HTTP queue otherwise. A repeating HeartLoop keeps the
 * heartbeat and reconnect counters.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Net.Sockets;
using Net;

public class NetworkMsgManager : MonoBehaviour
{
    private static NetworkMsgManager myInstance = null;

    /// <summary>
    /// Found lazily with FindObjectOfType and then cached. It returns null if no such component is
    /// active, and OnDestroy clears the cache so the next access searches again.
    /// </summary>
    public static NetworkMsgManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(NetworkMsgManager)) as NetworkMsgManager;
            }
            return myInstance;
        }
    }

    /// <summary>		
	/// 用于判定是关于什么返回值，通过充分的强制类型转换来调用对应的消息函数	
	/// </summary>            
    [HideInInspector]
    public delegate void ParseCommand(ResponseMsgBase msgBase);

    /// <summary>
    /// HeartLoop acts only when this is 1. Reconnecting is allowed only while it is nonzero and
    /// m_isLogout is false.
    /// </summary>
    public int m_sceneInd = 0;
    public bool m_isLogout = false;
    /// <summary>
    /// Incremented on every HeartLoop tick in scene 1. Even values trigger sendHeart, so with a 1
    /// second interval a heartbeat index is issued every 2 seconds.
    /// </summary>
    public long m_HeartCount = 0;
    public bool m_IsReconnect = false; //断线重连重登
    /// <summary>
    /// Counts HeartLoop ticks while reconnecting and stops at m_ReconnectTimeMax, at which point
    /// NetManager.m_isBackLogin is set. With the default 1 second interval and a maximum of 20,
    /// that takes about 20 seconds.
    /// </summary>
    public long m_ReconnectTime = 0; //断线重连重登
    public long m_ReconnectTimeMax = 20; //断线超时等于20秒则需要重登
    public long m_HeartSendIndex = 0;
    /// <summary>
    /// m_LiftNum rises by one per matching heartbeat reply, capped at m_LiftNumMax. HeartLoop calls
    /// ReConnect once it is zero or below, and Reset sets it back to the literal 5.
    /// </summary>
    public int m_LiftNumMax = 5;
    public int m_LiftNum = 5;
    public int m_HeartLoopDis = 1;

    /// <summary>
    /// Holds one handler per action ID; registering again replaces the previous handler.
    /// </summary>
    private Dictionary<int, ParseCommand> m_parser = new Dictionary<int, ParseCommand>();
    private List<RequestMsgBase> m_listSedMsg = new List<RequestMsgBase>();
    private List<RequestMsgBase> m_listHttpSedMsg = new List<RequestMsgBase>();
    private List<ResponseMsgBase> m_listRecMsg = new List<ResponseMsgBase>();

    void Awake()
    {
        // HeartLoop is invoked by name, first after 5 seconds and then every m_HeartLoopDis
        // seconds. The interval is read only here, so changing the field later has no effect.
        InvokeRepeating("HeartLoop", 5, m_HeartLoopDis);        
    }   

    void checkInit()
    {
        NetManager.Instance.Init();
        NetManager.Instance.SendConnect();
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnDisable()
    {
        Debug.LogError("NetworkMsgManager OnDisable:");
    }

    void OnEnable()
    {
        Debug.LogError("NetworkMsgManager OnEnabled:");
    }

    void OnDestroy()
    {
        NetManager.Instance.OnRemove();
        myInstance = null;
    }

    // Update is called once per frame
    void Update()
    {
        NetManager.Instance.OnUpdate();

        // Queues are processed only on even frame counts, while NetManager.OnUpdate above still
        // runs every frame.
        if (Time.frameCount % 2 != 0)
            return;

        //处理接受消息s
        int tmpLoopNum = 0;
        while (m_listRecMsg.Count > 0)
        {
            // The counter is incremented before the check, so at most 19 messages are handled per
            // pass. With 25 queued, 19 are dispatched and 6 wait for the next even frame.
            tmpLoopNum++;
            if (tmpLoopNum >= 20)
                break;
            try
            {
                if (m_listRecMsg[0] != null)
                {
                    DistributedResponse(m_listRecMsg[0]);
                }
                else
                {
                    Debug.LogError("DistributedResponse null");
                }                   
            }
            catch (Exception err)
            {
                Debug.LogError("DistributedResponse error" + m_listRecMsg[0].getActionId());
            }
            // The head is removed whether dispatch succeeded, threw or was null, so one bad
            // message cannot block the queue. A handler exception is only logged with its action
            // ID.
            m_listRecMsg.RemoveAt(0);
        }

        //处理发送消息
        tmpLoopNum = 0;
        // While connected, only the socket queue drains and HTTP requests wait. While
        // disconnected, only the HTTP queue drains and socket requests stay queued. Both paths
        // send through ParseRequest, with the same 19-per-pass limit.
        if (NetManager.Instance.IsConnected())
        {
            while (m_listSedMsg.Count > 0)
            {
                tmpLoopNum++;
                if (tmpLoopNum >= 20)
                    break;
                try
                {
                    if (m_listSedMsg[0] != null)
                    {
                        ParseRequest(m_listSedMsg[0]);
                    }
                    else
                    {
                        Debug.LogError("ParseRequest null");
                    }                       
                }
                catch (Exception err)
                {
                    Debug.LogError("ParseRequest error" + m_listSedMsg[0].getActionId());
                }
                m_listSedMsg.RemoveAt(0);
            }
        }
        else {
            while (m_listHttpSedMsg.Count > 0)
            {
                tmpLoopNum++;
                if (tmpLoopNum >= 20)
                    break;
                try
                {
                    if (m_listHttpSedMsg[0] != null)
                    {
                        ParseRequest(m_listHttpSedMsg[0]);
                    }
                    else
                    {
                        Debug.LogError("ParseRequest null");
                    }
                }
                catch (Exception err)
                {
                    Debug.LogError("ParseRequest error" + m_listHttpSedMsg[0].getActionId());
                }
                m_listHttpSedMsg.RemoveAt(0);
            }
        }

    }


    /// <summary>
    /// clear MsgList、MsgList2
    /// </summary>
    public void clear()
    {       
        // Drops every pending response and request. This runs before a fresh login and before
        // reconnecting.
        m_listRecMsg.Clear();
        m_listSedMsg.Clear();
        m_listHttpSedMsg.Clear();
    }


    public void DistributedResponse(ResponseMsgBase msgBase)
    {
        int tmpId = msgBase.getActionId();
        // Action 110 returns here and never reaches a registered handler.
        if (tmpId == 110)
        {            
            return;
            //心跳逻辑
        }    

        // Responses with no registered handler, or with a null one, are dropped silently.
        if (m_parser.ContainsKey(tmpId))
        {
            ParseCommand temp = m_parser[tmpId];            
            if (temp != null)
                temp(msgBase);
        }
    }

    //发送请求
    public void ParseRequest(RequestMsgBase msgBase)
    {
        if(msgBase != null)
            NetManager.Instance.SendMessage(msgBase);
    }

    //接受消息
    public void recMsg(int tmpId, object proto)
    {
        // Only the action IDs listed below produce a response; any other ID returns from default
        // without queuing anything. Handlers do not run here but later from Update, routed by the
        // ID that setActionId stamps.
        Debug.LogError("recMsg:" + tmpId);
        ResponseMsgBase paRea = null;

        switch (tmpId)
        {
            case 1001:
                paRea = new ResponseMsgUserLogin();
                paRea.setData(proto);
                break;

            //system

            case 2001:
                paRea = new ResponseMsgFriendList();
                paRea.setData(proto);
                break;

            case 2004:
                paRea = new ResponseMsgRecvicePresent();
                paRea.setData(proto);
                break;

            case 2005:
                paRea = new ResponseMsgSendPresent();
                paRea.setData(proto);
                break;

                //guild
            case 3001:
                paRea = new ResponseMsgGuildList();
                paRea.setData(proto);
                break;
            case 3002:
                paRea = new ResponseMsgJoinGuild();
                paRea.setData(proto);
                break;
            case 3004:
                paRea = new ResponseMsgApplyList();
                paRea.setData(proto);
                break;
            case 3008:
                paRea = new ResponseMsgGuildMember();
                paRea.setData(proto);
                break;            
            case 3009:
                paRea = new ResponseMsgGuildPresent();
                paRea.setData(proto);
                break;
            case 3010:
                paRea = new ResponseMsgOpenGuildPresent();
                paRea.setData(proto);
                break;
            case 3011:
                paRea = new ResponseMsgHelpQuickenList();
                paRea.setData(proto);
                break;
            case 3013:
                paRea = new ResponseMsgDissolutionGuild();
                paRea.setData(proto);
                break;
            //activity
            case 4001:
                paRea = new ResponseMsgRankInfo();
                paRea.setData(proto);
                break;
            case 4002:
                paRea = new ResponseMsgSignUp();
                paRea.setData(proto);
                break;
            case 4003:
                paRea = new ResponseMsgViewPub();
                paRea.setData(proto);
                break;
            case 4004:
                paRea = new ResponseMsgVote();
                paRea.setData(proto);
                break;
            case 4005:
                paRea = new ResponseMsgViewRank();
                paRea.setData(proto);
                break;
            default:
                return;
        }

        paRea.setActionId(tmpId);
        m_listRecMsg.Add(paRea);
    }


    public void sendMsg(RequestMsgBase requestBase)
    {
        Debug.LogError("sendMsg:" + requestBase.getActionId());
        // Type 0 goes to the HTTP queue and any other type goes to the socket queue. Update
        // decides which queue drains based on the connection state.
        if (requestBase.getType() == 0)
        {
            m_listHttpSedMsg.Add(requestBase);
        }
        else
        {
            m_listSedMsg.Add(requestBase);
        }
    }



    /// <summary>
    /// Always returns true; the last registration for an action ID wins.
    /// </summary>
    public bool RegParseFun(ParseCommand parse_fun, int actionId)
    {
        if (m_parser.ContainsKey(actionId))
        {
            m_parser.Remove(actionId);
        }

        m_parser[actionId] = parse_fun;
        return true;
    }

    public void DetachParseFun(int actionId)
    {
        if (m_parser.ContainsKey(actionId))
        {
            m_parser[actionId] = null;
            m_parser.Remove(actionId);
        }
    }

    private bool canReconnect()
    {        
        bool isCan = false;
        if (m_sceneInd != 0 && !m_isLogout)
        {
            isCan = true;
        }
        return isCan;
    }

    public void ReConnect()
    {
        // Does nothing unless canReconnect allows it, or while a reconnect is already running.
        // m_IsReconnect stays set until Reset clears it, so repeated calls in between have no
        // effect.
        if (!canReconnect())
            return;
        if (m_IsReconnect)
            return;
        clear();
        NetManager.Instance.ReConnect();
        m_IsReconnect = true;
    }

    public void Reset()
    {
        NetManager.Instance.m_isBackLogin = false;
        m_LiftNum = 5;
        m_HeartCount = 0;
        m_HeartSendIndex = 0;
        m_IsReconnect = false;
        m_ReconnectTime = 0;
    }

    /// <summary>
    /// Treats a failed connection check the same as being disconnected: OnDisConnect is called both
    /// when IsConnected is false and when the check throws.
    /// </summary>
    public void ConnectTimeOut()
    {
        try
        {
            if (!NetManager.Instance.IsConnected())
            {
                NetManager.Instance.OnDisConnect();
            }
        }
        catch (Exception err)
        {
            NetManager.Instance.OnDisConnect();
        }
    }

    public void startLogin()
    {
        clear();
        checkInit();
    }

    public void startLoginWeChat(string code)
    {       
        checkInit();
    }

    void sendHeart()
    {
        m_HeartSendIndex++;
    }

    void HeartLoop()
    {
        if (m_sceneInd == 1)
        {
            // Example: with m_ReconnectTimeMax at 20, the 20th tick while reconnecting clamps the
            // count at 20 and sets m_isBackLogin, which also stops the ReConnect call below.
            if (m_IsReconnect)
            {
                m_ReconnectTime++;
                if (m_ReconnectTime >= m_ReconnectTimeMax)
                {
                    m_ReconnectTime = m_ReconnectTimeMax;
                    NetManager.Instance.m_isBackLogin = true;
                }
            }

            if (m_HeartCount % 2 == 0)
            {
                sendHeart();
            }
            else {
                
            }

            m_HeartCount++;
            // ReConnect is attempted only when no lives remain, no back-login is pending and no
            // reconnect is already in progress.
            if (m_LiftNum <= 0 && !NetManager.Instance.m_isBackLogin && !m_IsReconnect)
            {
                ReConnect();
            }
        }
    }

    void HeartRec(long index)
    {
        // Only a reply to the most recent heartbeat index restores a life; replies to older
        // indexes are ignored.
        if (m_HeartSendIndex == index)
        {
            m_LiftNum++;
            if (m_LiftNum > m_LiftNumMax)
            {
                m_LiftNum = m_LiftNumMax;
            }
        }
    }
}
