using UnityEngine;

public class RMQSendToServer : MonoBehaviour
{
	RMQMessageFactory messageFactory;
	string hostName;
	int Port;
	string username;
	string password;
	string exchange;
	string type;
	string routingKey;
	string queue;
	string message;

	void Awake ()
	{

	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.A)) {
			BttnClick ();
		}
	}

	void Start ()
	{
		messageFactory = new RMQMessageFactory (hostName, Port, username, password, exchange, type, routingKey, queue, false, false, false);
		messageFactory.Start ();
	}

	/// <summary>
	/// Key A in Update calls this too. It only sets the factory's message text.
	/// </summary>
	public void BttnClick ()
	{
		messageFactory.message = "hello";
	}

	public void OnApplicationQuit ()
	{
		messageFactory.Close ();
	}


}
