/*
 * Builds an RMQMessageFactory from the inspector settings in Start and starts it. Pressing A, or
 * calling BttnClick, sets the factory's message to a fixed text, and the factory is closed on
 * quit.
 */
using UnityEngine;

public class RMQSendToServer : MonoBehaviour
{
	RMQMessageFactory messageFactory;
	// The connection's settings, set in the inspector where this is placed.
	public string hostName;
	public int Port;
	public string username;
	public string password;
	public string exchange;
	public string type;
	public string routingKey;
	public string queue;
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
		// Values are passed when Start runs, so later inspector edits to these fields do not reach
		// the factory.
		messageFactory = new RMQMessageFactory (hostName, Port, username, password, exchange, type, routingKey, queue, false, false, false);
		messageFactory.Start ();
	}

	public void BttnClick ()
	{
		messageFactory.message = "hello";
	}

	public void OnApplicationQuit ()
	{
		messageFactory.Close ();
	}


}
