/*
 * Publishes UTF-8 text messages to a RabbitMQ exchange from a background thread. Start launches a
 * worker that connects, declares and binds the queue, then loops, reading the message property and
 * publishing it whenever it is non-empty. The message setter and the worker share a lock and a
 * version counter, so the worker clears only the text it actually sent. Close ends the loop and
 * waits for the worker, which disposes the channel and connection on exit.
 */
using UnityEngine;
using RabbitMQ.Client;
using System.Text;
using System.Threading;
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Collections.Generic;


    public class RMQMessageFactory
    {
        private Thread thread;
        private ConnectionFactory factory;
        private IModel channel;
        public Dictionary<string, object> header;
        private IBasicProperties props;
        private bool isContinue = false;

        public string exChange { get; set; }
        public string type { get; set; }
        public string hostName { get; set; }
        public string userName { get; set; }
        public string passWord { get; set; }
        public int Port { get; set; }
        private readonly object messageLock = new object();
        private string pendingMessage;
        /// <summary>
        /// Incremented on every assignment to message, so the worker can tell whether the text it
        /// read has since been replaced.
        /// </summary>
        private int messageVersion;
        public string message
        {
            get { lock (messageLock) { return pendingMessage; } }
            set { lock (messageLock) { pendingMessage = value; messageVersion++; } }
        }
        public string routingKey { get; set; }
        public string queue { get; set; }
        public bool useSSl { get; set; }
        public bool durable { get; set; }
        public bool autodelete { get; set; }


        public RMQMessageFactory(string hostname, int port, string username, string password, string exChange, string type, string routingKey, string queue, bool useSSl = false, bool durable = false, bool autodelete = false)
        {
            // Goes through the setter, so the version starts at 1 and the pending text is null,
            // which the loop treats as nothing to send.
            message = null;
            hostName = hostname;
            Port = port;
            userName = username;
            passWord = password;
            this.exChange = exChange;
            this.type = type;
            this.routingKey = routingKey;
            this.queue = queue;
            this.useSSl = useSSl;
            this.durable = durable;
            this.autodelete = autodelete;
        }
        public void Start()
        {
            thread = new Thread(new ThreadStart(MessageFactoryStart));
            thread.Start();
            Debug.Log("开启接收线程");
        }

        void MessageFactoryStart()
        {
            factory = new ConnectionFactory();
            // Ties the TLS name check to the host being contacted; these Ssl settings matter only
            // when useSSl is true.
            factory.Ssl.ServerName = hostName;
            factory.Ssl.Enabled = useSSl;
            factory.Ssl.CertificateValidationCallback = CertificationValidationCallBack;


            factory.HostName = hostName;
            factory.Port = Port;
            factory.UserName = userName;
            factory.Password = passWord;
            factory.VirtualHost = "/";
            using (IConnection conn = factory.CreateConnection())
            using (channel = conn.CreateModel())
            {
                // The exchange is not declared here, so it must already exist on the broker for
                // the bind to succeed.
                channel.QueueDeclare(queue, durable, false, autodelete, null);
                channel.QueueBind(queue, exChange, routingKey);
                props = channel.CreateBasicProperties();
                if (header != null)
                {
                    props.Headers = new Dictionary<string, object>();
                    props.Headers = header;
                }
                isContinue = true;
                while (isContinue)
                {
                    string toSend;
                    int version;
                    // Reads text and version together under the lock so the pair stays consistent.
                    lock (messageLock) { toSend = pendingMessage; version = messageVersion; }
                    try
                    {
                        if (!string.IsNullOrEmpty(toSend))
                        {
                            SendMessage(toSend, exChange, routingKey, props);
                            // If version 3 was read and a caller sets new text (version 4) during
                            // the publish, ClearMessage(3) leaves the new text for the next pass.
                            ClearMessage(version);
                            header = null;
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        // A failed publish is not retried; its text is cleared under the same
                        // version rule.
                        ClearMessage(version);
                    }
                }

            }

        }
        private void ClearMessage(int version)
        {
            lock (messageLock)
            {
                if (messageVersion == version)
                {
                    pendingMessage = string.Empty;
                }
            }
        }

        private bool CertificationValidationCallBack(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors error)
        {
            // Accepts the server certificate only when there are no policy errors.
            return error == SslPolicyErrors.None;
        }

        public void SendMessage(string St, string exchange, string routingkey, IBasicProperties props)
        {
            Debug.Log("sendmessage : " + St);
            byte[] Msg_Byte = Encoding.UTF8.GetBytes(St);

            // Uses the channel opened in MessageFactoryStart.
            channel.BasicPublish(exchange, routingkey, props, Msg_Byte);
        }

        public void Close()
        {
            // The loop checks this flag on each pass, so Join waits for any publish in progress
            // and for the channel and connection to be disposed.
            isContinue = false;
            thread.Join();
            Debug.Log("结束接收线程");
        }

    }
