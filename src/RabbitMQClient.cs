/*
 * Connects a Unity client to RabbitMQ, publishes JSON requests, and hands each JSON reply to a
 * RabbitMQMessageDistributor on the main thread. Connect starts two RMQMessageConsumer instances
 * and opens a main connection and a chat connection. Update then notices the connection opening
 * and calls Subscribe once, which opens the channels, declares and binds the private queue, and
 * consumes on the chat channel. Broker callbacks run off the main thread and only append to
 * ServerSingleton.rmqThreadList or flip flags, all under lock(this). Update polls those flags and
 * takes at most one queued message per frame through OnMessageReceived, which deserializes it and
 * routes it by its action string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RabbitMQ.Client;
using System;
using RabbitMQ.Client.Exceptions;
using RabbitMQ.Client.Events;
using UnityEngine;

/// <summary>
/// Kept alive across scene loads. It must have canvas_RMQ and RMQMessageDistributor assigned,
/// because Update and the dispatch code call into both without null checks.
/// </summary>
public class RabbitMQClient:MonoBehaviour {

    public Canvas_RMQ canvas_RMQ;
    public RabbitMQMessageDistributor RMQMessageDistributor;
    /// <summary>
    /// Read only in Awake, where it is copied to ServerSingleton.b_useRabbitMQ. Every later gate
    /// reads the singleton, so changing this field after Awake has no effect.
    /// </summary>
    public bool b_useRabbitMQ;
    public bool b_DebugPrint;
    public bool b_DebugGUI;
    public bool b_connectLocalHost;
    public bool b_connectStage;
    public bool useSSL;

    private ConnectionFactory factory;
    private IModel channel;

    private IConnection conn;

    private ConnectionFactory factory_chat;
    private IModel channel_chat;

    private IConnection conn_chat;


    /// <summary>
    /// Drives the "connecting" indicator in Update. Connect sets it, and it is cleared on
    /// connection failure or when Subscribe finishes, whether Subscribe succeeds or not.
    /// </summary>
    public bool IsConnectingAndSubscribing;
    /// <summary>
    /// Set at the end of every Connect call, even a failed one. Until then Update never shows the
    /// disconnected indicator.
    /// </summary>
    public bool b_initialized;
    public bool b_connected;
    
    private string consumerTag;
    private string consumerTag_Chat;

    /// <summary>
    /// These two start true, meaning "nothing pending". The chat consumer callbacks set them false
    /// from a broker thread, and Update resets them and makes the matching distributor call on the
    /// main thread.
    /// </summary>
    private bool b_registered = true;
    private bool b_unregistered = true;
    /// <summary>
    /// Set by ReConnect. Subscribe clears it after sending ReadBaseInfo, and OnMessageReceived
    /// clears it after the reconnect checks on a ReadBaseInfoRsp.
    /// </summary>
    private bool b_reconnect;

    public string HostName_Stage = "stage.server.example";
    public int Port_Stage = 5672;

    public string HostName = "localhost";
    public string HostName_Chat = "chat01.server.example";
    public int Port = 5672;
    public string VirtualHost = "/";
    public string LocalUserName = "guest";
    public string LocalPassword = "guest";
    /// <summary>
    /// The shared exchange is declared with type "topic" for the private consumer, and both request
    /// and response routing keys are published to it.
    /// </summary>
    public string EXCHANGE_Shared = "amq.topic";
    public string EXCHANGE_Fanout = "amq.fanout";
    public string QUEUES_Private_Prefix = "player_";
    public string ROUTINGKEY_Req_Prefix = "odd.req.";
    public string ROUTINGKEY_Res_Prefix = "odd.res.";
    public string ROUTINGLEY_Req_HeartBeat_Prefix = "odd.heardbeat.req.";

    private RMQMessageFactory messageFactory;
    private RMQMessageConsumer mc;
    private RMQMessageConsumer mc_fanout;

    /// <summary>
    /// Runs before any Update, so ServerSingleton.b_useRabbitMQ is set before the first gate check.
    /// DontDestroyOnLoad keeps the connections and queued messages alive through scene changes.
    /// </summary>
    private void Awake() {
        ServerSingleton.b_useRabbitMQ = b_useRabbitMQ;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Checks conn first and falls back to conn_chat only when conn is null. If conn exists but is
    /// closed, the result is false even when conn_chat is open.
    /// </summary>
    public Boolean IsConnected {
        get {
            return conn != null ? conn.IsOpen : conn_chat != null ? conn_chat.IsOpen : false;
        }
    }
    /// <summary>
    /// Uses the same fallback order as IsConnected, applied to channel and channel_chat.
    /// </summary>
    public Boolean IsSubscribed {
        get {
            return channel != null ? channel.IsOpen : channel_chat != null ? channel_chat.IsOpen : false;
        }
    }

    /// <summary>
    /// Does nothing when the singleton flag is off, so no indicators update and no messages are
    /// drained.
    /// </summary>
    private void Update() {
        if (!ServerSingleton.b_useRabbitMQ) return;
        // Edge detection: Subscribe runs once per change from "not connected" to "connected".
        // b_connected then stays true until IsConnected reads false again.
        if (IsConnected && !b_connected) {
            b_connected = true;
            Subscribe();
        }
        else if (!IsConnected) {
            b_connected = false;
        }

        // The disconnected indicator shows only after Connect has run at least once, while not
        // both connected and subscribed, and while no attempt is in progress.
        canvas_RMQ.RMQ_Connecting(IsConnectingAndSubscribing);
        canvas_RMQ.RMQ_Disconnected(b_initialized && !(IsConnected && IsSubscribed) && !IsConnectingAndSubscribing);
        // The flag is reset before the distributor call, so each chat Registered or Unregistered
        // event produces exactly one main-thread call.
        if (!b_registered) {
            b_registered = true;
            RMQMessageDistributor.OnRegisterConsumer();
        }
        if (!b_unregistered) {
            b_unregistered = true;
            RMQMessageDistributor.OnUnregisterConsumer();
        }
        // Called every frame and removes at most one entry from the shared list, so a burst of N
        // replies takes N frames to process.
        OnMessageReceived();
    }



    /// <summary>
    /// This reuses the stored UID and token as credentials. b_reconnect makes Subscribe request
    /// ReadBaseInfo once the new channel is made.
    /// </summary>
    public void ReConnect() {
        // Clearing b_connected lets Update call Subscribe again as soon as IsConnected reads true
        // after this Connect.
        b_connected = false;
        b_reconnect = true;
        Connect(PlayerSingleton.player_UID.ToString(), PlayerSingleton.player_Token);
    }

    /// <summary>
    /// When no credentials are passed they stay null unless b_connectLocalHost replaces them. The
    /// stage override runs after the local one. With both flags set, HostName becomes
    /// HostName_Stage while the local username and password are kept.
    /// </summary>
    public void Connect(string username = null , string psw=null) {
        if (!ServerSingleton.b_useRabbitMQ) return;
        // Only HostName is switched to localhost. HostName_Chat keeps its configured value.
        if (b_connectLocalHost) {
            HostName = "localhost";
            username = LocalUserName;
            psw = LocalPassword;
        }
        if (b_connectStage) {
            HostName = HostName_Stage;
            HostName_Chat = HostName_Stage;
            Port = Port_Stage;
            useSSL = false;
        }

        IsConnectingAndSubscribing = true;


        // When a connection is already open, nothing is rebuilt, and the else branch reports
        // registration straight away.
        if (!IsConnected) {

            // Example with DeviceID "abc" and UID 42: the queue is "player_abc.42", the response
            // key is "odd.res.abc.42" and the request key is "odd.req.abc.42".
            string privateQueueName = CompleteFullName(QUEUES_Private_Prefix);
            string routingkey_response = CompleteFullName(ROUTINGKEY_Res_Prefix);
            string routingkey_request= CompleteFullName(ROUTINGKEY_Req_Prefix);
            // mc is overwritten on the next line, so the previous instance is closed first rather
            // than left running with no reference from this class.
            if (mc != null) { mc.Close(); }
            mc = new RMQMessageConsumer(HostName, Port, username, psw, EXCHANGE_Shared, "topic", routingkey_response, privateQueueName, useSSL, false, true);
            // Deliveries from both helper consumers go through BasicModelProcess into the same
            // shared list that Consumer_Received fills.
            mc.deliverCallBack += BasicModelProcess;
            mc.Start();

            //Fanout 
            string PublicQueueName = "public." + privateQueueName;
            // The fanout consumer uses the queue name "public." plus the private queue name (for
            // example "public.player_abc.42") and the fanout exchange. It passes true where the
            // private consumer passes false.
            if (mc_fanout != null) { mc_fanout.Close(); }
            mc_fanout = new RMQMessageConsumer(HostName, Port, username, psw, EXCHANGE_Fanout, "topic", routingkey_response, PublicQueueName, useSSL, true, true);
            mc_fanout.deliverCallBack += BasicModelProcess;
            mc_fanout.Start();


            factory = new ConnectionFactory();
            // With SSL on, the server name for the TLS check is the host being dialled, and
            // CertificationValidationCallBack decides whether the certificate is accepted.
            if (useSSL) {
                factory.Ssl.ServerName = HostName;
                factory.Ssl.Enabled = useSSL;
                factory.Ssl.CertificateValidationCallback = CertificationValidationCallBack;

            }
                DebugMessage("\n Connect" + username, "Connect");
                factory.UserName = username;
                factory.Password = psw;
                factory.VirtualHost = VirtualHost;
                factory.HostName = HostName;
                factory.Port = Port;

            // The chat factory mirrors the main one except for HostName_Chat. It shares the same
            // credentials, virtual host and port.
            factory_chat = new ConnectionFactory();
            if (useSSL) {
                factory_chat.Ssl.ServerName = HostName_Chat;
                factory_chat.Ssl.Enabled = useSSL;
                factory_chat.Ssl.CertificateValidationCallback = CertificationValidationCallBack;

            }

            factory_chat.UserName = username;
            factory_chat.Password = psw;
            factory_chat.VirtualHost = VirtualHost;
            factory_chat.HostName = HostName_Chat;
            factory_chat.Port = Port;

            // The two connection attempts are independent. A failure on the main connection still
            // lets the chat connection be tried, and the catch blocks reset the flags so the UI
            // leaves the connecting state.
            try {
                conn = factory.CreateConnection();
                conn.ConnectionBlocked += Conn_ConnectionBlocked;
                conn.ConnectionShutdown += Conn_ConnectionShutdown;
                conn.ConnectionUnblocked += Conn_ConnectionUnblocked;
            }
            catch (Exception e) {
                DebugMessage("try-catch error: Connect RMQ 错误", username + "\n" + e.Message);
                b_connected = false;
                IsConnectingAndSubscribing = false;
            }
            try {
                // The previous chat connection is aborted before the field is replaced.
                if (conn_chat != null) { conn_chat.Abort(); }
                conn_chat = factory_chat.CreateConnection();
                conn_chat.ConnectionBlocked += Conn_ConnectionBlocked;
                conn_chat.ConnectionShutdown += Conn_ConnectionShutdown;
                conn_chat.ConnectionUnblocked += Conn_ConnectionUnblocked;
            }
            catch (Exception e) {
                DebugMessage("try-catch error: Connect Chat 错误", username + "\n" + e.Message);
                b_connected = false;
                IsConnectingAndSubscribing = false;
            }
        }
        else {
            // No Registered event will fire on this path because no new consumer is created, so
            // the distributor is told directly.
            IsConnectingAndSubscribing = false;
            RMQMessageDistributor.OnRegisterConsumer();
        }

        b_initialized = true;
    }


    /// <summary>
    /// Runs on the consumer's thread. It only wraps the string and appends it under lock(this), the
    /// same lock OnMessageReceived takes on the main thread, and the list is created lazily by
    /// whichever producer runs first.
    /// </summary>
    public void BasicModelProcess(object sender,DeliverEventArgs e)
    {
        lock (this) {
            String messageString = e.message;
            RMQReceiveMessage rmqthread = new RMQReceiveMessage(messageString);

            if (ServerSingleton.rmqThreadList == null) { ServerSingleton.rmqThreadList = new List<RMQReceiveMessage>(); }

            ServerSingleton.rmqThreadList.Add(rmqthread);


        }
    }

    /// <summary>
    /// Accepts a server certificate only when the TLS layer reported no policy errors. A name
    /// mismatch or a chain problem fails the handshake, and the failure surfaces in Connect's catch
    /// blocks.
    /// </summary>
    bool CertificationValidationCallBack(System.Object sender,
                                                 System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                                                 System.Security.Cryptography.X509Certificates.X509Chain chain,
                                                 System.Net.Security.SslPolicyErrors error) {
        return error == System.Net.Security.SslPolicyErrors.None;
    }

    public void Subscribe() {
        // Update calls Subscribe only once IsConnected is true, so this branch serves other
        // callers. It starts a reconnect instead of subscribing.
        if (!IsConnected) {
            DebugMessage("未连接RMQ，正在自动连接RMQ", string.Empty);
            ReConnect();
            return;
        }

        if (!IsSubscribed) {

            // Requires both conn and conn_chat to exist. If either is null or closed, CreateModel
            // throws and the catch logs it, leaving the channels unset.
            string privateQueueName = CompleteFullName(QUEUES_Private_Prefix);
            try {
                channel = conn.CreateModel();
                channel_chat = conn_chat.CreateModel();
                // The private queue is declared on the main channel as non-durable, non-exclusive
                // and auto-deleted. The broker removes it once its last consumer goes away.
                channel.QueueDeclare(queue: privateQueueName,
                   durable: false,
                   exclusive: false,
                   autoDelete: true,
                   arguments: null);

                string routingkey_response = CompleteFullName(ROUTINGKEY_Res_Prefix);
                // The same queue is bound to the shared exchange with this client's response key
                // on both channels.
                channel.QueueBind(queue: privateQueueName,
                    exchange: EXCHANGE_Shared,
                    routingKey: routingkey_response);
                channel_chat.QueueBind(queue: privateQueueName,
                    exchange: EXCHANGE_Shared,
                    routingKey: routingkey_response);

                DebugMessage("连接到RMQ开始订阅： QueueName: " + privateQueueName, "      \nRoutingkey:   " + routingkey_response);

                // This consumer on the main channel has its handlers attached, but only
                // consumer_chat is passed to BasicConsume below.
                EventingBasicConsumer consumer = new EventingBasicConsumer(channel);
                consumer.Registered += Consumer_Registered;
                consumer.Received += Consumer_Received;
                consumer.Shutdown += Consumer_Shutdown;
                consumer.Unregistered += Consumer_Unregistered;

                EventingBasicConsumer consumer_chat = new EventingBasicConsumer(channel_chat);
                consumer_chat.Registered += Consumer_Registered_Chat;
                consumer_chat.Received += Consumer_Received;
                consumer_chat.Shutdown += Consumer_Shutdown;
                consumer_chat.Unregistered += Consumer_Unregistered_Chat;

                // The second argument turns on automatic acknowledgement, so the broker counts
                // each delivery as handled on send. The returned tag is kept for CancelSubscribe.
                consumerTag_Chat = channel_chat.BasicConsume(privateQueueName, true, consumer_chat);

                // A ping is sent on every successful subscribe. The ReadBaseInfo request is added
                // only on the reconnect path.
                RMQMessageDistributor.rabbitMQManager.GetPing();
                // ReadBaseInfo goes out on the new channel, once the subscription is made. If
                // anything above throws, b_reconnect stays set.
                if (b_reconnect) {
                    RMQMessageDistributor.rabbitMQManager.ReadBaseInfo(0L, null);
                    b_reconnect = false;
                }
            }
            catch (Exception e) {
                DebugMessage("重连未成功", e.StackTrace + "\n" + e.Message);
            }
            // Cleared on success and failure alike, so a failed subscribe switches the indicator
            // from connecting to disconnected.
            IsConnectingAndSubscribing = false;
        }
        else {

            IsConnectingAndSubscribing = false;
        }
    }

    private void Channel_CallbackException(object sender, CallbackExceptionEventArgs e) {

    }

    /// <summary>
    /// Serializes the message to UTF-8 JSON and publishes it on the main channel with this client's
    /// request key. For example, DeviceID "abc" and UID 42 give "odd.req.abc.42".
    /// </summary>
    public void PublicMessage(object message, Dictionary<string, object> head) {
        if (!ServerSingleton.b_useRabbitMQ) return;
        if (!IsConnected) {
            return ;
        }

        string messageJson = PublicFunctions.SerializeObject(message);
        byte[] body = Encoding.UTF8.GetBytes(messageJson);

        var properties = channel.CreateBasicProperties();
        properties.Headers = new Dictionary<string, object>();
        // The caller's dictionary becomes the message headers as passed, so later changes to it by
        // the caller are reflected if it is reused before publishing.
        properties.Headers = head;

        string routing_key_request = CompleteFullName(ROUTINGKEY_Req_Prefix);
        try {
            channel.BasicPublish(exchange: EXCHANGE_Shared,
                                  routingKey: routing_key_request,
                                  basicProperties: properties,
                                  body: body);
        }
        catch (Exception e) {
            DebugMessage("发送失败", e.StackTrace + "\n" + e.Message);
            ReConnect();
        }   
        DebugMessage("发送消息：  RoutingKey---" + routing_key_request, "         message: " + messageJson);
        // The saving indicator is cleared in OnMessageReceived when any reply is taken from the
        // list.
        canvas_RMQ.RMQ_SavingData(true);
    }

    public void PublicMessage_CustomChannel(object message, string channel_Sufix) {
        if (!ServerSingleton.b_useRabbitMQ) return;
        if (!IsConnected) {
            return;
        }

        string messageJson = PublicFunctions.SerializeObject(message);
        byte[] body = Encoding.UTF8.GetBytes(messageJson);

        var properties = channel_chat.CreateBasicProperties();

        // No device or UID is appended here, so the caller supplies the full target. A suffix
        // "abc.42" yields "odd.res.abc.42", the response key bound by the client whose
        // CompleteFullName gives that value.
        string routing_key_request = ROUTINGKEY_Res_Prefix + channel_Sufix;
        try {
            channel_chat.BasicPublish(exchange: EXCHANGE_Shared,
                                  routingKey: routing_key_request,
                                  basicProperties: properties,
                                  body: body);
        }
        catch (Exception e) {
            DebugMessage("发送失败", e.StackTrace + "\n" + e.Message);
            ReConnect();
        }
        DebugMessage("发送特定消息：  RoutingKey---" + routing_key_request, "         message: " + messageJson);
    }

    /// <summary>
    /// Publishes on the chat channel to the fanout exchange. A fanout exchange ignores the routing
    /// key and copies the message to every queue bound to it.
    /// </summary>
    public void PublicMessage_WorldChannel(object message) {
        if (!ServerSingleton.b_useRabbitMQ) return;
        if (!IsConnected) {
            return;
        }

        string messageJson = PublicFunctions.SerializeObject(message);
        byte[] body = Encoding.UTF8.GetBytes(messageJson);

        try {
            channel_chat.BasicPublish(exchange: EXCHANGE_Fanout,
                                  routingKey: "",
                                  basicProperties: null,
                                  body: body);
        }
        catch (Exception e) {
            DebugMessage("发送失败", e.StackTrace + "\n" + e.Message);
            ReConnect();
        }
        DebugMessage("发送特定消息：  RoutingKey---  message: ", messageJson);
       }


    /// <summary>
    /// Cancels the chat subscription by its stored tag and closes both helper consumers. The
    /// connections themselves are left open.
    /// </summary>
    public void CancelSubscribe() {
        if (channel_chat != null) { channel_chat.BasicCancel(consumerTag_Chat); }
        if (mc != null) { mc.Close(); }
        if (mc_fanout != null) { mc_fanout.Close(); }
    }

    /// <summary>
    /// Builds "prefix + DeviceID + '.' + UID". This gives each player a queue name and routing keys
    /// of their own.
    /// </summary>
    private string CompleteFullName(string prefix) {
        return prefix + PlayerSingleton.player_DeviceID + "." + PlayerSingleton.player_UID;
    }

    /// <summary>
    /// All diagnostics in this class go through here and are dropped unless b_DebugPrint is set.
    /// </summary>
    public void DebugMessage(string title ,string args) {
        if (b_DebugPrint) {
            Debug.Log( title+ "    " +args);
        }
    }


    /// <summary>
    /// Takes at most one entry per call. A null or empty entry is removed and nothing is processed
    /// that frame, so empty entries also cost one frame each.
    /// </summary>
    private void OnMessageReceived() {
        String receivedMessage_Json=string.Empty;

        //-----------------  Get json from thread  ------------------
        lock (this) {
        if (ServerSingleton.rmqThreadList != null && ServerSingleton.rmqThreadList.Count > 0) {
            // The loop breaks right after Remove in both branches. Continuing a foreach over a
            // List that was just modified would throw on the next step.
            foreach (RMQReceiveMessage rmq in ServerSingleton.rmqThreadList) {

                if (rmq != null && !String.IsNullOrEmpty(rmq.Message)) {
                    receivedMessage_Json = rmq.Message;
                    rmq.Message = null;
                    ServerSingleton.rmqThreadList.Remove(rmq);
                    break;
                }
                else {
                    ServerSingleton.rmqThreadList.Remove(rmq);
                    break;
                }
            }
        }
        }

        // Leaving the lock before parsing keeps the broker threads from waiting on deserialization
        // and handler work.
        if (string.IsNullOrEmpty(receivedMessage_Json) ) return;
        DebugMessage("收到消息：", receivedMessage_Json);
        canvas_RMQ.RMQ_SavingData(false);

        RMQMessageDtoRet messageRet = null;
        try {
            messageRet = PublicFunctions.DeserializeObject<RMQMessageDtoRet>(receivedMessage_Json);
        } catch (Exception e) {
            DebugMessage("Json解析失败！", e.Message + "\n" + e.StackTrace);
            UIManager_LoginMenu UIManager_LoginMenu = (UIManager_LoginMenu)FindObjectOfType(typeof(UIManager_LoginMenu));
            if (UIManager_LoginMenu) {
                UIManager_LoginMenu.LoadScene();
            }
            return;
        }

        if (messageRet == null) {
            TipsCenterManager.instance.ShowErrors("登录发生错误,解析失败");
            return;
        }



        DebugMessage("收到消息：action:", messageRet.action);

        // Any code other than Success or SuccessNeedSaving is shown as its LoginReturnEnum name
        // and goes no further.
        if (messageRet.returncode != (int)ReturnCode.Success && messageRet.returncode != (int)ReturnCode.SuccessNeedSaving) {
            TipsCenterManager.instance.ShowErrors( ((LoginReturnEnum)messageRet.returncode).ToString());
            return;
        }



        // SuccessNeedSaving replies are handled only here and always return. They skip the CRC,
        // duplicate and timestamp checks below, and any action not listed in this block is
        // ignored.
        if (messageRet.returncode == (int)ReturnCode.SuccessNeedSaving) {
            if (messageRet.action == ActionEnum.ReadBaseInfo.ToString() + "Rsp") {
                RMQMessageDistributor.OnReadBaseInfo(messageRet);
                // The guide checks run only while b_reconnect is set, and then the flag is cleared
                // so they do not repeat.
                if (b_reconnect) {
                   PlayerGuideSingleton.CheckNewEventReward();
                   PlayerGuideSingleton.CheckGameplayUnlocked(RMQMessageDistributor.rabbitMQManager.gameManager);
                   PlayerGuideSingleton.CheckDailyMissionAvailable(RMQMessageDistributor.rabbitMQManager);
                   PlayerGuideSingleton.CheckRandomShopRefresh(RMQMessageDistributor.rabbitMQManager.gameManager);
                   PlayerGuideSingleton.CheckNewCupSeasonAvailable(RMQMessageDistributor.rabbitMQManager.gameManager);
                   PlayerGuideSingleton.CheckActivityEventsAvailable(RMQMessageDistributor.rabbitMQManager.gameManager);
                   b_reconnect = false;
                }
            }
            else if (messageRet.action == ActionEnum.WriteUserPurchaseInfo + "Rsp") {
                RMQMessageDistributor.OnWritePurchaseInfo(messageRet);
            }
            else if (messageRet.action == ActionEnum.UpdateBaseInfo.ToString() || messageRet.action== ActionEnum.UpdateBaseInfo.ToString()+"Rsp") {
                RMQMessageDistributor.OnUpdatePlayerBaseInfo_Failed(messageRet);
            }
            else if (string.IsNullOrEmpty(messageRet.action)) {
                canvas_RMQ.RMQ_UpdatingBaseInfo(false);
            }
            return;
        }


        //filter all the user interaction info
        if ( messageRet.action == ActionEnum.FriendInvitation.ToString()) {
            RMQMessageDistributor.OnFriendInvitation(messageRet);
            return;
        }
        else if ( messageRet.action == ActionEnum.BattleInvitation.ToString()) {
            RMQMessageDistributor.OnBattleInvitation(messageRet);
            return;
        }
        else if ( messageRet.action == ActionEnum.UserCommunication.ToString()) {
            RMQMessageDistributor.OnUserCommunication(messageRet);
            return;
        }
        else if (messageRet.action == ActionEnum.UserEcho.ToString()) {
            RMQMessageDistributor.OnUserCommunication_Echo(messageRet);
            return;
        }
        else if (messageRet.action == ActionEnum.BroadCastMsg.ToString()) {
            RMQMessageDistributor.OnGetBroadCastMsg(messageRet);
            return;
        }
        else if (messageRet.action == ActionEnum.PubPersonMsgRes.ToString()) {
            RMQMessageDistributor.OnGetPubPersonMsgRes(messageRet);
            return;
        }
        else if (messageRet.action == ActionEnum.IOSPayCallBack + "Rsp") {
            RMQMessageDistributor.OnIOSPayCallBack(messageRet);
            return;
        }
        else if (messageRet.action == ActionEnum.PayCallBack + "Rsp") {
            RMQMessageDistributor.OnPayCallBack(messageRet);
            return;
        }
        else if (messageRet.action == ActionEnum.GetPing.ToString()) {
            RMQMessageDistributor.OnGetPing(messageRet);
            return;
        }
        else if (messageRet.action == ActionEnum.WorldChat.ToString()) {
            RMQMessageDistributor.OnGetWorldChat(messageRet);
            return;
        }
        else if (messageRet.action == ActionEnum.Logout.ToString()) {
            RMQMessageDistributor.OnGetLogOut(messageRet);
            return;
        }

       

        //     --------------  crc 验证 ---------------
        if (!RMQMessageDistributor.rabbitMQManager.CheckCrc(messageRet)) {
            return;
        }
        //-------------  防止重复请求消息 --------------
        RabbitMQSingleton.RemoveRequestMessageFromList(messageRet);
       

        //------------- 时间戳判定， 时间戳大的消息不被覆盖  ----------------- 
        if (!RabbitMQSingleton.CompareLatestTimestamp(messageRet.action, messageRet.timestamp)) return;

        DebugMessage("收到消息："  , "CompareLatestTimestamp");



        //------------- 消息内容解析  ----------------- 
        if (messageRet.action == ActionEnum.Register.ToString()|| messageRet.action == ActionEnum.Login.ToString()) {
            RMQMessageDistributor.OnRegisterLogin(messageRet);
        }
        else if (messageRet.action == ActionEnum.ChkUun.ToString()+"Rsp") {
            RMQMessageDistributor.OnCheckUun(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadMissionInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadMissionInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadMissionSummary.ToString() || messageRet.action==ActionEnum.ReadMissionSummary.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadMissionSummary( messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadArchievementInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadArchievementInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadClaimInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadClaimInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadCareerInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadCareerInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadCupInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadCupInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadGamePlayInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadGamePlayInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadFriendListInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadFriendListInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadFriendListWithBaseInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadFriendListWithBaseInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadUserShopInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadUserShopInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadBaseInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadBaseInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadHeroInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadHeroInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadWeaponInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadWeaponInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadSkinInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadSkinInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadActivityInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadActivityInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.UserSortStart.ToString()+"Rsp") {
            RMQMessageDistributor.OnUserSortStart(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadUserSort.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadUserSort(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadUserArenaInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnReadUserArenaInfo(messageRet);
        }

        else if (messageRet.action == ActionEnum.WriteBaseInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWritePlayerBaseInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.UpdateBaseInfo.ToString() || messageRet.action== ActionEnum.UpdateBaseInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnUpdatePlayerBaseInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteHeroInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteHeroInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteWeaponInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteWeaponInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteSkinInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteSkinInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteMissionInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteMissionInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteMissionSummary.ToString() || messageRet.action== ActionEnum.WriteMissionSummary.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteMissionSummaryInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteArchievementInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteAchievementInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteClaimInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteClaimInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteCareerInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteCareerInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteCupInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteCupInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteGamePlayInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteGamePlayInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteFriendListInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteFriendListInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteUserShopInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteShopInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteActivityEventsInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteUserActivityEventInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReportCheat.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteReportCheatInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteUserArenaInfo.ToString()+"Rsp") {
            RMQMessageDistributor.OnWriteUserArenaInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.ReadUserPurchaseInfo+"Rsp") {
            RMQMessageDistributor.OnReadPurchaseInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteUserPurchaseInfo+"Rsp") {
            RMQMessageDistributor.OnWritePurchaseInfo(messageRet);
        }
        else if (messageRet.action == ActionEnum.WriteUserPurchaseInternalInfo+"Rsp") {
            RMQMessageDistributor.OnWriteUserPurchaseInternalInfo(messageRet);
        }

    }

    /// <summary>
    /// Checks the pending write handlers in a fixed order and notifies only the first non-null one.
    /// For example, with both iUpdateBaseInfo and iWriteHeroInfo set, only OnUpdateBaseInfo_Failed
    /// runs.
    /// </summary>
    public void MustSaveData_Failed() {
        bool b_found = false;
        if (RMQMessageDistributor.rabbitMQManager.iUpdateBaseInfo != null) {
            b_found = RMQMessageDistributor.rabbitMQManager.iUpdateBaseInfo.OnUpdateBaseInfo_Failed();
        }
        else if (RMQMessageDistributor.rabbitMQManager.iWriteActivityEventInfo != null) {
            b_found = RMQMessageDistributor.rabbitMQManager.iWriteActivityEventInfo.OnWriteActivityEventInfo_Failed();
        }
        else if (RMQMessageDistributor.rabbitMQManager.iWriteClaimInfo != null) {
            b_found = RMQMessageDistributor.rabbitMQManager.iWriteClaimInfo.OnWriteClaimInfo_Failed();
        }
        else if (RMQMessageDistributor.rabbitMQManager.iWriteHeroInfo != null) {
            b_found = RMQMessageDistributor.rabbitMQManager.iWriteHeroInfo.OnWriteHeroInfo_Failed();
        }
        else if (RMQMessageDistributor.rabbitMQManager.iWriteShopInfo != null) {
            b_found = RMQMessageDistributor.rabbitMQManager.iWriteShopInfo.OnWriteShopInfo_Failed();
        }
        else if (RMQMessageDistributor.rabbitMQManager.iWriteSkinInfo != null) {
            b_found = RMQMessageDistributor.rabbitMQManager.iWriteSkinInfo.OnWriteSkinInfo_Failed();
        }
        else if (RMQMessageDistributor.rabbitMQManager.iWriteWeaponInfo != null) {
            b_found = RMQMessageDistributor.rabbitMQManager.iWriteWeaponInfo.OnWriteWeaponInfo_Failed();
        }

        // All panels are closed when no handler is set, or when the chosen handler returns false.
        if (!b_found) {
            canvas_RMQ.CloseAllPanel();
        }
    }

    /// <summary>
    /// Runs on a broker thread. The body is decoded as UTF-8 outside the lock, and only the append
    /// happens under lock(this), which keeps the critical section short.
    /// </summary>
    public void Consumer_Received(object sender, BasicDeliverEventArgs args) {
        var body = args.Body;
        var messageStrings = Encoding.UTF8.GetString(body);

        RMQReceiveMessage rmqthread = new RMQReceiveMessage(messageStrings);


        //用线程收消息
        lock (this) {
            if (ServerSingleton.rmqThreadList == null) { ServerSingleton.rmqThreadList = new List<RMQReceiveMessage>(); }
            ServerSingleton.rmqThreadList.Add(rmqthread);
        }

        return;
    }

    private void Conn_ConnectionShutdown(object connection, ShutdownEventArgs reason) {
        DebugMessage("Conn_ConnectionShutdown", reason.ToString());
    }

    private void Conn_ConnectionBlocked(object sender, ConnectionBlockedEventArgs args) {
        DebugMessage("Conn_ConnectionBlocked", args.Reason.ToString());
    }

    /// <summary>
    /// Assumes the sender is an IConnection. The cast throws if the event is raised with any other
    /// sender.
    /// </summary>
    private void Conn_ConnectionUnblocked(object o, EventArgs e) { IConnection sender = (IConnection)o;
        DebugMessage("Conn_ConnectionUnblocked", sender.CloseReason.ToString());
    }

    private void Consumer_Registered(object sender, ConsumerEventArgs e) {

    }

    /// <summary>
    /// Runs on a broker thread, so it only flips the flag. Update makes the distributor call on the
    /// main thread.
    /// </summary>
    private void Consumer_Registered_Chat(object sender, ConsumerEventArgs e) {
        lock (this) {
            b_registered = false;
        }
    }

    private void Consumer_Unregistered(object sender, ConsumerEventArgs e) {

    }

    /// <summary>
    /// Same handoff as the Registered handler: Update sees the false flag and calls
    /// OnUnregisterConsumer on the main thread.
    /// </summary>
    private void Consumer_Unregistered_Chat(object sender, ConsumerEventArgs e) {
        DebugMessage(" Consumer_Unregistered_Chat", sender.ToString() + "        " + e.ConsumerTag);
        lock (this) {
            b_unregistered = false;
        }
    }

    private void Consumer_Shutdown(object sender, ShutdownEventArgs e) {
        DebugMessage(" Consumer_Shutdown ", sender.ToString() + "        " + e.ToString());
    }

    /// <summary>
    /// Cancels the chat subscription and closes the helper consumers when the application exits.
    /// </summary>
    private void OnApplicationQuit() {
        CancelSubscribe();
    }

}
