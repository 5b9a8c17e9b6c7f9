using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Firebase.Messaging;

#if UNITY_IOS
using UnityEngine.SocialPlatforms;
#endif

public class LogoMgr : MonoBehaviour
{
    private const float GAME_CENTER_LOGON_TIME_OUT = 2.0f;

    [SerializeField]
    private Transform loading_img_;
    [SerializeField]
    private RectTransform text_info_bg_;
    [SerializeField]
    private Text text_info_;
    //테스트용
    [SerializeField]
    private Text temp_replace_logon_gsn_;
    private float game_center_logon_time_out_;

    [SerializeField]
    GameObject Pan_AgreeGlobal;
    [SerializeField]
    GameObject Pan_Logo;
    [SerializeField]
    GameObject Pan_Intro;
    [SerializeField]
    GameObject Obj_ClearGsn;
    [SerializeField]
    Image img_logo;

    bool devServer;
    [SerializeField]
    bool EditorServerLive;

    private eIntroSequence intro_state_ = eIntroSequence.kError;
    private List<eTables> update_need_tables_ = new List<eTables>();
    private List<string> downloaded_jsons_ = new List<string>();

    private const float NETURL_TIME_OUT = 20.0f;

    private bool is_download_success_;

    private bool is_gsn_clear_event_;

    private enum eIntroSequence : int
    {
        kError = -1,
        kStart = 0,
        kJsonCheck = 1,
        kAgreePolicy = 2,
        kGameCenterLogon = 3,
        kAPILogon = 4,
        kComplete = 5,
    }

    private void Awake()
    {
        ServerConnectMgr.Instance.InitMgr();

        if (Screen.safeArea.y > 0)
        {
            text_info_bg_.sizeDelta = new Vector2(text_info_bg_.sizeDelta.x, text_info_bg_.sizeDelta.y+40.0f);
        }

        loading_img_.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("QuitAppState", 0);

        if(!Application.isMobilePlatform)
        {
            if(EditorServerLive)
            {
                devServer = false;
            }
            else
            {
                devServer = true;
                PlayerPrefs.SetInt("LASTDEVLOGIN", 1);
            }
            Obj_ClearGsn.SetActive(true);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Check_CustomLauncher();
        }

        //AppFlyer 프로그램 시작
        TORREREN_AppHelper.Instance.InitHelper("688", () =>
        {
            TORREREN_AppHelper.Instance.AppsFlyer_SendInfo("APPSFLYER_DEV_KEY", "APPLE_APP_ID", "com.obberex.heroes.pocket.arena.pvp");

            StartCoroutine(IntroGame());
        });
    }

    void Check_CustomLauncher()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject AOSJavaUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject AOSUnityActivity = AOSJavaUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            new AndroidJavaRunnable( () =>
            {
                AndroidJavaObject AOSIntent = AOSUnityActivity.Call<AndroidJavaObject>("getIntent");
                if (AOSIntent.Call<bool>("hasExtra", "Server"))
                {
                    string serverType = AOSIntent.Call<string>("getStringExtra", "Server");
                    if (serverType.ToLower().Equals("dev"))
                    {
                        devServer = true;
                        PlayerPrefs.SetInt("LASTDEVLOGIN", 1);

                        if (AOSIntent.Call<bool>("hasExtra", "IP"))
                        {
                            ServerConnectMgr.Instance.SocketServerIP = AOSIntent.Call<string>("getStringExtra", "IP");
                        }
                        if (AOSIntent.Call<bool>("hasExtra", "Port"))
                        {
                            ServerConnectMgr.Instance.SocketServerPort = AOSIntent.Call<string>("getStringExtra", "Port");
                        }
                    }
                }
            }).Invoke();
        }
    }

    void Check_CustomSocketServer()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaObject AOSJavaUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject AOSUnityActivity = AOSJavaUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            new AndroidJavaRunnable( () =>
            {
                AndroidJavaObject AOSIntent = AOSUnityActivity.Call<AndroidJavaObject>("getIntent");
                if (AOSIntent.Call<bool>("hasExtra", "Server"))
                {
                    string serverType = AOSIntent.Call<string>("getStringExtra", "Server");
                    if (serverType.ToLower().Equals("dev"))
                    {
                        if (AOSIntent.Call<bool>("hasExtra", "IP"))
                        {
                            ServerConnectMgr.Instance.SocketServerIP = AOSIntent.Call<string>("getStringExtra", "IP");
                        }
                        if (AOSIntent.Call<bool>("hasExtra", "Port"))
                        {
                            ServerConnectMgr.Instance.SocketServerPort = AOSIntent.Call<string>("getStringExtra", "Port");
                        }
                    }
                }
            }).Invoke();
        }
    }

    //* 처리를 순착접으로 처리가 필요한 로직을 여기서 다 처리.
    // Update is called once per frame
    void Update()
    {
        switch (intro_state_)
        {
            case eIntroSequence.kError:
            default:
                break;
            case eIntroSequence.kComplete:
                intro_state_ = LogoMgr.eIntroSequence.kError;
                LoadOutGame();
                break;
        }
    }

    public void on_btn_gsn_clear()
    {
        Debug.LogWarningFormat("Clearing GSN : {0}", PlayerPrefs.GetString(SaveStr.GSN, string.Empty));
        is_gsn_clear_event_ = true;
        PlayerPrefs.DeleteKey(SaveStr.GSN);
        PlayerPrefs.DeleteKey("RNDGUID");
        PlayerPrefs.DeleteKey(SaveStr.SLOT1_TUTORIAL);
        PlayerPrefs.SetInt("TUTO", 0);
        PlayerPrefs.Save();
    }

    private void LoadOutGame()
    {
        if(PlayerPrefs.GetInt("TUTO",0) == 0)
        {
            SceneManager.LoadScene("InGameScene_TUTO");
        }
        else
        {
            SceneManager.LoadScene("OutGameTemp");
        }
        
    }

    //튜토리얼 상태 확인 - 튜토리얼인 경우 바로 인게임으로 전환

    #region IEnumerator

    private IEnumerator IntroGame()
    {
        TORREREN_AppHelper.Instance.FB_Init();
        TORREREN_AppHelper.Instance.FA_Init();

        TORREREN_AppHelper.Instance.FA_LogEvent("App_Open");
        TORREREN_AppHelper.Instance.FB_LogEvent("01_App_Open");

        yield return new WaitForSeconds(0.1f);

        img_logo.DOFade(1f, 0.2f);

        yield return new WaitForSeconds(0.5f);

        img_logo.DOFade(0f, 0.4f);

        yield return new WaitForSeconds(0.5f);

        TORREREN_AppHelper.Instance.FA_LogEvent("Logo");
        TORREREN_AppHelper.Instance.FB_LogEvent("02_Logo");

        Pan_Logo.SetActive(false);
        Pan_Intro.SetActive(true);

        intro_state_ = eIntroSequence.kStart;

        TORREREN_AppHelper.Instance.FA_LogEvent("Loading");
        TORREREN_AppHelper.Instance.FB_LogEvent("04_Loading");

        loading_img_.gameObject.SetActive(true);

        //테이블 데이터를 가져오기 위한 업데이트 
        StartCoroutine(try_json_update_and_load());

        yield return null;
    }

    private IEnumerator agree_policy()
    {
        intro_state_ = eIntroSequence.kAgreePolicy;
        //IAP 프로세스 초기화
        IAPPurchase.initialize_iap_purchase();
        
        //Firebase MSG 초기화
        InitFirbaseMSG();

        //TableData 초기화 여부 확인
        bool initTableData = TableDataMgr.Instance.isLoadComplete;

        //리워드 광고 TestID 추가
        add_test_device_id();

        //AdMob RewardAd 초기화
        TORREREN_AppHelper.Instance.Init_AdMobRewardAds("ADMOB_APP_ID", "ADMOB_REWARD_UNIT_ID");

        //Dev/Live 서버 설정
        ServerConnectMgr.Instance.LoginDEV = devServer;
        if(devServer && Application.platform == RuntimePlatform.Android)
        {
            Check_CustomSocketServer();
        }

        string dayLoginDate = PlayerPrefs.GetString("DAILYLOGIN", string.Empty);
        if (string.IsNullOrEmpty(dayLoginDate))
        {
            AppUtil.AppLog("DailyLogin", "Login", "Day1");
            PlayerPrefs.SetString("DAILYLOGIN", System.DateTime.UtcNow.Date.ToShortDateString());
            PlayerPrefs.SetInt("DAILYLOGINCOUNT", 1);
        }
        else
        {
            var now = System.DateTime.UtcNow;
            var totalDays = (now.Date - System.DateTime.Parse(dayLoginDate).Date).TotalDays;
            if (totalDays > 0)
            {
                var countDays = PlayerPrefs.GetInt("DAILYLOGINCOUNT", 0) + (int)totalDays;
                AppUtil.AppLog("DailyLogin", "Login", string.Format("Day{0}", countDays));
                PlayerPrefs.SetString("DAILYLOGIN", System.DateTime.UtcNow.Date.ToShortDateString());
                PlayerPrefs.SetInt("DAILYLOGINCOUNT", countDays);
            }
        }

        //GPGS_AGC 이벤트 시작
        intro_state_ = eIntroSequence.kGameCenterLogon;
        TORREREN_AppHelper.Instance.Init_GPGS_AGC(null);

        //GameCenter 초기화 임시 대기시간
        yield return new WaitForSeconds(0.3f);

        if (!Application.isMobilePlatform)
        {
            Obj_ClearGsn.SetActive(false);
        }
        StartCoroutine(Login());
    }

    //Firbase Message Init
    public void InitFirbaseMSG()
    {
        FirebaseMessaging.TokenReceived += OnTokenReceived;

        FirebaseMessaging.MessageReceived += OnMessageReceived;
    }

    private void OnDestroy()
    {
        FirebaseMessaging.TokenReceived -= OnTokenReceived;
        FirebaseMessaging.MessageReceived -= OnMessageReceived;
    }

    // Called when the client receives a registration token from the server.
    // This method receives the registration token for this app instance.
    public void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        Debug.Log("Received Registration Token: " + token.Token);
    }

    // Called when a new message is received
    public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        Debug.Log("Received a new message from: " + e.Message.From);
    }

    private IEnumerator GameCenterLogon()
    {
        intro_state_ = eIntroSequence.kGameCenterLogon;
        game_center_logon_time_out_ = GAME_CENTER_LOGON_TIME_OUT + Time.realtimeSinceStartup;
        TORREREN_AppHelper.Instance.Init_GPGS_AGC((bool _result) =>
        {
        if (Time.realtimeSinceStartup <= game_center_logon_time_out_)
        {
            StartCoroutine(Login());
        }
        });

        yield return null;
    }
    
    void add_test_device_id()
    {
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("360E383CFF9695740B9A81C1F1C3CE7B");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("39290a3a54564c6369a79bc6bf5eeba9");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("E83A030FE7EC9E28E1B46AE3A1128DA2");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("EDA8A06389DA1DFA1B47E4C2967912A4");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("4D8E869EACCBBD7523F4D856DFBD9530");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("E16DE2ECC6B2390BEB118F8F754838D5");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("d3f287bba5f21cefad1c91f71bf15781");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("9a92167bcc0fe72e41c671b216c58c10");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("97eb4075239bc3fff3a6883172de3189");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("57e39922228a642c198e309e4d166aa6");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("91b58ad2b2171677311c0dfabfec630b");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("80BDA38CFB262036E6807E1E0285AE83");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("8935EA7124BFE592AB96620CAF8857DC");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("1c354f0cf23a1806ce4a9ec27830f65d");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("4ead5237e9b44d1ac5dad852d71cc371");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("6E0C4B3883D7305CF00E8E0449E7C899");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("12307DD432195C805E2A3A12DA64DFB2");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("d3f287bba5f21cefad1c91f71bf15781");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("02cb445aeb244df1b892410c1f464820");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("2DEE5EECCBA3E8AD2304A80C58763D67");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("D245C17332EBDC54C250E25289E3770D");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("fa8d06ba80821247e2b6cd34fb7c7a1c");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("349a043856b86d1c549e59ddb4ce4f7b");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("a15834009df0038006db764200c8fc83");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("c614d5becbe663b380e5e93206d0844e");

        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("4bcb8ae01113b672af9844ef9e7d0777");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("621D9E7C1D44D8F0296849EB52574872");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("8076CA141623C21E943027E428215ECA");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("6EAEC656D439CB455D67CB7E5C4B4AA2");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("7C6646ED1E408C5D01A04AD67AE6FC99");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("F9598EC2B67785FA3AE642B9BAEF683C");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("0e0a0da8decf2ea0499bb5d016702a40");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("fec17e6b8a10404468cec0da90367f79");
        TORREREN_AppHelper.Instance.Add_AdsTestDeviceIDs("135DF1534C750CBDFBD01C7A70B9E4DE");
    }

    public void ClickedAgreeBtns(int _num)
    {
        if(_num == 1)
        {
            if (Application.systemLanguage == SystemLanguage.Korean)
            {
                Application.OpenURL("https://policy.example/document1_ko");
            }else{
                Application.OpenURL("https://policy.example/document1_en");
            }
        }
        else
        {
            if (Application.systemLanguage == SystemLanguage.Korean)
            {
                Application.OpenURL("https://policy.example/document2_ko");
            }else{
                Application.OpenURL("https://policy.example/document2_en");
            }
        }
    }

    public void BtnClick_AgreeGlobal()
    {
        PlayerPrefs.SetInt("AGREEPOLICY", 1);
        TORREREN_AppHelper.Instance.FA_LogEvent("PrivacyPolicy_Agree");
        TORREREN_AppHelper.Instance.FB_LogEvent("03b_PrivacyPolicy_Agree");
        Invoke("DisableAgreePan",0.2f);
    }


    private void DisableAgreePan()
    {
        Pan_AgreeGlobal.SetActive(false);
    }

    private string CONFIG_PATH
    {
        get
        {
            if(devServer)
            {
                return "https://content-host.example/PocketHeroesArena/DEV/mph_config.json";
            }
            return "https://content-host.example/PocketHeroesArena/LIVE/mph_config.json";
        }
    }
    private string JSON_FILE_FORMAT
    {
        get
        {
            if(devServer)
            {
                return "https://content-host.example/PocketHeroesArena/DEV/JSON{0}.json";
            }
            return "https://content-host.example/PocketHeroesArena/LIVE/JSON{0}.json";
        }
    }

    // Server에서 테이블 데이터 받아와 갱신
    private IEnumerator try_json_update_and_load()
    {
        intro_state_ = eIntroSequence.kJsonCheck;
        JsonTableMgr.create_instnace();
        JsonTableMgr.inst_.load_config();

        text_info_.text = "5_Loading Config Data";

        bool is_result = false;
        bool isInspect = false;
        JSONObject json_Inspect = null;

        ServerConnectMgr.Instance.NetRequestUrl(CONFIG_PATH, null, (bool _result, JSONObject _data) =>
        {
            on_receive_config(_result, _data);
            if (false == _result)
            {
                return;
            }
            var json_str = AppUtil.RemoveCharacterFromString(_data.GetField("maintenance").str, '\\');
            json_Inspect = JSONObject.Create(json_str);
            isInspect = json_Inspect.GetField("onoff").str.Equals("1");
            is_result = true;
        });

        while (!is_result)
        {
            yield return new WaitForSeconds(0.2f);
        }

        //갱신이 필요한 테이블 확인
        text_info_.text = "7_Checking Updated Table Data";
        if (0 < update_need_tables_.Count)
        {
            yield return StartCoroutine(download_tables());

            if(!is_download_success_)
            {
                SystemMsg.show_msg("NETWORK ERROR!", MsgTy.kOK, () =>
                {
                    AppUtil.RestartApplication();
                });
                yield break;
            }
            else
            {
                save_to_downloaded_jsons();
                AppUtil.SaveBinaryFile(JsonTableMgr.inst_.config_.loaded_string_, "ConfigData");
            }
        }

        //테이블 데이터 로드
        JsonTableMgr.inst_.load_json_data();

        //테이블 데이터가 health check 확인
        if (isInspect)
        {
            var msg = JsonTableMgr.inst_.get_localize_str(2000003);
            SystemMsg.show_msg(string.Format(msg, json_Inspect.GetField("start_day").str, json_Inspect.GetField("end_day").str), MsgTy.kOK, () =>
            {
                AppUtil.RestartApplication();
            });
        }
        //앱 버전 확인
        else if (NeedUpdateVersion(JsonTableMgr.inst_.config_.version_))
        {
            SystemMsg.show_msg(2000002, () =>
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    Application.OpenURL("market://details?id=com.obberex.heroes.pocket.arena.pvp");
                }
                else
                {
                    Application.OpenURL("itms-apps://itunes.apple.com/us/app/apple-store/idAPPLE_APP_ID");
                }
            });
        }
        else
        {
            StartCoroutine(agree_policy());
        }
    }

    private void on_receive_config(bool _result, JSONObject _data)
    {
        if (false == _result)
        {
            ServerConnectMgr.Instance.NetRequestRetry(false);
            Debug.LogError("Network Error!");
            SystemMsg.show_msg("NETWORK ERROR!", MsgTy.kOK, () =>
            {
                AppUtil.RestartApplication();
            });
            return;
        }
        text_info_.text = "6_Parsing Config Data";
        ServerConnectMgr.Instance.WEB_API_URL = _data.GetField("api").str;
        ServerConnectMgr.Instance.SocketServerIP = _data.GetField("host").str;
        ServerConnectMgr.Instance.SocketServerPort = _data.GetField("port").str;

        ConfigData config = new ConfigData();
        config.load_config(_data.ToString());
        JsonTableMgr.inst_.config_.get_update_require_tables(update_need_tables_, config);
        if(false == devServer)
        {
            if(0 < PlayerPrefs.GetInt("LASTDEVLOGIN",0))
            {
                PlayerPrefs.DeleteKey("LASTDEVLOGIN");
                PlayerPrefs.Save();
            }
        }
        JsonTableMgr.inst_.config_ = config;
    }

    private void save_to_downloaded_jsons()
    {
        JsonTableMgr json_table = JsonTableMgr.inst_;
        string json_string = string.Empty;
        for (int i = 0; downloaded_jsons_.Count > i; ++i)
        {
            json_string = downloaded_jsons_[i];
            text_info_.text = string.Format("9_Saving Downloaded Table Data! ({0}/{1})", i+1, downloaded_jsons_.Count);
            switch (update_need_tables_[i])
            {
                case eTables.kBattleMode:
                    json_table.battle_mode_.save_to_binary(json_string);
                    break;
                case eTables.kBulletType:
                    json_table.bullet_type_.save_to_binary(json_string);
                    break;
                case eTables.kChestCharacterRate:
                    json_table.chest_char_rate_.save_to_binary(json_string);
                    break;
                case eTables.kCharacter:
                    json_table.character_.save_to_binary(json_string);
                    break;
                case eTables.kCharacterUpgrade:
                    json_table.char_upgrade_.save_to_binary(json_string);
                    break;
                case eTables.kCommon:
                    json_table.common_.save_to_binary(json_string);
                    break;
                case eTables.kChest:
                    json_table.chest_.save_to_binary(json_string);
                    break;
                case eTables.kClanAttendReward:
                    json_table.clan_attend_reward_.save_to_binary(json_string);
                    break;
                case eTables.kClanLevel:
                    json_table.clan_level_.save_to_binary(json_string);
                    break;
                case eTables.kStringTable:
                    json_table.string_local_.save_to_binary(json_string);
                    break;
                case eTables.kEvent:
                    json_table.event_.save_to_binary(json_string);
                    break;
                case eTables.kEventReward:
                    json_table.event_reward_.save_to_binary(json_string);
                    break;
                case eTables.kIngameReward:
                    json_table.ingame_reward_.save_to_binary(json_string);
                    break;
                case eTables.kLeagueReward:
                    json_table.league_reward_.save_to_binary(json_string);
                    break;
                case eTables.kLeague:
                    json_table.league_.save_to_binary(json_string);
                    break;
                case eTables.kPackageItem:
                    json_table.package_item_.save_to_binary(json_string);
                    break;
                case eTables.kPackageList:
                    json_table.package_list_.save_to_binary(json_string);
                    break;
                case eTables.kPostMessage:
                    json_table.post_message_.save_to_binary(json_string);
                    break;
                case eTables.kQuest:
                    json_table.quest_.save_to_binary(json_string);
                    break;
                case eTables.kQuestReward:
                    json_table.quest_reward_.save_to_binary(json_string);
                    break;
                case eTables.kRandomNickname:
                    json_table.random_nick_.save_to_binary(json_string);
                    break;
                case eTables.kShop:
                    json_table.shop_.save_to_binary(json_string);
                    break;
                case eTables.kShotType:
                    json_table.shot_type_.save_to_binary(json_string);
                    break;
                case eTables.kTipMessage:
                    json_table.tip_message_.save_to_binary(json_string);
                    break;
                case eTables.kUserLevel:
                    json_table.user_level_.save_to_binary(json_string);
                    break;
                case eTables.kResetTiming:
                    json_table.reset_timing_.save_to_binary(json_string);
                    break;
            }
        }
    }

    private IEnumerator download_tables()
    {
        int count = 0;
        WWW www_data = null;
        string url = string.Empty;
        float time_out_check = 0.0f;
        is_download_success_ = false;

        downloaded_jsons_.Clear();

        foreach (eTables table in update_need_tables_)
        {
            ++count;
            text_info_.text =  string.Format("8_DownLoading TableData ({0}/{1})", count, update_need_tables_.Count);
            url = string.Format(JSON_FILE_FORMAT, ConfigData.TABLE_NAMES[(int)table]);
            www_data = new WWW(url);
            time_out_check = 0.0f;

            while (!www_data.isDone && string.IsNullOrEmpty(www_data.error) && time_out_check < NETURL_TIME_OUT)
            {
                yield return null;
                time_out_check += Time.deltaTime;
            }

            // time out 또는 error 실패
            if (time_out_check >= NETURL_TIME_OUT || www_data.error != null)
            {
                Debug.LogErrorFormat("TABLE DOWNLOAD ERROR! {0} : {1}", ConfigData.TABLE_NAMES[(int)table], www_data.error);
                text_info_.text = string.Format("TABLE DOWNLOAD FAILED!\n {0}", url);
                www_data.Dispose();
                yield break;
            }

            downloaded_jsons_.Add(www_data.text);
            www_data.Dispose();
            www_data = null;
        }

        is_download_success_ = true;

        yield return null;
    }

    private bool NeedUpdateVersion(string _reqVer)
    {
        //버전 체크
        string[] appVerToken = UnityEngine.Application.version.Split(new string[] { "." }, System.StringSplitOptions.None);
        string[] reqVerToken = _reqVer.Split(new string[] { "." }, System.StringSplitOptions.None);

        int[] appVerNum = new int[] { int.Parse(appVerToken[0]), int.Parse(appVerToken[1]), int.Parse(appVerToken[2]) };
        int[] reqVerNum = new int[] { int.Parse(reqVerToken[0]), int.Parse(reqVerToken[1]), int.Parse(reqVerToken[2]) };

        if (appVerNum[0] < reqVerNum[0])
        {
            return true;
        }
        else if (appVerNum[0] == reqVerNum[0] && appVerNum[1] < reqVerNum[1])
        {
            return true;
        }
        else if (appVerNum[0] == reqVerNum[0] && appVerNum[1] == reqVerNum[1] && appVerNum[2] < reqVerNum[2])
        {
            return true;
        }
        return false;
    }

    private IEnumerator Login()
    {
        intro_state_ = eIntroSequence.kAPILogon;

		yield return new WaitForSeconds(0.5f);

        request_logon();

        while (intro_state_ == eIntroSequence.kAPILogon)
        {
            yield return new WaitForSeconds(0.1f);
        }


        yield return null;
    }

    private void request_logon()
    {
        Dictionary<string, object> json_packet = new Dictionary<string, object>();
        string gsn = PlayerPrefs.GetString(SaveStr.GSN, string.Empty);
        if (null != temp_replace_logon_gsn_ && !string.IsNullOrEmpty(temp_replace_logon_gsn_.text))
        {
            gsn = temp_replace_logon_gsn_.text;
        }

        string rndguid = PlayerPrefs.GetString("RNDGUID", string.Empty);
        if (string.IsNullOrEmpty(rndguid))
        {
            rndguid = System.Guid.NewGuid().ToString();
            PlayerPrefs.SetString("RNDGUID", rndguid);
        }

        if (string.Empty == gsn || "-1" == gsn || "0" == gsn || "\"-1\"" == gsn || "\"0\"" == gsn)
        {
            Debug.LogFormat("Gsn NotFound! - OldGsn:{0}", gsn);
            gsn = string.Empty;
        }

        json_packet.Add("pg", "check_login");
        json_packet.Add("gsn", gsn);
        json_packet.Add("memberType", "1");
        json_packet.Add("memberId", rndguid);
        json_packet.Add("timezone_offset", System.DateTimeOffset.Now.Offset.TotalMinutes.ToString());

        ServerConnectMgr.Instance.WebAPI(json_packet, on_login_response);
    }

    private void on_member_register(bool _is_success, JSONObject _resp)
    {
        if (!_is_success)
        {
            Debug.LogError("check_login - connection error!");
            return;
        }

        if ("success" != _resp.GetField("result").str)
        {
            Debug.LogError("member_register - result failed!");
            SystemMsg.net_error(_resp["data"]["code"].str, MsgTy.kOK, () =>
            {
                AppUtil.RestartApplication();
            });
            return;
        }

        JSONObject json_data = _resp["data"];
        string gsn = json_data["gsn"].str;
        if (string.Empty == gsn || "-1" == gsn)
        {
            SystemMsg.show_msg(2000004, () =>
            {
                AppUtil.RestartApplication();
            });
            return;
        }

        PlayerPrefs.SetString(SaveStr.GSN, gsn);
        request_logon();
    }

    private void on_login_response(bool _is_success, JSONObject _resp)
    {
        if (!_is_success)
        {
            AppUtil.RestartApplication();
            Debug.LogError("check_login - connection error!");
            return;
        }

        JSONObject json_data = _resp["data"];
        if ("success" != _resp["result"].str)
        {
            Debug.LogError("check_login - result failed!");
            SystemMsg.net_error(json_data["code"].str, MsgTy.kOK, () =>
            {
                AppUtil.RestartApplication();
            });
            return;
        }

        if (is_gsn_clear_event_)
        {
            return;
        }

        //update the player info
        ServerConnectMgr.Instance.CountryCode = json_data["country"].str;
        NetDataMgr.Instance.MyGsn_ = json_data["gsn"].str;
        NetDataMgr.Instance.MyUserInfo_.gsn_ = NetDataMgr.Instance.MyGsn_;

        if (string.IsNullOrEmpty(PlayerPrefs.GetString(SaveStr.GSN, string.Empty)))
        {
            TORREREN_AppHelper.Instance.FA_LogEvent("Account_Check", "Account", "NRU");
            TORREREN_AppHelper.Instance.FB_LogEvent("05_Account_Check", "Account", "NRU");
        }
        else
        {
            TORREREN_AppHelper.Instance.FA_LogEvent("Account_Check", "Account", "RU");
            TORREREN_AppHelper.Instance.FB_LogEvent("05_Account_Check", "Account", "RU");
        }
        if (null == temp_replace_logon_gsn_ || string.IsNullOrEmpty(temp_replace_logon_gsn_.text))
        {
            PlayerPrefs.SetString(SaveStr.GSN, NetDataMgr.Instance.MyGsn_);
        }

        intro_state_ = eIntroSequence.kComplete;
    }

    #endregion //IEnumerator
}
