/*
 * Holds pool settings from the Inspector and, when InitialGamemanager is called, hands them to the
 * given game manager and to global GamePlaySingleton switches.
 */
using UnityEngine;

public class List_ObjectPoolManager : MonoBehaviour {
    #region 对象池数量数据
    public PoolBase[] pools_Career;
    public PoolBase pools_CareerShared;
    public PoolBase[] pools_RENBEVIA;
    #endregion

    #region 状态开关
    public bool b_enableSpawnPool = true;
    public bool b_EnableObjectPoolOnCareer = true;
    #endregion

    public void InitialGamemanager(CC_GameManager gamemanager)
    {

        // The game manager now points at these same PoolBase objects, not separate ones.
        gamemanager.pools_Career = this.pools_Career;
        gamemanager.pools_CareerShared = this.pools_CareerShared;
        GamePlaySingleton.b_EnableObjectPoolOnCareer = this.b_EnableObjectPoolOnCareer;
        GamePlaySingleton.b_enableSpawnPool = this.b_enableSpawnPool;
    }
}
