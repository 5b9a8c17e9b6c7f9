/*
 * Sends HTTP requests through one lazily created component, each as a coroutine that polls WWW
 * every frame for up to 20 seconds of frame time and then calls back with success and the parsed
 * JSON. A failed request is kept as a retry action, which NetRequestRetry runs once or drops; only
 * the latest failure is kept.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ServerConnectMgr : MonoBehaviour
{
    private const float NETURL_TIME_OUT = 20.0f;

    private static ServerConnectMgr instance_;

    public string WEB_API_URL;
    public string SocketServerIP;
    public string SocketServerPort;
    public bool LoginDEV;
    public string CountryCode;

    private System.Action retry_request_;

    public static ServerConnectMgr Instance
    {
        get
        {
            // Unity's bool test on the instance also replaces one that has been destroyed.
            if (!instance_)
            {
                instance_ = new GameObject("ServerConnectMgr").AddComponent<ServerConnectMgr>();
            }
            return instance_;
        }
    }

    public void InitMgr()
    {
        retry_request_ = null;
    }

    public void WebAPI(Dictionary<string, object> packet, System.Action<bool, JSONObject> callback)
    {
        NetRequestUrl(WEB_API_URL, packet, callback);
    }

    public void NetRequestUrl(string url, Dictionary<string, object> packet, System.Action<bool, JSONObject> callback)
    {
        StartCoroutine(net_request(url, packet, callback));
    }

    // 실패한 요청을 다시 보내거나 버린다.
    public void NetRequestRetry(bool retry)
    {
        System.Action request = retry_request_;
        // Cleared before running, so a failure during the retry can store a fresh retry.
        retry_request_ = null;
        if (retry && null != request)
        {
            request();
        }
    }

    private IEnumerator net_request(string url, Dictionary<string, object> packet, System.Action<bool, JSONObject> callback)
    {
        // A null packet sends a GET; otherwise the dictionary goes out as a JSON POST body in
        // UTF-8.
        WWW www_data = null == packet ? new WWW(url)
            : new WWW(url, System.Text.Encoding.UTF8.GetBytes(System.Text.Json.JsonSerializer.Serialize(packet)));
        float time_out_check = 0.0f;

        while (!www_data.isDone && time_out_check < NETURL_TIME_OUT)
        {
            yield return null;
            time_out_check += Time.deltaTime;
        }

        // A request still unfinished after 20 seconds counts as "time out", and the callback then
        // gets false and null.
        string error = www_data.isDone ? www_data.error : "time out";
        string text = www_data.text;
        www_data.Dispose();

        if (null != error)
        {
            Debug.LogErrorFormat("NET REQUEST ERROR! {0} : {1}", url, error);
            retry_request_ = () => NetRequestUrl(url, packet, callback);
            callback(false, null);
            yield break;
        }

        callback(true, JSONObject.Create(text));
    }
}
