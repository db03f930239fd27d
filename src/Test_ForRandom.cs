/*
 * Drives a Photon test scene and a loot-split simulator. The create and join buttons record
 * createroom and then connect, and OnConnectedToMaster reads that flag to create or join the room
 * named Test. Only the creating client spawns the prefab and points target at it. Update moves
 * target with WASD only while its view belongs to this client. The random buttons split a rolled
 * total by weight among distinct picked entries, keeping running counts on the RandomTestBase
 * objects that Reset clears.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using Beebyte.Obfuscator;


public class Test_ForRandom : Photon.PunBehaviour {

    public GameObject prefab;
    public Transform target;

    public int randomNum = 100;
    public Text txt_Summay;
    public Text txt_crrtResult;

    /// <summary>
    /// Weights, one per picked entry; the array's length sets how many distinct entries each roll
    /// picks.
    /// </summary>
    public float[] selectNumLoot;
    public LevelRange dropRange;
    public RandomTestBase[] random;

    private int summayrNum;
    private int summayrDrop;

    private PhotonView photonview;
    private bool createroom;



	void Start () {
        BttnClick_Reset();
        // Update checks ownership through this view, so target must already be set when Start
        // runs.
        photonview = PhotonView.Get(target.gameObject);
    }

    void Update()
    {
        if (photonview.isMine)
        {
            if (Input.GetKey(KeyCode.A))
            {
                // Moves one unit per second, scaled by frame time, along the object's local axes.
                target.transform.Translate(-1f * Time.deltaTime, 0, 0);
            }
            if (Input.GetKey(KeyCode.D))
            {
                target.transform.Translate(1f * Time.deltaTime, 0, 0);
            }
            if (Input.GetKey(KeyCode.W))
            {
                target.transform.Translate(0, 1f * Time.deltaTime, 0);
            }
            if (Input.GetKey(KeyCode.S))
            {
                target.transform.Translate(0, -1f * Time.deltaTime, 0);
            }
        }
        
    }

    #region -----Buttonclcik------
    public void BttnClick_CreateRoom()
    {
        PhotonNetwork.autoJoinLobby = false;
        PhotonNetwork.ConnectUsingSettings("1.0");
        createroom = true;
    }

    public void BttnClick_JoinRoom()
    {
        PhotonNetwork.autoJoinLobby = false;
        PhotonNetwork.ConnectUsingSettings("1.0");
        createroom = false;
    }

    public void BttnClick_LeaveRoom()
    {
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.Disconnect();
    }


    public void BttnClick_SetAsMasterClient()
    {
        PhotonNetwork.SetMasterClient(PhotonNetwork.player);
    }
    #endregion   -----Buttonclcik------

    #region -----PunBehaviour------

    public override void OnConnectedToMaster()
    {
        print("OnConnectedToMaster");
        if (createroom)
        {
            RoomOptions roomOptions = new RoomOptions();
            roomOptions.MaxPlayers = 2;
            PhotonNetwork.CreateRoom("Test", roomOptions, TypedLobby.Default);
        }
        else
        {
            PhotonNetwork.JoinRoom("Test");
        }
    }

    public override void OnJoinedRoom()
    {
        print("Joined Room");
        if (createroom)
        {
            // As a scene object it belongs to the room rather than to the creating player.
            GameObject obj = PhotonNetwork.InstantiateSceneObject(prefab.name, Vector3.zero, Quaternion.identity, 0, null);
            target = obj.transform;
        }
    }

    public void OnMasterClientSwitched()
    {
        print("switched  "+PhotonNetwork.isMasterClient+"         "+photonview.isMine);
        if (photonview.isMine)
        {
            photonview.TransferOwnership(PhotonNetwork.masterClient);
        }
    }
    #endregion -----PunBehaviour------



    [SkipRename]
    public void BttnClick_Random_N()
    {
        for (int i = 0; i < randomNum; i++)
        {
            // Each call clears and rewrites both texts, so only the last roll's lines stay visible
            // while the counts keep accumulating.
            BttnClick_Random();
        }
    }

    [SkipRename]
    public void BttnClick_Random()
    {
        txt_crrtResult.text = string.Empty;
        txt_Summay.text = string.Empty;

        List<RandomTestBase> selectedItems = new List<RandomTestBase>();
        do
        {
            // Draws repeat until selectNumLoot.Length distinct entries are collected, so random
            // must hold at least that many.
            int n = UnityEngine.Random.Range(0, random.Length);
            if (!selectedItems.Contains(random[n]))
            {
                selectedItems.Add(random[n]);
            }
        } while (selectedItems.Count < selectNumLoot.Length);
        //开始设定掉落
        float fAllNum = 0;
        for (int i = 0; i < selectNumLoot.Length; i++)
        {
            fAllNum += selectNumLoot[i];
        }

        // The int overload excludes max, so the total lies between min and max minus one.
        int totalgoldvalue = UnityEngine.Random.Range(dropRange.min, dropRange.max);
        int lootcnt = 0;
        // All entries but the last get a floored share of the total. For example, weights {1,3}
        // and a total of 10 give the first entry (int)(10/4)=2, and the last entry receives the
        // remainder, 8, so the shares always sum to the total.
        for (int i = 0; i < selectedItems.Count - 1; ++i)
        {
            int count = (int)(selectNumLoot[i] * totalgoldvalue / fAllNum);
            lootcnt += count;
            if (count != 0)
            {
                // resultNum counts rolls in which the entry received a nonzero share, while
                // dropNum accumulates the amounts.
                selectedItems[i].resultNum++;
            }
            selectedItems[i].dropNum += count;
            txt_crrtResult.text += selectedItems[i].name + "   " + count + "\n";
        }   

        selectedItems[selectedItems.Count - 1].dropNum += totalgoldvalue - lootcnt;
        if (totalgoldvalue - lootcnt != 0)
        {
            selectedItems[selectedItems.Count - 1].resultNum++;
        }
        txt_crrtResult.text += selectedItems[selectedItems.Count - 1].name + "   " +( totalgoldvalue - lootcnt).ToString() + "\n";



        summayrNum++;
        summayrDrop += totalgoldvalue;
        for (int i = 0; i < random.Length; i++)
        {
            txt_Summay.text += random[i].name + ":   " + random[i].resultNum + "       " + random[i].dropNum +
                "\n";
        }

        txt_Summay.text += "总计： " + summayrNum.ToString() + "      " + summayrDrop.ToString();
    }

    [SkipRename]
    public void BttnClick_Reset()
    {
        txt_crrtResult.text = string.Empty;
        txt_Summay.text = string.Empty;
        summayrNum = 0;
        summayrDrop = 0;

        // The counts live on the shared RandomTestBase objects, so they are zeroed here along with
        // the local totals.
        for (int i = 0; i < random.Length; i++)
        {
            random[i].resultNum = 0;
            random[i].dropNum = 0;
        }
    }
}
