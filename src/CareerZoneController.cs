/*
 * Gates one zone of a level. Start collects the child NPC spawners, door triggers, flag handlers
 * and DamageManager objects, then hides the DamageManager objects and light walls. OnDoorOpen,
 * called by a door trigger or by a linked zone, raises the walls, swaps shown and hidden objects,
 * reveals NPCs, flags and DamageManager objects, destroys the doors and sets opened. While the
 * status is Fighting, Update waits until no child spawner has any npcBaseRoots left. For an opened
 * zone it then opens the related zone or lowers its own walls, runs the on-closed lists, shows the
 * finished guide step and clears opened.
 */
using UnityEngine;

public class CareerZoneController : MonoBehaviour {

    /// <summary>
    /// Optional; when unset, no guide step is shown. guidestep_onOpen is shown by OnDoorOpen and
    /// guidestep_onFinished by Update once the zone is cleared.
    /// </summary>
    public PlayerGuideBattleManager guidemanager;
    public battleGuideStep guidestep_onOpen;
    public battleGuideStep guidestep_onFinished;

    [SerializeField]
    [Header("----- 关联spawner，当前spawner所有敌人都死光了，出生关联spawner的npc")]
    public CareerZoneController relate_Zone;
    [SerializeField]
    [Header("----- 光墙")]
    public GameObject[] m_lightWall;
    public GameObject[] showObject;
    public GameObject[] showObject_OnClosed;
    public GameObject[] hideObject;
    public GameObject[] hideObject_OnClosed;
    public ParticleSystem m_smoke;

    private NPCSpawnerController[] m_npcspawners;
    private Career_FlagHandler[] m_flags;
    private DamageManager[] m_QiYouTong;
    private CareerZoneController_Door[] m_doors;

    public bool opened = false;
    void Start() { 
        
        //得到NPCSpawn,隐藏npc
        if (m_npcspawners == null || m_npcspawners.Length == 0 )
        {
            // GetComponentsInChildren without includeInactive skips inactive objects, so spawners,
            // doors, flags and DamageManager objects must be active at Start to be tracked.
            m_npcspawners = transform.GetComponentsInChildren<NPCSpawnerController>();
        }

        if (m_doors == null || m_doors.Length == 0)
        {
            m_doors = transform.GetComponentsInChildren<CareerZoneController_Door>();
        }

        if (m_flags == null || m_flags.Length == 0)
        {
            m_flags = transform.GetComponentsInChildren<Career_FlagHandler>();
        }

        if (m_QiYouTong == null || m_QiYouTong.Length == 0)
        {
            m_QiYouTong = transform.GetComponentsInChildren<DamageManager>();
        }

        if (m_QiYouTong != null)
        {
            for (int i = 0; i < m_QiYouTong.Length; ++i)
            {
                m_QiYouTong[i].gameObject.SetActive(false);
            }
        }

        if (m_smoke == null)
        {
            m_smoke = transform.GetComponentInChildren<ParticleSystem>();
        }

        //判断光墙
        if (m_lightWall != null)
        {
            for (int i = 0; i < m_lightWall.Length; i++)
            {
                if (m_lightWall[i] != null)
                {
                    // Walls start down; OnDoorOpen raises them, and Update or a linked zone lowers
                    // them again.
                    m_lightWall[i].gameObject.SetActive(false);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is checked outside the Fighting status, which PUNGamePlayManager.OnJoinedRoom
        // sets.
        if (PUNSingleton.multipleGameStatus == FightingGameStatus.Fighting && m_npcspawners != null)
        {
            //判断当前区域所有敌人死光？
            for (int i = 0; i < m_npcspawners.Length; ++i)
            {
                // Any spawner with a live root ends this frame's check. A null or empty list
                // counts as cleared, so a zone with no spawners clears on the first Fighting frame
                // after it opens.
                if (m_npcspawners[i].spawner.npcBaseRoots != null && m_npcspawners[i].spawner.npcBaseRoots.Count > 0)
                {
                    return;
                }
            }
            

            //怪物打完了，开启进入点
            if (opened)
            {
               //如果有连接的spawner，出生对方
                if (relate_Zone != null)
                {
                    // The related zone keeps its own walls if it has any, and its OnDoorOpen
                    // returns at once if it is already opened; this zone's walls are not lowered
                    // on this path.
                    relate_Zone.OnDoorOpen(m_lightWall);
                }
                else if (relate_Zone == null && m_lightWall != null)
                {
                    for (int i = 0; i < m_lightWall.Length; i++)
                    {
                        if (m_lightWall[i] != null)
                        {
                            m_lightWall[i].gameObject.SetActive(false);
                        }
                    }
                }

                if (showObject_OnClosed != null && showObject_OnClosed.Length > 0)
                {
                    for (int i = 0; i < showObject_OnClosed.Length; i++)
                    {
                        if (showObject_OnClosed[i] != null)
                        {
                            showObject_OnClosed[i].SetActive(true);
                        }
                    }
                }

                if (hideObject_OnClosed != null && hideObject_OnClosed.Length > 0)
                {
                    for (int i = 0; i < hideObject_OnClosed.Length; i++)
                    {
                        if (hideObject_OnClosed[i] != null)
                        {
                            hideObject_OnClosed[i].SetActive(false);
                        }
                    }
                }

                //出发wechatguidemanager，继续剧情
                if (guidemanager)
                {
                    guidemanager.Show(guidestep_onFinished);
                }

                // Clearing opened makes this block run once per opening and lets OnDoorOpen run
                // again if it is called.
                opened = false;
            }
        }

    }

    /// <summary>
    /// Door triggers pass null; a clearing zone passes its own light walls. Returns at once while
    /// opened, so repeated trigger entries do nothing.
    /// </summary>
    public void OnDoorOpen(GameObject[] lightwalls)
    {
        if (opened)
        {
            return;
        }

        // Walls passed in are adopted only when this zone has none of its own; a zone with walls
        // ignores the argument.
        if (m_lightWall == null || m_lightWall.Length == 0)
        {
            if (lightwalls != null)
            {
                m_lightWall = lightwalls;
            }
        }

        if (m_lightWall != null)
        {
            for (int i = 0; i < m_lightWall.Length; i++)
            {
                if (m_lightWall[i] != null)
                {
                    m_lightWall[i].gameObject.SetActive(true);
                }
            }
        }
        if (showObject != null && showObject.Length > 0)
        {
            for (int i = 0; i < showObject.Length; i++)
            {
                showObject[i].SetActive(true);
            }
        }
        if (hideObject != null && hideObject.Length > 0)
        {
            for (int i = 0; i < hideObject.Length; i++)
            {
                hideObject[i].SetActive(false);
            }
        }
        if (m_smoke != null)
        {
            // Stop ends emission; multiplying playbackSpeed by 3 makes particles already alive
            // finish sooner, and each opening multiplies it again.
            m_smoke.Stop();
            m_smoke.playbackSpeed *= 3;
        }

        if (m_npcspawners != null)
        {
            for (int i = 0; i < m_npcspawners.Length; ++i)
            {
                m_npcspawners[i].ShowNPCs();
            }
        }

        if (m_flags != null)
        {
            for (int i = 0; i < m_flags.Length; ++i)
            {
                m_flags[i].ShowFlagModelGrp();
            }
        }

        if (m_QiYouTong != null)
        {
            for (int i = 0; i < m_QiYouTong.Length; ++i)
            {
                m_QiYouTong[i].gameObject.SetActive(true);
            }
        }

        if (m_doors != null)
        {
            for (int i = 0; i < m_doors.Length; ++i)
            {
                // Destroying the doors removes their triggers; Unity defers the destruction until
                // the end of the frame.
                Destroy(m_doors[i].gameObject);
            }
        }

        //出发wechatguidemanager，继续剧情
        if (guidemanager)
        {
            guidemanager.Show(guidestep_onOpen);
        }
        opened = true;
    }
}
