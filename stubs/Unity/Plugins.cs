// Stand-ins for the plugins the scene calls: DOTween, Firebase Messaging, JSONObject, VRInputModule, the maker's app helper and billing.
using System;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ImageTweens
    {
        // No renderer here: the colour's alpha takes the end value at once.
        public static void DOFade(this Image target, float endValue, float duration) => target.color.a = endValue;
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessage
    {
        public string From { get; set; }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token) => Token = token;
        public string Token { get; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message) => Message = message;
        public FirebaseMessage Message { get; }
    }

    public static class FirebaseMessaging
    {
        static readonly string token_ = Guid.NewGuid().ToString("N");

        // A new subscriber is handed the registration token of this app instance.
        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add => value(null, new TokenReceivedEventArgs(token_));
            remove { }
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        // The host's part: a push message reaching this app instance.
        public static void Deliver(string from) => MessageReceived?.Invoke(null, new MessageReceivedEventArgs(new FirebaseMessage { From = from }));
    }
}

namespace UnityEngine.UI.Extensions
{
    public static class VRInputModule
    {
        public static Vector3 cursorPosition;
        public static GameObject enteredObject, exitedObject, submittedObject;

        public static void PointerEnter(GameObject target) => enteredObject = target;
        public static void PointerExit(GameObject target) => exitedObject = target;
        public static void PointerSubmit(GameObject target) => submittedObject = target;
    }
}

public class JSONObject
{
    readonly JsonElement value_;

    JSONObject(JsonElement value) => value_ = value;

    public static JSONObject Create(string json) => new JSONObject(JsonDocument.Parse(json).RootElement.Clone());

    public JSONObject GetField(string name) =>
        value_.ValueKind == JsonValueKind.Object && value_.TryGetProperty(name, out JsonElement field) ? new JSONObject(field) : null;

    public JSONObject this[string name] => GetField(name);
    public string str => value_.ValueKind == JsonValueKind.String ? value_.GetString() : null;

    public override string ToString() => value_.GetRawText();
}

// The maker's helper over the analytics, attribution, ads and sign-in SDKs: not rebuilt; each event is logged.
public class TORREREN_AppHelper
{
    public static readonly TORREREN_AppHelper Instance = new TORREREN_AppHelper();

    public void InitHelper(string appId, Action onInit) => onInit();
    public void AppsFlyer_SendInfo(string devKey, string appleAppId, string packageName) => Log("AppsFlyer_SendInfo", packageName);
    public void FB_Init() { }
    public void FA_Init() { }
    public void FA_LogEvent(string name) => Log("FA_LogEvent", name);
    public void FA_LogEvent(string name, string param, string value) => Log("FA_LogEvent", name, param, value);
    public void FB_LogEvent(string name) => Log("FB_LogEvent", name);
    public void FB_LogEvent(string name, string param, string value) => Log("FB_LogEvent", name, param, value);
    public void Init_AdMobRewardAds(string appId, string unitId) { }
    public void Add_AdsTestDeviceIDs(string deviceId) { }

    // No sign-in service here: it answers false.
    public void Init_GPGS_AGC(Action<bool> onLogon) => onLogon?.Invoke(false);

    static void Log(params string[] parts) => Debug.Log(string.Join(" ", parts));
}

// The billing stand-in: the store answers unpaid, nothing bought.
public static class IAPPurchase
{
    public static void initialize_iap_purchase() => Debug.Log("IAP: nothing bought");
}
