/*
 * Supplies empty overridable hooks that subclasses fill in to react when fetching all friend data
 * or a single friend's data succeeds or fails.
 */
using UnityEngine;

public class GetFriendDataBase : MonoBehaviour
{

    virtual public void OnGetAllFriendDataComplete() { }
    virtual public void OnGetAllFriendDataFailed() { }

    virtual public void OnGetSingleFriendDataComplete(int index) { }
    virtual public void OnGetSingleFriendDataFailed() { }
}
