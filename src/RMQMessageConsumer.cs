using UnityEngine;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using System.Text;
using System.Threading;
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


    /// <summary>
    /// Consumer twin of RMQMessageFactory: on its own thread it connects, declares the queue, binds
    /// it to the exchange with the routing key and raises deliverCallBack with the text of each
    /// message, until Close.
    /// </summary>
    public class RMQMessageConsumer
    {
        private Thread thread;
        private ConnectionFactory factory;
        private IModel channel;
        private bool isContinue = false;

        /// <summary>
        /// Raised on the consumer's thread, once per message, with its UTF-8 text.
        /// </summary>
        public event DeliverEventHandler deliverCallBack;

        public string exChange { get; set; }
        public string type { get; set; }
        public string hostName { get; set; }
        public string userName { get; set; }
        public string passWord { get; set; }
        public int Port { get; set; }
        public string routingKey { get; set; }
        public string queue { get; set; }
        public bool useSSl { get; set; }
        public bool durable { get; set; }
        public bool autodelete { get; set; }


        public RMQMessageConsumer(string hostname, int port, string username, string password, string exChange, string type, string routingKey, string queue, bool useSSl = false, bool durable = false, bool autodelete = false)
        {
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
            // Set before the thread runs, so a Close that comes while it is still connecting ends it.
            isContinue = true;
            thread = new Thread(new ThreadStart(MessageConsumerStart));
            thread.Start();
            Debug.Log("开启接收线程");
        }

        void MessageConsumerStart()
        {
            factory = new ConnectionFactory();
            factory.Ssl.ServerName = hostName;
            factory.Ssl.Enabled = useSSl;
            factory.Ssl.CertificateValidationCallback = CertificationValidationCallBack;

            factory.HostName = hostName;
            factory.Port = Port;
            factory.UserName = userName;
            factory.Password = passWord;
            factory.VirtualHost = "/";
            // A failure (broker unreachable, refused login, queue declared with other flags) is logged
            // and ends the thread, as the engine does with an exception on a worker thread.
            try
            {
                using (IConnection conn = factory.CreateConnection())
                using (channel = conn.CreateModel())
                {
                    // The exchange is not declared: amq.topic and amq.fanout exist on every broker.
                    channel.QueueDeclare(queue, durable, false, autodelete, null);
                    channel.QueueBind(queue, exChange, routingKey);

                    EventingBasicConsumer consumer = new EventingBasicConsumer(channel);
                    consumer.Received += Consumer_Received;
                    // autoAck: a message counts as handled once delivered.
                    channel.BasicConsume(queue, true, consumer);

                    // Deliveries arrive on the connection's own thread; this one only keeps the
                    // channel and connection open until Close.
                    while (isContinue)
                    {
                        Thread.Sleep(20);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("RMQMessageConsumer: " + queue + "  " + e.Message);
            }
        }

        private void Consumer_Received(object sender, BasicDeliverEventArgs args)
        {
            string message = Encoding.UTF8.GetString(args.Body);
            if (deliverCallBack != null)
            {
                deliverCallBack(this, new DeliverEventArgs(message));
            }
        }

        private bool CertificationValidationCallBack(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors error)
        {
            // A certificate is accepted only when the TLS check reports no policy errors.
            return error == SslPolicyErrors.None;
        }

        public void Close()
        {
            // Join waits until the worker has closed the channel and the connection.
            isContinue = false;
            thread.Join();
            Debug.Log("结束接收线程");
        }

    }
