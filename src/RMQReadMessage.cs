/*
 * Collects text delivered through BasicModelProcess and appends it to a label that OnGUI draws,
 * with Update moving each stored message into the label text.
 */
using UnityEngine;

public class RMQReadMessage : MonoBehaviour
{
	RMQMessageConsumer mc;
	string status;

	string exchange = "messages_exchange";
	string routingKey = "messages_key";
	public string ipAddr = "127.0.0.1";
	string OldMC = string.Empty;

	bool getmessage = true;

	void Start ()
	{

	}

	void OnGUI ()
	{

		GUI.Label (new Rect (100, 100, 1000, 1000), status);

	}
	/**声明 basicmodel_Process**/
	public void BasicModelProcess (object sender, DeliverEventArgs e)
	{
		Debug.Log (e.message);
		lock (this) {
			getmessage = false;
			OldMC = e.message;
		}
	}

	void Update ()
	{
		if (!getmessage) {
			// Clearing the flag first means each stored message is appended once. A second
			// delivery before the next frame overwrites OldMC, so only the later text is appended.
			getmessage = true;
			GameObject name = GameObject.Find ("Canvas");
			print (name.name);
			status += "\n   getmessage " + OldMC;
		}
	}

	void OnApplicationQuit ()
	{
		if (mc != null) {
			mc.Close ();
		}
	}
}
