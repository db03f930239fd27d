/*
 * Lists rooms that can be watched. On start and on each refresh, it destroys the row clones made
 * last time, reads Photon's room list, and clones a template row for every room whose custom
 * properties hold a non-null "tv" entry. Each clone is handed its RoomInfo to display.
 */
using UnityEngine;
using System.Collections.Generic;

using Photon;

public class UIMod_WatchBattle : PunBehaviour
{
    public GameObject roomitem;

    private RoomInfo[] roominfo;

    List<GameObject> roomlist;

    private void Start()
    {
        roomlist = new List<GameObject>();
        Initial();
    }
    [Beebyte.Obfuscator.SkipRename]
    public void BttnClick_Refresh()
    {
        Initial();
    }
    void Initial()
    {
        // Old clones are destroyed and the list emptied first, so repeated refreshes do not stack
        // duplicate rows.
        if (roomlist != null)
        {
            for (int i = 0; i < roomlist.Count; i++)
            {
                Destroy(roomlist[i]);
            }
            roomlist.Clear();
        }

        // GetRoomList returns the room list the client currently holds, so a refresh shows the
        // rooms as last received.
        roominfo = PhotonNetwork.GetRoomList();
        if (roominfo != null)
        {
            for (int i = 0; i < roominfo.Length; i++)
            {
                if (roominfo[i].customProperties["tv"] != null)
                {
                    GameObject roomitemclone = (GameObject)Instantiate(roomitem, roomitem.transform.position, roomitem.transform.rotation);
                    roomitemclone.transform.SetParent(roomitem.transform.parent);
                    roomitemclone.transform.localScale = Vector3.one;
                    roomitemclone.SetActive(true);

                    roomitemclone.GetComponent<UIItem_RoomInfo>().InitialRoom(roominfo[i]);

                    roomlist.Add(roomitemclone);
                }
            }
        }
    }
}
