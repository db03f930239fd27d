/*
 * Sends account, save-data, friend, activity, message and currency requests to the game server and
 * hands each result back to a listener object. Each public method returns at once when
 * ServerSingleton.b_useRabbitMQ is set. Otherwise it starts a coroutine that builds a WWWForm or
 * ES2Web request and waits for it to finish. Most coroutines then either call the listener's
 * failure callback or store the reply in a result_ field and call the success callback. Listeners
 * read those public result fields inside their callbacks, so a field holds only the latest reply
 * of its kind. GamePlaySingleton.loadDataWithOld switches several features between per-tag ES2Web
 * files and form posts to separate URLs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ServerConnectManager : MonoBehaviour
{
    /// <summary>
    /// Callback target for login, guest login and sign-up results. The account coroutines call it
    /// without a null check, so it has to be assigned before any of those requests is made.
    /// </summary>
    public ServerConnectInterface_Account serverlistener_account;
    /// <summary>
    /// Receives the outcome of toCheckUun, which writes result_CheckUid just before calling
    /// OnPlayerCheckUid.
    /// </summary>
    public ICheckUid serverlistener_checkuid;
    /// <summary>
    /// Notified by both toGetData and toCreateNewPlayerData, so the same success and failure
    /// callbacks cover loading and creating the game-data entry.
    /// </summary>
    public ServerConnectInterface_GetPlayerData serverlistener_getplayerdata;
    /// <summary>
    /// Notified by toSetData. A non-empty server reply to an upload is reported through the failure
    /// callback even when no transport error occurred.
    /// </summary>
    public ServerConnectInterface_SetPlayerData serverlistener_setplayerdata;
    public ServerConnectInterface_FriendList serverlistener_friendlist;
    /// <summary>
    /// Shared by both single-friend loaders and the all-friends loader. It is called on failure
    /// too, with the result field set to null or "0" depending on the path.
    /// </summary>
    public ServerConnectInterface_FriendData serverlistener_frienddata;
    public ServerConnectInterface_AddFriend serverlistener_addfriend;
    public ServerConnectInterface_SearchFriend serverlistener_searchfriend;
    public ServerConnectInterface_GuestToFormal serverlistener_guesttoformal;
    /// <summary>
    /// The three public-message listeners are each fed from a different tag of the same
    /// per-language file when loadDataWithOld is on.
    /// </summary>
    public ServerConnectInterface_PublicImportantSystemMessage serverlistener_publicimportantsystemmessage;
    public ServerConnectInterface_PublicEmailSystemMessage serverlistener_publicemailsystemmessage;
    public ServerConnectInterface_PublicNormalSystemMessage serverlistener_publicenormalsystemmessage;
    public ServerConnectInterface_PrivateSystemMessage serverlistener_privatesystemmessage;
    public ServerConnectInterface_PublicTrigger serverlistener_publictrigger;
    public ServerConnectInterface_PublicSystemMessage serverlistener_publicsystemmessage;
    public ServerConnectInterface_ChangePlayerInfo serverlistener_changeplayerinfo;
    public ServerConnectInterface_SendValidationCode serverlistener_sendvalidationcode;

    /// <summary>
    /// Receives results of UserActive_Refresh only; the online, offline, mode and minute-refresh
    /// posts report to no listener.
    /// </summary>
    public ServerConnectInterface_PlayerActive servelistener_playeractive;
    /// <summary>
    /// Shared by currency validation and diamond-cost requests; ValidationCurrency and
    /// CostPromission_Diamond both report here.
    /// </summary>
    public ServerConnectInterface_CurrencyValidate servelistener_currencyvalidate;
    //output
    public string result_login;
    [HideInInspector]
    public string result_GuestLoginOrSign;
    [HideInInspector]
    public string result_Signup;
    [HideInInspector]
    public string result_CheckUid;
    [HideInInspector]
    public string result_GuestToFormal;
    [HideInInspector]
    public string result_ChangeUun;
    [HideInInspector]
    public string result_ChangePsw;
    [HideInInspector]
    public string result_ChangeEmail;
    [HideInInspector]
    public string result_SendValidCode;
    [HideInInspector]
    public string result_NewPsw;


    [HideInInspector]
    public string result_GetData;
    [HideInInspector]
    public string result_SetData;
    /// <summary>
    /// Holds the ES2Web of the most recent game-data upload; toSetData replaces it on every call.
    /// </summary>
    public ES2Web dataWeb;

    [HideInInspector]
    public string result_SingleFriendData;
    [HideInInspector]
    public string result_AllFriendData;
    [HideInInspector]
    public string result_SearchFriend;

    [HideInInspector]
    public string result_UserActiveRefresh;

    [HideInInspector]
    public string result_publicImportantMsg;
    [HideInInspector]
    public string result_publicEmailMsg;
    [HideInInspector]
    public string result_publicNormalMsgList;
    [HideInInspector]
    public string result_publicMsg;
    [HideInInspector]
    public string result_privateMsg;
    [HideInInspector]
    public string result_getTHEprivateMsg;

    /// <summary>
    /// Set to an empty string when loadDataWithOld is on, because that path skips the trigger
    /// request entirely.
    /// </summary>
    public string result_publicTrigger;

    [HideInInspector]
    public string result_ValicateCurrency;
    /// <summary>
    /// The request started by the most recent ValidationCurrency run. ReSendValidationCurrency
    /// disposes it before starting a new one.
    /// </summary>
    public WWW currencyWWW;
    [HideInInspector]
    public string result_CostPrommision_Diamond;
    /// <summary>
    /// Handle of the latest ValidationCurrency coroutine, kept so that ReSendValidationCurrency can
    /// stop it.
    /// </summary>
    private Coroutine currencyRoutine;

    #region Player Login / GuestLogin / SignUp/(login out)
    /// <summary>
    /// With the RabbitMQ flag on, this and every other public request method return before sending
    /// anything, and no listener callback fires.
    /// </summary>
    public void Player_Login(string uid, string psw)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(toLogin(uid, psw));
    }
    IEnumerator toLogin(string uid, string psw)
    {
        WWWForm form = new WWWForm();
        // Each field is encrypted separately before joining, so the "|" separators stay in clear
        // text between encrypted pieces. The order is uid|password|platform|version|device
        // id|region, six slots in all.
        psw = IOHelper.EncryptSendContent(psw);
        string mysuid = IOHelper.EncryptSendContent(uid);

        string platform = IOHelper.EncryptSendContent(PlayerSingleton.player_Platform.ToString());
        string version = IOHelper.EncryptSendContent(ServerSingleton.m_version);
        string deviceid = IOHelper.EncryptSendContent(PlayerSingleton.player_DeviceID);
        string region = IOHelper.EncryptSendContent(PreciseLocale.GetRegion());
        string content = mysuid + "|" + psw + "|" + platform + "|" + version + "|" + deviceid + "|" + region;
        form.AddField("lgun", content);

        WWW www = new WWW(ServerSingleton.url_account, form);
        // Yielding the WWW suspends the coroutine until the request finishes; error and text are
        // only meaningful after this point.
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            serverlistener_account.OnPlayerLoginFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            // On a "KKKK" reply the coroutine ends without storing a result or calling either
            // callback, so the caller is never notified.
            yield break;
        }
        // Assigned before OnPlayerLogin so that the listener can read the server's reply from
        // result_login.
        result_login = www.text;
        serverlistener_account.OnPlayerLogin();

    }

    public void Guest_Login(string uid)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // The string overload starts the coroutine by name with uid as its single object argument.
        // This works only because toGuestLogin takes exactly one parameter.
        StartCoroutine("toGuestLogin", uid);
    }
    IEnumerator toGuestLogin(string uid)
    {
        WWWForm form = new WWWForm();
        string mysuid = IOHelper.EncryptSendContent(uid);
        string platform = IOHelper.EncryptSendContent(PlayerSingleton.player_Platform.ToString());
        string version = IOHelper.EncryptSendContent(ServerSingleton.m_version);
        string region = IOHelper.EncryptSendContent(PreciseLocale.GetRegion());
        // Four encrypted fields, uid|platform|version|region, are posted under lgid. Unlike
        // toLogin, no password or device id is sent.
        string content = mysuid + "|" + platform + "|" + version + "|" + region;
        form.AddField("lgid", content);
        WWW www = new WWW(ServerSingleton.url_account, form);
        yield return www;
        if (www.error != null)
        {
            serverlistener_account.OnGuestLoginOrSignFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        // Shares result_GuestLoginOrSign and the OnGuestLoginOrSign callbacks with
        // toGuestLogOrSign, so the listener cannot tell which of the two requests answered.
        result_GuestLoginOrSign = www.text;
        serverlistener_account.OnGuestLoginOrSign();
    }

    public void Guest_LoginOrSign()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine("toGuestLogOrSign");
    }
    IEnumerator toGuestLogOrSign()
    {
        WWWForm form = new WWWForm();
        string deviceid = IOHelper.EncryptSendContent(PlayerSingleton.player_DeviceID);
        string platform = IOHelper.EncryptSendContent(PlayerSingleton.player_Platform.ToString());
        string version = IOHelper.EncryptSendContent(ServerSingleton.m_version);
        string region = IOHelper.EncryptSendContent(PreciseLocale.GetRegion());
        // The request carries no uid or password; the device id takes the first slot, followed by
        // platform, version and region.
        string content = deviceid + "|" + platform + "|" + version + "|" + region;
        form.AddField("gid", content);

        WWW www = new WWW(ServerSingleton.url_account, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            serverlistener_account.OnGuestLoginOrSignFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_GuestLoginOrSign = www.text;
        serverlistener_account.OnGuestLoginOrSign();

    }

    public void Player_SignUp(string uun, string psw,string email)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(toSignup(uun, psw, email));
    }

    IEnumerator toSignup(string uun, string psw,string email)
    {
        WWWForm form = new WWWForm();
        string signuun = IOHelper.EncryptSendContent(uun);
        string password = psw;
        password = IOHelper.EncryptSendContent(password);
        string deviceid = IOHelper.EncryptSendContent(PlayerSingleton.player_DeviceID);
        string platform = IOHelper.EncryptSendContent(PlayerSingleton.player_Platform.ToString());
        string version = IOHelper.EncryptSendContent(ServerSingleton.m_version);
        string newemail = email;
        newemail = IOHelper.EncryptSendContent(newemail);
        string region = IOHelper.EncryptSendContent(PreciseLocale.GetRegion());
        // Seven slots joined in order: name|password|device id|platform|version|email|region. Each
        // slot is encrypted on its own.
        string content = signuun + "|" + password + "|" + deviceid + "|" + platform + "|" + version + "|" + newemail + "|" + region;
        form.AddField("sun", content);

        WWW www = new WWW(ServerSingleton.url_account, form);
        yield return www;
        if (www.error != null)
        {
            serverlistener_account.OnPlayerSignupFailed();
            yield break;
        }
        // Unlike the other account requests, result_Signup is stored before the "KKKK" check. It
        // therefore holds that reply even though OnPlayerSignup is then skipped.
        result_Signup = www.text;
        
        if (www.text == "KKKK")
        {
            yield break;
        }
        serverlistener_account.OnPlayerSignup();


    }

    public void Player_CheckUun(string uid)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine("toCheckUun", uid);
    }
    IEnumerator toCheckUun(string uid)
    {
        WWWForm form = new WWWForm();
        string mysuid = uid;
        // Encrypted with EncryptContent_E rather than EncryptSendContent, and sent alone under
        // ckun with no separators.
        mysuid = IOHelper.EncryptContent_E(mysuid);

        string content = mysuid;
        form.AddField("ckun", content);


        WWW www = new WWW(ServerSingleton.url_account, form);
        yield return www;

        if (www.error != null)
        {
            print("error:  " + www.error);
            serverlistener_checkuid.OnPlayerCheckUidFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }

        result_CheckUid = www.text;
        serverlistener_checkuid.OnPlayerCheckUid();
    }

    public void Player_GuestToFormal(string olduid, string newuid, string psw, string email)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(toGuetToFormal( olduid,  newuid,  psw,  email));
    }
    IEnumerator toGuetToFormal(string olduid, string newuid, string psw, string email) {
        WWWForm form = new WWWForm();
        olduid = IOHelper.EncryptSendContent(olduid);
        newuid = IOHelper.EncryptSendContent(newuid);
        psw = IOHelper.EncryptSendContent(psw);
        email = IOHelper.EncryptSendContent(email);
        // Slots in order are old uid|new uid|password|email. No platform, version or region
        // travels with this request.
        string content = olduid + "|" + newuid + "|" + psw + "|" + email;
        form.AddField("gtf", content);

        WWW www = new WWW(ServerSingleton.url_account, form);
        yield return www;
        if (www.error != null)
        {
            serverlistener_guesttoformal.OnUpdateGuestFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_GuestToFormal = www.text;
        serverlistener_guesttoformal.OnUpdateGuest();
    }
    #endregion

    #region PlayerData from server
    IEnumerator toGetData()
    {
        // For uid 1234 the ES2Web URL becomes url_saveAndLoad?webfilename=gamedata.txt&tag=1234,
        // so each player's data sits under its own tag in one shared file name.
        string myURL = ServerSingleton.url_saveAndLoad + "?webfilename=gamedata.txt";
        ES2Web web = new ES2Web(myURL + "&tag=" + (PlayerSingleton.player_UID.ToString()));
        // Waiting on the nested Download coroutine keeps this one paused until the transfer ends,
        // so isError is read only after completion.
        yield return StartCoroutine(web.Download());
        if (web.isError)
        {
            Debug.LogError(web.errorCode + " : " + web.error);
            serverlistener_getplayerdata.OnGetPlayerDataFailed();
            yield break;
        }
        // The entry is loaded with the same uid string that was used as the tag in the URL.
        string gdata = web.Load<string>(PlayerSingleton.player_UID.ToString());
        result_GetData = gdata;
        serverlistener_getplayerdata.OnGetPlayerData();
    }
    public void GetPlayerData()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(toGetData());
    }
    IEnumerator toSetData(string content)
    {
        string myURL = ServerSingleton.url_saveAndLoad + "?webfilename=gamedata.txt";
        // Uploads add &encrypt=true to the query, while the download URL in toGetData is built
        // without it.
        dataWeb = new ES2Web(myURL + "&tag=" + (PlayerSingleton.player_UID.ToString()) + "&encrypt=true");
        yield return StartCoroutine(dataWeb.Upload(content));
        if (dataWeb.isError)
        {
            Debug.LogError(dataWeb.errorCode + " : " + dataWeb.error);
            serverlistener_setplayerdata.OnSetPlayerDataFailed();
        }
        else
        {
            // After a successful transfer, any text returned by the server counts as failure. Only
            // an empty reply leads to OnSetPlayerData followed by a base-info upload.
            if (!string.IsNullOrEmpty(dataWeb.text))
            {
                serverlistener_setplayerdata.OnSetPlayerDataFailed();
                yield break;
            }
            serverlistener_setplayerdata.OnSetPlayerData();
            // Runs after the success callback, so every successful game-data save also pushes the
            // player's base info through SetPlayerBaseInfo.
            SetPlayerBaseInfo();
        }
    }
    public void SetPlayerData(string content)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // Unity cannot start a coroutine on an inactive GameObject. The save is therefore skipped
        // while this object is disabled, and no callback fires in that case.
        if (gameObject.activeSelf)
        {
            StartCoroutine(toSetData(content));
        }
    }
    #endregion
    #region PlayerBaseInfo from server
    IEnumerator toSetPlayerBaseInfo()
    { 
        string myURL = ServerSingleton.url_saveAndLoad + "?webfilename=baseinfo.txt";
        ES2Web web = new ES2Web(myURL + "&tag=" + (PlayerSingleton.player_UID.ToString()) + "&encrypt=true");
        // The same ServeData_PlayerBase snapshot feeds both upload paths. Here it is serialized
        // whole as JSON and stored under the uid tag in baseinfo.txt.
        ServeData_PlayerBase baseinfo = PlayerSingleton.SetDataToServe_PlayerBase();
        string info = JsonUtility.ToJson(baseinfo);
        yield return StartCoroutine(web.Upload(info));
        // Failures are only logged; no listener is told about base-info uploads on either path.
        if (web.isError)
        {
            Debug.LogError(web.errorCode + " : " + web.error);
        }
    }
    IEnumerator toSetPlayerBaseInfoNew() {
        WWWForm form = new WWWForm();
        ServeData_PlayerBase baseinfo = PlayerSingleton.SetDataToServe_PlayerBase();
        // Uid and nickname are encrypted individually and the numeric stats are added as plain
        // text. The whole fifteen-slot string is then encrypted once more, so uid and nickname end
        // up encrypted twice.
        string info = IOHelper.EncryptSendContent(
            IOHelper.EncryptSendContent(PlayerSingleton.player_UID.ToString()) + "|" + IOHelper.EncryptSendContent(PlayerSingleton.player_NickName.ToString()) + "|" +
            baseinfo.avatarid + "|" + baseinfo.plevel + "|" + baseinfo.viplevel + "|" + baseinfo.crrtexp + "|" + baseinfo.btpwr + "|" 
            + baseinfo.crrtcuptie + "|" + baseinfo.maxwin + "|" + baseinfo.crrtstar + "|" + baseinfo.maxcup + "|"
            + baseinfo.hbbyhero + "|" + baseinfo.hbbywpn + "|" + baseinfo.arnmax + "|" + baseinfo.arnwin
            );
        form.AddField("upbsinfo", info);
        WWW www = new WWW(ServerSingleton.url_baseinfo, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            yield break;
        }
    }
    //update self's base info,
    public void SetPlayerBaseInfo()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // The flag selects the ES2Web file upload or the form post to url_baseinfo. Only the file
        // path checks that the GameObject is active first.
        if (GamePlaySingleton.loadDataWithOld)
        {
            if (gameObject.activeSelf)
            {
                StartCoroutine(toSetPlayerBaseInfo());
            }
        }
        else {
            StartCoroutine(toSetPlayerBaseInfoNew());
        }
    }

    //load single friend's base info
    IEnumerator LoadSingleFriendData(string frienduid)
    {
        string myURL = ServerSingleton.url_saveAndLoad + "?webfilename=baseinfo.txt";
        ES2Web web = new ES2Web(myURL + "&tag=" + frienduid);
        yield return StartCoroutine(web.Download());
        // Cleared before the outcome is inspected, so a failed download leaves null.
        // OnGetSingleFriendData fires in both cases, and the listener tells them apart by the
        // null.
        result_SingleFriendData = null;
        if (web.isError)
        {
            Debug.LogError(web.errorCode + " : " + web.error);
        }
        else
        {
            string gdata = web.Load<string>(frienduid);
            result_SingleFriendData = gdata;
        }
        serverlistener_frienddata.OnGetSingleFriendData();
    }
    IEnumerator LoadSingleFriendDataNew(string frienduid) {

        WWWForm form = new WWWForm();
        // Only the encrypted friend uid is posted, under dwbsinfo. The reply text becomes
        // result_SingleFriendData unchanged.
        frienduid = IOHelper.EncryptSendContent(frienduid);
        form.AddField("dwbsinfo", frienduid);
        WWW www = new WWW(ServerSingleton.url_baseinfo, form);
        yield return www;
        if (www.error != null) {
            print(www.error);
            // "0" marks a failed fetch for the listener.
            result_SingleFriendData = "0";
            serverlistener_frienddata.OnGetSingleFriendData();
            yield break;
        }
        result_SingleFriendData = www.text;
        serverlistener_frienddata.OnGetSingleFriendData();
    }
    public void GetSingleFriendBaseInfo(string frienduid)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // On the old path the friend's entry is read from baseinfo.txt with the friend uid as tag.
        // This matches how toSetPlayerBaseInfo writes each player's own entry.
        if (GamePlaySingleton.loadDataWithOld)
        {
            StartCoroutine(LoadSingleFriendData(frienduid));
        }
        else {
            StartCoroutine(LoadSingleFriendDataNew(frienduid));
        }
    }
    //load all friend's base info
    IEnumerator LoadAllFriendDataNew() {
        WWWForm form = new WWWForm();
        // The whole friend uid list is serialized and encrypted as one value, so all friends are
        // requested in a single post.
        string frienduids = PublicFunctions.SerializeObject(SocialSingleton._friendUidList);
        string content = IOHelper.EncryptSendContent(frienduids);
        form.AddField("dwallinfo", content);
        WWW www = new WWW(ServerSingleton.url_baseinfo, form);
        yield return www;
        if (www.error != null) {
            print(www.error);
            // On error the result is set to null and OnGetAllFriendData still fires, so the
            // listener handles both outcomes in one callback.
            result_AllFriendData = null;
            serverlistener_frienddata.OnGetAllFriendData();
            yield break;
        }
        result_AllFriendData = www.text;
        serverlistener_frienddata.OnGetAllFriendData();
    }
    public void GetAllFriendBaseInfo() {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // There is no old-path version of the all-friends request. With loadDataWithOld on, this
        // call does nothing and no callback fires.
        if (!GamePlaySingleton.loadDataWithOld)
        {
            StartCoroutine(LoadAllFriendDataNew());
        }
    }
    #endregion


    #region search and add
    IEnumerator SearchingFriend(string searchuid, string searchuun)
    {
        WWWForm form = new WWWForm();
        // Either or both search keys may be given; a null or empty one is simply left out of the
        // form.
        if (!string.IsNullOrEmpty(searchuid))
        {
            searchuid = IOHelper.EncryptContent_E(searchuid);
            string content = searchuid;
            form.AddField("sruid", content);
        }
        if (!string.IsNullOrEmpty(searchuun))
        {
            searchuun = IOHelper.EncryptContent_E(searchuun);
            string content = searchuun;
            form.AddField("sruun", content);
        }
        WWW www = new WWW(ServerSingleton.url_addFriend, form);
        yield return www;
        if (www.error != null)
        {
            serverlistener_searchfriend.OnSearchedFriendFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_SearchFriend = www.text;
        serverlistener_searchfriend.OnSearchedFriend();
    }

    public void SearchFriend(string searchuid, string searchuun)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(SearchingFriend(searchuid, searchuun));
    }

    IEnumerator FriendInteractions(string tag, string targetuid)
    {
        WWWForm form = new WWWForm();

        string fromuid = IOHelper.EncryptContent_E(PlayerSingleton.player_UID.ToString());
        targetuid = IOHelper.EncryptContent_E(targetuid);
        // Sent as from uid|target uid under the field named by tag. The four public wrappers
        // differ only in that tag: adfd, rejt, agre or delt.
        string sendcontent = fromuid + "|" + targetuid;
        form.AddField(tag, sendcontent);
        WWW www = new WWW(ServerSingleton.url_addFriend, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            serverlistener_addfriend.OnAskRequestFriendFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        // The raw reply text is passed straight to OnSendAskRequest instead of being kept in a
        // result field.
        serverlistener_addfriend.OnSendAskRequest(www.text);
    }
    public void FriendInteractions_Add(string targetuid) {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(FriendInteractions("adfd", targetuid));
    }
    public void FriendInteractions_Reject(string targetuid)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(FriendInteractions("rejt", targetuid));
    }
    public void FriendInteractions_Agree(string targetuid)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(FriendInteractions("agre", targetuid));

    }
    public void FriendInteractions_Delete(string targetuid)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(FriendInteractions("delt", targetuid));

    }

    /// <summary>
    /// Same form as FriendInteractions plus a third state slot. It informs no listener on any
    /// outcome.
    /// </summary>
    IEnumerator FriendInteractions_AskForBattle(string tag, string targetuid, string state)
    {
        WWWForm form = new WWWForm();
        string fromuid = IOHelper.EncryptContent_E(PlayerSingleton.player_UID.ToString());
        targetuid = IOHelper.EncryptContent_E(targetuid);
        state = IOHelper.EncryptContent_E(state);
        string content = fromuid + "|" + targetuid + "|" + state;
        form.AddField(tag, content);
        WWW www = new WWW(ServerSingleton.url_addFriend, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
    }
    public void FriendInteractions_AskForBattle(string roomname, string targetuid) {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // The room name is folded into the state: room "r7" gives "abtr7". Both asking and
        // rejecting post under adbt, with "rjb" as the rejection state.
        string tag = "abt" + roomname;
        StartCoroutine(FriendInteractions_AskForBattle("adbt", targetuid, tag));
    }
    public void FriendInteractions_RejectBattle(string targetuid)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(FriendInteractions_AskForBattle("adbt", targetuid, "rjb"));
    }
    #endregion

    #region player active refrsh
    /// <summary>
    /// Unlike the other activity posts, uid and minutes go as two separate plain form fields
    /// without encryption.
    /// </summary>
    IEnumerator UserActivity_Refresh(int deltaminute)
    {
        WWWForm form = new WWWForm();
        form.AddField("uid", PlayerSingleton.player_UID.ToString());
        form.AddField("refresh", deltaminute.ToString());
        WWW www = new WWW(ServerSingleton.url_activity, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            yield break;
        }
    }
    public void SendUserActivity_Refresh(int deltaminute)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(UserActivity_Refresh(deltaminute));
    }
    IEnumerator UserActive_Refresh()
    {
        WWWForm form = new WWWForm();
        // Uses SystemInfo.deviceUniqueIdentifier directly, not PlayerSingleton.player_DeviceID as
        // the login requests do. Sent as uid|device id under frh.
        string deviceid = IOHelper.EncryptContent_E(SystemInfo.deviceUniqueIdentifier);
        string uid = IOHelper.EncryptContent_E(PlayerSingleton.player_UID.ToString());
        string content = uid + "|" + deviceid;
        form.AddField("frh", content);
        WWW www = new WWW(ServerSingleton.url_activity, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            servelistener_playeractive.OnGetPlayerActiveRefreshFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_UserActiveRefresh = www.text;
        servelistener_playeractive.OnGetPlayerActiveRefresh();
    }
    public void SendUserActive_Refresh()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // Besides the RabbitMQ flag, ServerSingleton.b_ForbiteLogin also suppresses this refresh.
        if (ServerSingleton.b_ForbiteLogin)
        {
            return;
        }
        // Started by name, which Unity allows because UserActive_Refresh takes no parameters.
        StartCoroutine("UserActive_Refresh");
    }
    IEnumerator UserActivity_Online()
    {
        WWWForm form = new WWWForm();
        // The online, offline and mode posts send only the encrypted uid (and mode) and ignore
        // whatever the server replies.
        string uid = IOHelper.EncryptContent_E(PlayerSingleton.player_UID.ToString());
        string content = uid;
        form.AddField("oln", content);
        WWW www = new WWW(ServerSingleton.url_activity, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
    }
    public void SendUserActivity_Onine()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(UserActivity_Online());
    }
    IEnumerator UserActivity_Offline()
    {
        WWWForm form = new WWWForm();
        string uid = IOHelper.EncryptContent_E(PlayerSingleton.player_UID.ToString());
        string content = uid;
        form.AddField("ofl", content);
        WWW www = new WWW(ServerSingleton.url_activity, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
    }
    public void SendUserActivity_Offline()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(UserActivity_Offline());
    }
    IEnumerator UserActivity_CrrtMode(string crrtMode)
    {
        WWWForm form = new WWWForm();
        crrtMode = IOHelper.EncryptContent_E(crrtMode);
        string uid = IOHelper.EncryptContent_E(PlayerSingleton.player_UID.ToString());
        string content = uid + "|" + crrtMode;
        form.AddField("cmod", content);
        WWW www = new WWW(ServerSingleton.url_activity, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
    }
    public void SendUserActivity_CrrtMode(string crrtMode)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
    }
    #endregion

    #region Public message download
    IEnumerator SystemMessage_PublicImportantMsg()
    {
        // The file name is the language value as text, so a language printing as X reads X.txt.
        // Each public message kind is a different tag inside that same file.
        string myURL = ServerSingleton.url_publicSystemMessage + "?webfilename=" + SystemSingleton.m_Language.ToString() + ".txt";
        ES2Web web = new ES2Web(myURL + "&tag=" + "PublicImportantMsg");
        yield return StartCoroutine(web.Download());
        result_publicImportantMsg = null;
        if (web.isError)
        {
            Debug.LogError(web.errorCode + " : " + web.error);
            // Error code "05" goes to the no-message callback. Any other error goes to the error
            // callback, which only this important-message loader has.
            if (web.errorCode == "05")
            {
                serverlistener_publicimportantsystemmessage.NoPublicImportantSystemMessage();
            }
            else
            {
                Debug.LogError(web.errorCode + " : " + web.error);
                serverlistener_publicimportantsystemmessage.OnGetPublicImportantSystemMessageError();
            }
            yield break;
        }
        // A successful download with empty text is also treated as having no message.
        if (string.IsNullOrEmpty(web.text))
        {
            serverlistener_publicimportantsystemmessage.NoPublicImportantSystemMessage();
            yield break;
        }
        // A non-empty error string without isError set also counts as an error here.
        if (!string.IsNullOrEmpty(web.error))
        {
            serverlistener_publicimportantsystemmessage.OnGetPublicImportantSystemMessageError();
            yield break;
        }
        string thePublicImportantMsg = web.Load<string>("PublicImportantMsg");
        result_publicImportantMsg = thePublicImportantMsg;
        serverlistener_publicimportantsystemmessage.OnGetPublicImportantSystemMessage();
    }
    public void GetSystemMessage_PublicImportantMsg()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // Only the file-based path exists for this message; with the flag off, nothing is
        // requested and no callback fires.
        if (GamePlaySingleton.loadDataWithOld)
        {
            StartCoroutine(SystemMessage_PublicImportantMsg());
        }
    }

    IEnumerator SystemMessage_PublicEmailMsg()
    {
        string myURL = ServerSingleton.url_publicSystemMessage + "?webfilename=" + SystemSingleton.m_Language.ToString() + ".txt";
        ES2Web web = new ES2Web(myURL + "&tag=" + "PublicEmailMsg");
        yield return StartCoroutine(web.Download());
        result_publicEmailMsg = null;
        if (web.isError)
        {
            if (web.errorCode == "05")
            {
                serverlistener_publicemailsystemmessage.NoPublicEmailSystemMessage();
            }
            else
            {
                Debug.LogError(web.errorCode + " : " + web.error);
            }
            yield break;
        }
        if (string.IsNullOrEmpty(web.text))
        {
            serverlistener_publicemailsystemmessage.NoPublicEmailSystemMessage();
            yield break;
        }
        string thePublicEmailMsg = web.Load<string>("PublicEmailMsg");
        result_publicEmailMsg = thePublicEmailMsg;
        serverlistener_publicemailsystemmessage.OnGetPublicEmailSystemMessage();
    }
    public void GetSystemMessage_PublicEmailMsg()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        if (GamePlaySingleton.loadDataWithOld)
        {
            // Like the important-message loader, this runs only when loadDataWithOld is on.
            StartCoroutine(SystemMessage_PublicEmailMsg());
        }
    }

    IEnumerator SystemMessage_PublicNormalMsgList()
    {
        string myURL = ServerSingleton.url_publicSystemMessage + "?webfilename=" + SystemSingleton.m_Language.ToString() + ".txt";
        ES2Web web = new ES2Web(myURL + "&tag=" + "PublicNormalMsgList");
        yield return StartCoroutine(web.Download());
        result_publicNormalMsgList = null;
        if (web.isError)
        {
            if (web.errorCode == "05")
            {
                serverlistener_publicenormalsystemmessage.NoPublicNormalSystemMessageList();
            }
            else
            {
                Debug.LogError(web.errorCode + " : " + web.error);
            }
            yield break;
        }
        if (string.IsNullOrEmpty(web.text))
        {
            serverlistener_publicenormalsystemmessage.NoPublicNormalSystemMessageList();
            yield break;
        }
        string thePublicNormalMsgList = web.Load<string>("PublicNormalMsgList");
        result_publicNormalMsgList = thePublicNormalMsgList;
        serverlistener_publicenormalsystemmessage.OnGetPublicNormalSystemMessageList();
    }
    public void GetSystemMessage_PublicNormalMsgList()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // Unlike the important and email loaders, this one runs regardless of loadDataWithOld.
        StartCoroutine(SystemMessage_PublicNormalMsgList());
    }

    IEnumerator GetPublicMessage()
    {
        WWWForm form = new WWWForm();
        // The single field dwmg with value "d" is the whole request; no player data is sent.
        form.AddField("dwmg", "d");
        WWW www = new WWW(ServerSingleton.url_publicmessage, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            // A network error is reported as no message rather than as an error.
            serverlistener_publicsystemmessage.NoPublicSystemMessage();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_publicMsg = www.text;
        serverlistener_publicsystemmessage.OnGetPublicSystemMessage();
    }
    public void GetSystemMessage_PublicMsg()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        if (!GamePlaySingleton.loadDataWithOld)
        {
            StartCoroutine(GetPublicMessage());
        }
    }
    #endregion

    #region private message
    IEnumerator SystemMessage_PrivateMsg()
    {
        string myURL = ServerSingleton.url_privateSystemMessage + "?webfilename=" + SystemSingleton.m_Language.ToString() + ".txt";
        ES2Web web = new ES2Web(myURL + "&tag=" + PlayerSingleton.player_UID.ToString());
        yield return StartCoroutine(web.Download());
        result_privateMsg = null;
        if (web.isError)
        {
            if (web.errorCode == "05")
            {
                serverlistener_privatesystemmessage.NoPrivateSystemMessage();
            }
            else
            {
                Debug.LogError(web.errorCode + " : " + web.error);
            }

            yield break;
        }
        if (string.IsNullOrEmpty(web.text))
        {
            serverlistener_privatesystemmessage.NoPrivateSystemMessage();
            yield break;
        }
        string thePrivateMsg = web.Load<string>(PlayerSingleton.player_UID.ToString());
        result_privateMsg = thePrivateMsg;
        serverlistener_privatesystemmessage.OnGetPrivateSystemMessage();
    }
    IEnumerator GetPrivateMessage()
    {
        WWWForm form = new WWWForm();
        string uid = IOHelper.EncryptSendContent(PlayerSingleton.player_UID.ToString());
        string key = IOHelper.EncryptSendContent(IOHelper.GetCodeUidPsw());
        // The uid and the GetCodeUidPsw key are each encrypted, joined as uid|key, and the joined
        // string is encrypted again.
        string content = IOHelper.EncryptSendContent(uid + "|" + key);
        form.AddField("dmsg", content);
        WWW www = new WWW(ServerSingleton.url_privatemessage, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            serverlistener_privatesystemmessage.NoPrivateSystemMessage();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_privateMsg = www.text;
        serverlistener_privatesystemmessage.OnGetPrivateSystemMessage();
    }
    public void GetSystemMessage_PrivateMsg()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // The flag picks the form endpoint or the per-uid tag in the language file. Both paths
        // fill result_privateMsg and use the same callbacks.
        if (!GamePlaySingleton.loadDataWithOld)
        {
            StartCoroutine(GetPrivateMessage());
        }
        else
        {
            StartCoroutine(SystemMessage_PrivateMsg());
        }
    }

    IEnumerator ThePrivateMessage(int msgid)
    {
        WWWForm form = new WWWForm();
        string uid = IOHelper.EncryptSendContent(PlayerSingleton.player_UID.ToString());
        string key = IOHelper.EncryptSendContent(IOHelper.GetCodeUidPsw());
        // The message id is turned into text and encrypted like the other parts, giving uid|key|id
        // wrapped in one more encryption.
        string nmsgid = IOHelper.EncryptSendContent(msgid.ToString());
        string content = IOHelper.EncryptSendContent(uid + "|" + key + "|" + nmsgid);
        form.AddField("dtmsg", content);
        WWW www = new WWW(ServerSingleton.url_privatemessage, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            // A failed fetch of a single message informs no listener.
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_getTHEprivateMsg = www.text;
        serverlistener_privatesystemmessage.OnGetTHEPrivateMessage();
    }
    public void GetThePrivateMessage(int msgid)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(ThePrivateMessage(msgid));
    }
    #endregion

    #region PublicTrigger
    IEnumerator GetPublicTrigger()
    {
        WWWForm form = new WWWForm();
        // Posts dwmg with an empty value, unlike the "d" sent by GetPublicMessage, to the trigger
        // URL.
        form.AddField("dwmg", "");
        WWW www = new WWW(ServerSingleton.url_publictrigger, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);

            serverlistener_publictrigger.NoPublicTrigger();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_publicTrigger = www.text;
        serverlistener_publictrigger.OnGetPublicTrigger();
    }

    public void GetPublicTriggerFromServer()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        if (!GamePlaySingleton.loadDataWithOld)
        {
            StartCoroutine(GetPublicTrigger());
        }
        else
        {
            // On the old path, the important-message load is started instead. The trigger callback
            // fires at once with an empty result, before that load has finished.
            GetSystemMessage_PublicImportantMsg();
            result_publicTrigger = string.Empty;
            serverlistener_publictrigger.OnGetPublicTrigger();
        }
    }
    #endregion

    #region change playerinfo
    IEnumerator toChangeUun(string newuun)
    {
        WWWForm form = new WWWForm();
        string uun = newuun;
        uun = IOHelper.EncryptSendContent(uun);
        string uid = IOHelper.EncryptSendContent(PlayerSingleton.player_UID.ToString());
        // Slots in order are uid|new name, posted under cun.
        string content = uid + "|" + uun;
        form.AddField("cun",content);
        WWW www = new WWW(ServerSingleton.url_account, form);
        yield return www;
        if (www.error!=null)
        {
            serverlistener_changeplayerinfo.OnChangeUunFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_ChangeUun = www.text;
        serverlistener_changeplayerinfo.OnChangeUun();

    }
    public void Player_ChangeUun(string newuun) {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine("toChangeUun", newuun);
    }

    IEnumerator toChangePsw(string newpsw,string oldpsw)
    {
        WWWForm form = new WWWForm();
        string psw = IOHelper.EncryptSendContent(newpsw);
        string uid = IOHelper.EncryptSendContent(PlayerSingleton.player_UID.ToString());
        oldpsw = IOHelper.EncryptSendContent(oldpsw);
        // The order is uid|new password|old password. Both parameters are strings, so swapped
        // arguments at a call site would put them in the wrong slots unnoticed.
        string content = uid + "|" + psw + "|" + oldpsw;
        form.AddField("cpw", content);
        WWW www = new WWW(ServerSingleton.url_account, form);
        yield return www;
        if (www.error != null)
        {
            serverlistener_changeplayerinfo.OnChangePswFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_ChangePsw = www.text;
        serverlistener_changeplayerinfo.OnChangePsw();
    }
    public void Player_ChangePsw(string newpsw,string oldpsw) {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(toChangePsw(newpsw,oldpsw));
    }
    IEnumerator toChangeEmail(string newemail)
    {
        WWWForm form = new WWWForm();
        string email = IOHelper.EncryptSendContent(newemail);
        string uid = IOHelper.EncryptSendContent(PlayerSingleton.player_UID.ToString());
        string content = uid + "|" + email;
        form.AddField("cml", content);
        WWW www = new WWW(ServerSingleton.url_account, form);
        yield return www;
        if (www.error != null)
        {
            serverlistener_changeplayerinfo.OnChangeEmailFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_ChangeEmail = www.text;
        serverlistener_changeplayerinfo.OnChangeEmail();
    }
    public void Player_ChangeEmail(string newemail) {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine("toChangeEmail", newemail);
    }
    #endregion

    #region ResetPwd
    IEnumerator toSendValidCode(string uun)
    {
        WWWForm form = new WWWForm();
        // Encrypted with EncryptContent_E and posted to the validation-code URL rather than the
        // account URL.
        uun = IOHelper.EncryptContent_E(uun);
        string content = uun;
        form.AddField("svcod", content);
        WWW www = new WWW(ServerSingleton.url_sendValidationCodeToEmail, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            serverlistener_sendvalidationcode.OnSendValidCodeFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_SendValidCode = www.text;
        serverlistener_sendvalidationcode.OnSendValidCode();
    }
    public void Player_SendValidCode(string uun) {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine("toSendValidCode", uun);
    }

    IEnumerator toNewPsw(string newpsw,string validcode)
    {
        WWWForm form = new WWWForm();
        newpsw = IOHelper.EncryptSendContent(newpsw);
        validcode = IOHelper.EncryptSendContent(validcode);
        // The name comes from PlayerSingleton.player_NickName, not from a parameter. The slots are
        // new password|code|name.
        string uun = IOHelper.EncryptSendContent(PlayerSingleton.player_NickName);
        string content = newpsw + "|" + validcode + "|" + uun;
        form.AddField("rstpw", content);
        WWW www = new WWW(ServerSingleton.url_account, form);
        yield return www;
        if (www.error != null)
        {
            serverlistener_sendvalidationcode.OnNewPswFailed();
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
        result_NewPsw = www.text;
        serverlistener_sendvalidationcode.OnNewPsw();
    }

    public void Player_NewPsw(string newpsw,string validcode) {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(toNewPsw(newpsw,validcode));
    }
    #endregion

    #region Create New Player Data
    IEnumerator toCreateNewPlayerData()
    {
        string myURL = ServerSingleton.url_saveAndLoad + "?webfilename=gamedata.txt";
        ES2Web web = new ES2Web(myURL + "&tag=" + (PlayerSingleton.player_UID.ToString()) + "&encrypt=true");
        // An empty string is uploaded under the uid tag. Success is reported through
        // OnGetPlayerData, although result_GetData is left unchanged.
        yield return StartCoroutine(web.Upload(string.Empty));
        if (web.isError)
        {
            Debug.LogError(web.errorCode + " : " + web.error);
            serverlistener_getplayerdata.OnGetPlayerDataFailed();
            yield break;
        }
        serverlistener_getplayerdata.OnGetPlayerData();
    }
    public void CreateNewPlayerData()
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(toCreateNewPlayerData());
    }
    #endregion

    #region CheatingDatas
    IEnumerator CheatPlayerData(string cheattype)
    {
        WWWForm form = new WWWForm();
        // Encrypted uid|cheat type is posted under cht to the activity URL, and the reply is not
        // used.
        string uid = IOHelper.EncryptContent_E(PlayerSingleton.player_UID.ToString());
        string type = IOHelper.EncryptContent_E(cheattype);
        string content = uid + "|" + type;
        form.AddField("cht", content);
        WWW www = new WWW(ServerSingleton.url_activity, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            yield break;
        }
        else if (www.text == "KKKK")
        {
            yield break;
        }
    }
    public void SendCheatPlayerData(string cheattype) {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(CheatPlayerData(cheattype));
    }
    #endregion

    #region ValidateCurrency
    public void ReSendValidationCurrency(int deltadiamon = 0, int deltacoin = 0, int deltaegg = 0, bool sync = false)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // The earlier request is stopped through its stored handle so only the new one reports to
        // the currency listener.
        if (currencyRoutine != null)
        {
            StopCoroutine(currencyRoutine);
        }
        currencyWWW.Dispose();
        currencyRoutine = StartCoroutine(ValidationCurrency(deltadiamon, deltacoin, deltaegg, sync));
    }
    public void SendValidationCurrency(int deltadiamon = 0, int deltacoin = 0, int deltaegg = 0, bool sync = false)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        // Unlike the resend method, this leaves any earlier validation running. Only the newest
        // handle is kept in currencyRoutine.
        currencyRoutine = StartCoroutine(ValidationCurrency(deltadiamon, deltacoin, deltaegg,sync));
    }
    IEnumerator ValidationCurrency(int deltadiamon, int deltacoin, int deltaegg, bool sync) {
        // With no stored password the device id is used instead. For example, a player with an
        // empty player_PSW gets a key built from uid and device id.
        string psw = string.IsNullOrEmpty(PlayerSingleton.player_PSW) ? PlayerSingleton.player_DeviceID : PlayerSingleton.player_PSW;
        string keycode = IOHelper.GetMdMdCode(PlayerSingleton.player_UID.ToString(), psw);
        ValiCurrency currency = new ValiCurrency()
        {
            uid = PlayerSingleton.player_UID.ToString(),
            diamond = deltadiamon.ToString(),
            coin = deltacoin.ToString(),
            egg = deltaegg.ToString(),
            key = keycode
        };
        WWWForm form = new WWWForm();
        // The ValiCurrency object carries the three deltas as strings plus the key. It is
        // serialized and encrypted as one value.
        string content = IOHelper.EncryptSendContent(PublicFunctions.SerializeObject(currency));
        // sync picks the form field: syncn when true, vldcn otherwise. The endpoint and the reply
        // handling are the same for both.
        if (sync)
        {
            form.AddField("syncn", content);
        }
        else
        {
            form.AddField("vldcn", content);
        }
        currencyWWW = new WWW(ServerSingleton.url_account, form);
        yield return currencyWWW;
        if (currencyWWW.error != null)
        {
            print(currencyWWW.error);
            servelistener_currencyvalidate.OnValidateCurrencyFailed();
            yield break;
        }
        else if (currencyWWW.text == "KKKK")
        {
            // Here "KKKK" is reported as a failure, unlike most other requests in this class,
            // which stop silently on it.
            servelistener_currencyvalidate.OnValidateCurrencyFailed();
            yield break;
        }
        result_ValicateCurrency = currencyWWW.text;
        servelistener_currencyvalidate.OnValidateCurrency();
    }

    IEnumerator CostPromission_Diamond(int deltadiamond)
    {
        WWWForm form = new WWWForm();
        string psw = string.IsNullOrEmpty(PlayerSingleton.player_PSW) ? PlayerSingleton.player_DeviceID : PlayerSingleton.player_PSW;
        string keycode = IOHelper.GetMdMdCode(PlayerSingleton.player_UID.ToString(), psw);
        // The uid is encrypted, while the key and the diamond delta are added in clear, and the
        // whole uid|key|delta string is encrypted again. For a delta of 50, the inner string ends
        // in |50.
        string content = IOHelper.EncryptSendContent(PlayerSingleton.player_UID.ToString()) + "|" + keycode + "|" + deltadiamond;
        content = IOHelper.EncryptSendContent(content);
        form.AddField("cstdm", content);
        WWW www = new WWW(ServerSingleton.url_account, form);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            servelistener_currencyvalidate.OnCostPromissionDiamondError();
            yield break;
        }
        else if (www.text == "KKKK" || www.text == "0")
        {
            // "KKKK" and "0" lead to the error callback and "-1" to the failed callback. Any other
            // text is stored as the success result.
            servelistener_currencyvalidate.OnCostPromissionDiamondError();
            yield break;
        }
        else if (www.text == "-1")
        {
            servelistener_currencyvalidate.OnCostPromissionDiamondFailed();
            yield break;
        }
        result_CostPrommision_Diamond = www.text;
        servelistener_currencyvalidate.OnCostPromissionDiamondSuccess();
    }
    public void SendCostPromission_Diamond(int deltadiamond)
    {
        if (ServerSingleton.b_useRabbitMQ)
        {
            return;
        }
        StartCoroutine(CostPromission_Diamond(deltadiamond));
    }
    #endregion
}
