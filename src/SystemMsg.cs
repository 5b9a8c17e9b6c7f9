/*
 * Keeps one pending message popup as static text and an OK action; a new message replaces both,
 * and on_btn_ok clears them before running the action, so that action may show another message.
 */
using UnityEngine;

// 메시지 팝업
public static class SystemMsg
{
    public static string text_;
    public static System.Action on_ok_;

    public static void show_msg(string msg, MsgTy type, System.Action on_ok)
    {
        text_ = msg;
        on_ok_ = on_ok;
        Debug.Log("[SystemMsg] " + msg);
    }

    public static void show_msg(int string_id, System.Action on_ok)
    {
        // Needs JsonTableMgr.inst_ with its string table loaded.
        show_msg(JsonTableMgr.inst_.get_localize_str(string_id), MsgTy.kOK, on_ok);
    }

    public static void net_error(string code, MsgTy type, System.Action on_ok)
    {
        show_msg(string.Format("NETWORK ERROR! ({0})", code), type, on_ok);
    }

    // OK 버튼
    public static void on_btn_ok()
    {
        System.Action on_ok = on_ok_;
        text_ = null;
        on_ok_ = null;
        if (null != on_ok)
        {
            on_ok();
        }
    }
}
