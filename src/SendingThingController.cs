/*
 * Moves an escorted object along its path on the master client and mirrors it on the other clients
 * over Photon. The master enables MoveAlongPath, counts the non-Middle players within
 * gamemaster.distance_ToMove, and reports which side is near. Other clients receive the speed,
 * position, rotation and distance in OnPhotonSerializeView and move toward them in FixedUpdate.
 * Both flip the facing by the sign of the path speed.
 */
using UnityEngine;

public class SendingThingController : Photon.PunBehaviour {

	public Transform facingMain;

	GameMaster_EscortLevel gamemaster;

	public CydaLin.MoveAlongPath m_movealong;

	float ms;

	Vector3 pos;

	Quaternion rot;
	// Use this for initialization
	void Start () {

		gamemaster = (GameMaster_EscortLevel)FindObjectOfType(typeof(GameMaster_EscortLevel));
		
	}
	
	// Update is called once per frame
	void Update () {

		if(PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
		{
			return;
		}

		// Only the master client drives the path; other clients follow the synced position.
		if(m_movealong.enabled != PhotonNetwork.isMasterClient)
		{
			m_movealong.enabled = PhotonNetwork.isMasterClient;
		}

		if(facingMain != null)
		{
			// Remote clients use the received speed with a ±0.1 dead zone, so for speeds between
			// -0.1 and 0.1 the facing stays as it was.
			if(!PhotonNetwork.isMasterClient && ms > 0.1f || PhotonNetwork.isMasterClient && gamemaster.moveAlongPath.speed > 0f)
			{
				facingMain.transform.localRotation = Quaternion.Euler(Vector3.zero);
			}
			else if(!PhotonNetwork.isMasterClient && ms < -0.1f || PhotonNetwork.isMasterClient && gamemaster.moveAlongPath.speed < 0f)
			{
				facingMain.transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));
			}

		}

		// Offline, the nearby-player count still runs, because only a connected client that is not
		// the master returns here.
		if(GamePlaySingleton.b_ConnectNetwork && !PhotonNetwork.isMasterClient)
		{
			return ;
		}

		int numaround = 0;

		int numcampdiv = 0;

        // The BaseRootManager list is used whenever it has entries, and the m_actors list only
        // otherwise.
        if (gamemaster.gameplayManager.m_baseRoots != null && gamemaster.gameplayManager.m_baseRoots.Count > 0)
        {
			for(int i = 0; i < gamemaster.gameplayManager.m_baseRoots.Count; i ++)
			{
                if (gamemaster.gameplayManager.m_baseRoots[i].playerCamp != PlayerCamp.Middle)
				{
					float distance = Vector3.Distance(transform.position, gamemaster.gameplayManager.m_baseRoots[i].m_CharacterMain.transform.position);

					if(distance <= gamemaster.distance_ToMove)
					{
						numaround += 1;

                        // MySide players subtract one and Enemy players add one, so the sign shows
                        // which side outnumbers the other. Example: two MySide players and one
                        // Enemy in range give numaround 3 and numcampdiv -1, which sets Friend.
                        if (gamemaster.gameplayManager.m_baseRoots[i].playerCamp == PlayerCamp.MySide)
						{
							numcampdiv -= 1;
						}

                        if (gamemaster.gameplayManager.m_baseRoots[i].playerCamp == PlayerCamp.Enemy)
						{
							numcampdiv += 1;
						}
					}
				}
			}
            
        }
        else if(gamemaster.gameplayManager.m_actors != null && gamemaster.gameplayManager.m_actors.Count > 0)
        {
			for(int i = 0; i < gamemaster.gameplayManager.m_actors.Count; i ++)
			{
                if (gamemaster.gameplayManager.m_actors[i].playerCamp != PlayerCamp.Middle)
                {
                    float distance = Vector3.Distance(transform.position, gamemaster.gameplayManager.m_actors[i].m_Character.transform.position);

                    if (distance <= gamemaster.distance_ToMove)
                    {
                        numaround += 1;

                        if (gamemaster.gameplayManager.m_actors[i].playerCamp == PlayerCamp.MySide)
                        {
                            numcampdiv -= 1;
                        }

                        if (gamemaster.gameplayManager.m_actors[i].playerCamp == PlayerCamp.Enemy)
                        {
                            numcampdiv += 1;
                        }
                    }
                }
			}
        }

		if(numaround == 0)
		{
			gamemaster.arroundstatus = PlayerAroundStatus.NoPlayer;
		}
		else if(numcampdiv == 0)
		{
			gamemaster.arroundstatus = PlayerAroundStatus.Both;
		}
		else if(numcampdiv < 0)
		{
			gamemaster.arroundstatus = PlayerAroundStatus.Friend;
		}
		else if(numcampdiv > 0)
		{
			gamemaster.arroundstatus = PlayerAroundStatus.Enemy;
		}
	}
	 
	void FixedUpdate()
	{
		if(PUNSingleton.multipleGameStatus == FightingGameStatus.Finished)
		{
			return;
		}

		if(PhotonNetwork.isMasterClient)
		{
			return;
		}


		// Moves toward the last received position at the absolute value of the synced speed per
		// second, while the rotation snaps.
		transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * Mathf.Abs(ms));
		transform.rotation = rot;
	}
	
	/// <summary>
	/// Nothing is sent or read during Waiting or CountDown, or before the game master is found.
	/// </summary>
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if(PUNSingleton.multipleGameStatus == FightingGameStatus.Waiting || PUNSingleton.multipleGameStatus == FightingGameStatus.CountDown)
		{
			return ;
		}

		if(!gamemaster)
		{
			return ;
		}

		// The reader and the writer must keep the same order: speed, position, rotation, distance.
		if (stream.isWriting)
		{
			stream.SendNext(gamemaster.moveAlongPath.speed);
			
			stream.SendNext(transform.position);
			
			stream.SendNext(transform.rotation);
			
			stream.SendNext((float)gamemaster.ObcrrtDistance);
			
		}
		else
		{
			ms = (float)stream.ReceiveNext();
			
			pos = (Vector3)stream.ReceiveNext();
			
			rot = (Quaternion)stream.ReceiveNext();

			gamemaster.ObcrrtDistance = (float)stream.ReceiveNext();
		}
	}
}
