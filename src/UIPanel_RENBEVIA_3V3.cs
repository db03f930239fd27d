using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Shows opponent slots only; list is filled lazily in Update once the play manager has players,
/// since they may not exist yet at Start.
/// </summary>
public class UIPanel_RENBEVIA_3V3 : MonoBehaviour {

    //내 팀원을 제외한 플레이어들의 정보를 표시
    [SerializeField]
    public List<MulitplePlayerFightingStatus> enemys;

    GamePlayManager gameplaymanager;
    CC_GameManager gamemanager;

    public UIPanel_RENBEVIA_3V3_HeroDeaths[] enemyStatus = new UIPanel_RENBEVIA_3V3_HeroDeaths[3];

    void Start () {
        gameplaymanager = (GamePlayManager)FindObjectOfType(typeof(GamePlayManager));
        gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));

        enemys = new List<MulitplePlayerFightingStatus>();
    }

    void Update () {
        if (gameplaymanager)
        {
            // Rebuilt every frame so enemies that spawn or leave later are reflected.
            if(enemys != null)
            {
                enemys.Clear();
                //적을 설정
                foreach (MulitplePlayerFightingStatus playerStatus in gameplaymanager.allPlayerList)
                {
                    if (playerStatus && playerStatus.transform.CompareTag("Enemy"))
                    {
                        enemys.Add(playerStatus);
                    }
                }
            }
        }

        if (enemys != null && enemys.Count > 0)
        {
            // Loops over the UI slots and indexes enemys by slot, up to the number of tagged enemies.
            for (var i = 0; i < enemyStatus.Length && i < enemys.Count; i++)
            {
                //캐릭터 이미지 설정
                enemyStatus[i].img_Avatar.sprite = gamemanager.characters[gamemanager.CharacterIndex_To_ListIndex(enemys[i].playerstatus.Obm_heroId)]._characterBase.Avatar;

                //캐릭터 생명 감소 설정
                if (enemys[i].playerstatus.Obm_Deaths < 3)
                {
                    // Remaining lives = 3 - deaths; e.g. 1 death shows "2".
                    enemyStatus[i].txt_LifeNum.text = (3 - enemys[i].playerstatus.Obm_Deaths).ToString();
                }
                else
                {
                    //UIpanel에 적이 죽은 이미지 넣기
                    enemyStatus[i].show.SetActive(true);
                    enemyStatus[i].hide.SetActive(false);
                }
            }
        }
    }
}
