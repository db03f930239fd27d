/*
 * Drives a status canvas for a RabbitMQ client. It shows an FPS readout and toggles the login,
 * connecting, disconnected and saving panels when outside code calls it. Update also runs two save
 * timeouts, where a deadline of 0 means not armed. RMQ_UpdatingBaseInfo(true) arms a 2 s must-save
 * timer: its first expiry shows the over-time panel, calls MustSaveData_Failed and re-arms, and
 * the next expiry shows the complete-failed panel. RMQ_SavingData(true) arms a 5 s normal-save
 * timer that shows the same failed panel unless it is cleared first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_RMQ : MonoBehaviour {

	public RabbitMQClient rabbitmqclient;

	public GameObject uipanel_logging;
	public GameObject uipanel_connectingRMQ;
	public GameObject uipanel_disconnected;

	public Text txt_FPS;
	public float updateInterval = 0.5f;
	/// <summary>
	/// Start of the current FPS sampling window, in unscaled real time.
	/// </summary>
	private double lastInterval;
	private int frames = 0;
	private float currFPS;

	public GameObject uipanel_SavingData;
	public GameObject uipanel_UpdatingBaseInfo;
	public GameObject uipanel_SavingDataOverTime;
	public GameObject uipanel_SavingDataCompleteFailed;
	public GameObject panel_LoginFailed_DoNotTry;

	/// <summary>
	/// Deadlines in Time.time for the two save timeouts. times_mustSave counts must-save arms and
	/// decides between retrying and giving up when the timer expires.
	/// </summary>
	private float timer_normalSave = 0;
	private float timer_mustSave = 0;
	private int times_mustSave = 0;

	public GameObject tips_ImportantMessage;
	public GameObject tips_NormalMessage;

	// Use this for initialization
	void Start () {
		timer_mustSave = 0;
		timer_normalSave = 0;
		times_mustSave = 0;

		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		//FPS
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if ( timeNow > lastInterval + updateInterval )
		{
			// Averages over the whole window. With the 0.5 s interval, 31 frames in 0.52 s gives
			// about 59.62, and the text below shows this last average every frame.
			currFPS = (float)( frames / (timeNow-lastInterval) );
			frames = 0;
			lastInterval = timeNow;
		}
		txt_FPS.text= "FPS:"+currFPS.ToString("f2");

		//===必存盤數據控制 以及 正常存盤數據控制
		if ( timer_mustSave != 0 && Time.time >= timer_mustSave )
		{
			// Disarms first so each expiry is handled once; only the retry branch re-arms it.
			timer_mustSave = 0;
			// The first arm leaves the count at 1, so the first expiry retries and
			// SetTimer_MustSave raises the count to 2. The next expiry then gives up.
			if ( times_mustSave == 1)
			{
				//重試訊息
				uipanel_SavingData.SetActive( false );
				uipanel_SavingDataOverTime.SetActive( true );
				uipanel_SavingDataCompleteFailed.SetActive( false );
				uipanel_UpdatingBaseInfo.SetActive( false );

				rabbitmqclient.MustSaveData_Failed();
				SetTimer_MustSave();
			}
			else if ( times_mustSave >= 2 )
			{
				//不重試
				uipanel_SavingDataCompleteFailed.SetActive( true );
				uipanel_SavingData.SetActive( false );
				uipanel_SavingDataOverTime.SetActive( false );			
			}
		}

		if ( timer_normalSave != 0 && Time.time >= timer_normalSave )
		{
			timer_normalSave = 0;

			//不重試
			uipanel_SavingDataCompleteFailed.SetActive( true );
			uipanel_SavingData.SetActive( false );
			uipanel_SavingDataOverTime.SetActive( false );			
		}
		
	}

	void SetTimer_MustSave(){
		times_mustSave++;
		// Each arm counts an attempt; the count is reset to 0 in Start and when an update starts.
		timer_mustSave = Time.time + 2;
	}

	public void CloseAllPanel()
	{
		// Clearing the deadline keeps a pending expiry from reopening a panel; the normal-save
		// timer is left untouched.
		timer_mustSave = 0;

		uipanel_SavingDataCompleteFailed.SetActive( false );
		uipanel_SavingData.SetActive( false );
		uipanel_UpdatingBaseInfo.SetActive( false );
		uipanel_SavingDataOverTime.SetActive( false );
	}

	public void ShowImportantMessage(){		
		if ( ActiveEventSingleton.importMesageList != null )
		{
			for ( var i = 0 ; i < ActiveEventSingleton.importMesageList.Count ; i++ )
			{
				// Each call opens a popup for every message whose readstatus is not 1.
				if ( ActiveEventSingleton.importMesageList[i].readstatus != 1)
				{
					UIMethods.OpenPopUp_Tips( tips_ImportantMessage , null ).GetComponent<UIMsg_ImportantMessage>().Initial( ActiveEventSingleton.importMesageList[i] );
				}
			}
		}	
	}

	public void ShowNormalMessage( string title , string content , string subcontent ){
		UIMethods.OpenPopUp_Tips( tips_NormalMessage , null ).GetComponent<UIMsg_NormalMessage>().Initial( title , content , subcontent );
	}

	public void ShowLoginCompleteFailed(){
		UIMethods.OpenPopUp( panel_LoginFailed_DoNotTry , null , false ); 
	}

	
	[ Beebyte.Obfuscator.SkipRename ]		//不做修改
	public void BttnClick_ReconnectRMQ(){
		rabbitmqclient.ReConnect();
	}

	[ Beebyte.Obfuscator.SkipRename ]		//不做修改
	public void BttnClick_ReSave(){
		//重試訊息
		times_mustSave = 1;

		uipanel_SavingData.SetActive( false );
		uipanel_UpdatingBaseInfo.SetActive( false );
		uipanel_SavingDataOverTime.SetActive( true );
		uipanel_SavingDataCompleteFailed.SetActive( false );		
		
		// Because the count was set to 1, it becomes 2 here, so the next expiry goes straight to
		// the complete-failed panel: one retry per click.
		SetTimer_MustSave();
		rabbitmqclient.MustSaveData_Failed();
	}

	public void RMQ_Connecting( bool connecting ){
		// SetActive is called only on a change, so repeated calls with the same flag do nothing.
		if ( uipanel_connectingRMQ.activeSelf != connecting )
		{
			uipanel_connectingRMQ.SetActive( connecting );
		}
	}

	public void RMQ_Disconnected( bool disconnected ){
		if ( uipanel_disconnected.activeSelf != disconnected )
		{
			uipanel_disconnected.SetActive( disconnected );	
			
			uipanel_SavingDataOverTime.SetActive( false );	
			uipanel_SavingData.SetActive( false );	
			uipanel_UpdatingBaseInfo.SetActive( false );					

			if ( disconnected ){
				// Only a disconnect disarms the must-save timer; reconnecting does not re-arm it.
				timer_mustSave = 0;				
			}
		}
	}

	public void RMQ_SavingData( bool saving ){
		// While the updating panel is shown the saving panel is not toggled, but the normal-save
		// timer below is still armed or cleared.
		if ( uipanel_UpdatingBaseInfo.activeSelf == false && uipanel_SavingData.activeSelf != saving )
		{
			uipanel_SavingData.SetActive( saving );		
		}

		if ( saving ){
			// Arms only when idle, so repeated true calls keep the first 5 s deadline instead of
			// pushing it back.
			if ( timer_normalSave == 0 ){
				timer_normalSave = Time.time + 5;
			}
		}else{
			timer_normalSave = 0;
		}
		
	}

	public void RMQ_Logining( bool saving ){
		if ( uipanel_logging.activeSelf != saving)
		{
			uipanel_logging.SetActive( saving );		
		}
	}

	public void RMQ_UpdatingBaseInfo( bool saving ){
		if ( uipanel_UpdatingBaseInfo.activeSelf != saving)
		{
			uipanel_UpdatingBaseInfo.SetActive( saving );	
			uipanel_SavingData.SetActive( false );	

			// Starting an update resets the count and arms the must-save timeout. Ending one
			// closes the save panels and disarms it through CloseAllPanel.
			if ( saving == true )
			{
				times_mustSave = 0;
				SetTimer_MustSave();
			}else{
				CloseAllPanel();
			}

		}	
	
	}

	
}
