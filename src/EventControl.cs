/*
 * Subscribes shared UI events on the global EventsMgr and plays a click sound for button and
 * close-button clicks. Init attaches the six handlers once, guarded by m_isInit, and
 * RemoveEventListener detaches the same six event and handler pairs. The list-move, menu-change
 * and dialog open and close handlers do nothing when raised.
 */
using UnityEngine;
using Engine;

public class EventControl : ControlsBase<EventControl>
{    
    /// <summary>
    /// Stays true after RemoveEventListener, so calling Init again does not reattach;
    /// InitEventListener has to be called directly for that.
    /// </summary>
    public bool m_isInit = false;
    
    public void Init()
    {
        if(!m_isInit)
        {
            m_isInit = true;
            InitEventListener();
        }
    }
    
    public void InitEventListener()
    {
        // Event keys are the enum member names as strings; RemoveEventListener passes the same
        // keys with the same handler methods.
        EventsMgr.Instance.AttachEvent(PUBLIC_EVENT_TYPE.COMMON_BUTTON_CLICK.ToString(), onButtonClick);
        EventsMgr.Instance.AttachEvent(PUBLIC_EVENT_TYPE.COMMON_CLOSEBUTTON_CLICK.ToString(), onCloseButtonClick);
        EventsMgr.Instance.AttachEvent(PUBLIC_EVENT_TYPE.COMMON_LIST_MOVE.ToString(), onListMove);
        EventsMgr.Instance.AttachEvent(PUBLIC_EVENT_TYPE.COMMON_MENU_CHANGE.ToString(), onMenuChange);
        EventsMgr.Instance.AttachEvent(PUBLIC_EVENT_TYPE.COMMON_DIALOG_OPEN.ToString(), onDialogOpen);
        EventsMgr.Instance.AttachEvent(PUBLIC_EVENT_TYPE.COMMON_DIALOG_CLOSE.ToString(), onDialogClose);
    }

    public void RemoveEventListener()
    {
        EventsMgr.Instance.DetachEvent(PUBLIC_EVENT_TYPE.COMMON_BUTTON_CLICK.ToString(), onButtonClick);
        EventsMgr.Instance.DetachEvent(PUBLIC_EVENT_TYPE.COMMON_CLOSEBUTTON_CLICK.ToString(), onCloseButtonClick);
        EventsMgr.Instance.DetachEvent(PUBLIC_EVENT_TYPE.COMMON_LIST_MOVE.ToString(), onListMove);
        EventsMgr.Instance.DetachEvent(PUBLIC_EVENT_TYPE.COMMON_MENU_CHANGE.ToString(), onMenuChange);
        EventsMgr.Instance.DetachEvent(PUBLIC_EVENT_TYPE.COMMON_DIALOG_OPEN.ToString(), onDialogOpen);
        EventsMgr.Instance.DetachEvent(PUBLIC_EVENT_TYPE.COMMON_DIALOG_CLOSE.ToString(), onDialogClose);
    }

    private void onButtonClick(object data)
    {
        // Both click handlers pass 0.6 as the third argument; ordinary buttons play B02 and close
        // buttons play B01.
        float value = 0.6f;
        AudioManager.PlayEffectAudio("B02", false, value, false);
    }
    private void onCloseButtonClick(object data)
    {
        float value = 0.6f;
        AudioManager.PlayEffectAudio("B01", false, value, false);
    }
    private void onListMove(object data)
    {
    }
    private void onMenuChange(object data)
    {
    }
    private void onDialogOpen(object data)
    {
    }
    private void onDialogClose(object data)
    {
    }
}
