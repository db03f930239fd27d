/*
 * Fills the post-match cup result panel and settles the player's cup tie and star count from
 * shared singletons. Initial reads the battle result from PUNSingleton and fills the score texts.
 * It then either stops while settlement is Pending, or takes one case: demotion on negative stars,
 * already at the last tie, promotion past Upgrade_StarNum, or no change. Demotion and promotion
 * write the new tie and stars back into PlayerSingleton.antiplayerbasedata, and the star row and
 * effects are drawn from the settled values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ApexLiveFootball;

public class UIPanel_CupChange : MonoBehaviour
{
    public GameObject CupIcon_UP;
    public GameObject CupIcon_Down;

    public Image img_CupIcon_B;
    public Image img_CupIcon_UP;
    public Image img_CupIcon_Down;

    public Text txt_Title;

    public Text txt_CrrtCupTie;

    public GameObject panel_BraverScore;
    public Text txt_CrrtBraveScore;
    public Text txt_MaxBraveScore;
    public Text txt_BraveScore;
    public Text txt_HangScore;
    public Text txt_ContinueWinScore;
    public Text txt_RankScore;
    public Text txt_LoserScore;

    public GameObject panel_Stars;
    public GameObject[] stars;

    public GameObject vfx_AddStar;
    public GameObject vfx_LoseStar;

    bool b_up;


    public void Initial(CC_GameManager gamemanager)
    {
        // Both arrow icons and both effects start hidden, and only the branch that applies turns
        // one on.
        CupIcon_UP.gameObject.SetActive(false);
        CupIcon_Down.gameObject.SetActive(false);

        vfx_AddStar.SetActive(false);
        vfx_LoseStar.SetActive(false);

        // The brave score breakdown is shown only for Cup_3v3 matches once sttlmtch is Finish.
        panel_BraverScore.SetActive((PUNSingleton.selectedGamePlay.battlenameType == BattleNameType.Cup_3v3)
            && (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == SettlementMatchState.Finish));
        txt_CrrtBraveScore.text = PlayerSingleton.antiplayerbasedata.crrtcup.ToString();

        // Guards the index, so a tie past the end of cupTies leaves the max score text unchanged.
        if (PlayerSingleton.antiplayerbasedata.crrtcuptie <= gamemanager.cupTies.Length - 1)
        {
            txt_MaxBraveScore.text = gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].MaxBraveScore.ToString();
        }
        txt_BraveScore.text = "+" + PUNSingleton.crrtBattleResult.braverScoreInfo.braverScore.ToString();
        txt_HangScore.text = "+" + PUNSingleton.crrtBattleResult.braverScoreInfo.hangScore.ToString();
        txt_ContinueWinScore.text = "+" + PUNSingleton.crrtBattleResult.braverScoreInfo.continueWinScore.ToString();
        txt_RankScore.text = "+" + PUNSingleton.crrtBattleResult.braverScoreInfo.randScore.ToString();
        txt_LoserScore.text = "+" + PUNSingleton.crrtBattleResult.braverScoreInfo.loseRewardScore.ToString();

        if (PUNSingleton.crrtBattleResult.win)
        {
            txt_Title.text = StrUtil.GetText(FileType.Common, "本场胜利");
        }
        else
        {
            txt_Title.text = StrUtil.GetText(FileType.Common, "本场失败");
        }


        //定级赛时

        if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.sttlmtch == SettlementMatchState.Pending)
        {
            // While sttlmtch is Pending, no stars or tie change are shown, and the early return
            // leaves the stored tie and stars untouched.
            panel_Stars.SetActive(false);
            txt_CrrtCupTie.text = StrUtil.GetText(FileType.Common, "定级赛");
            return;
        }
        else
        {
            //判断是否星数小于0则降杯
            if (PlayerSingleton.antiplayerbasedata.crrtstar < 0)
            {
                // A negative count is tested first, so it demotes even from the last tie. For
                // example, tie 3 with -1 stars becomes tie 2 holding cupTies[2].Upgrade_StarNum
                // stars, with tie 3's icon as the before image and tie 2's icon on the down arrow.
                if (PlayerSingleton.antiplayerbasedata.crrtcuptie >= 1)
                {
                    PlayerSingleton.antiplayerbasedata.crrtcuptie--;
                    PlayerSingleton.antiplayerbasedata.crrtstar = gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].Upgrade_StarNum;
                    img_CupIcon_B.sprite = gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie + 1].CupIcon;
                    img_CupIcon_Down.sprite = gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].CupIcon;
                    CupIcon_Down.gameObject.SetActive(true);
                }
                else
                {
                    // At tie 0 there is nothing lower, so the count is clamped to 0.
                    CupIcon_Down.gameObject.SetActive(false);
                    PlayerSingleton.antiplayerbasedata.crrtstar = 0;
                }

                txt_Title.text = StrUtil.GetText(FileType.Common, "您已降杯至");
                txt_CrrtCupTie.text = StrUtil.GetText(FileType.Common, gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].CupTieName.ToString());
                if (ServerSingleton.b_useRabbitMQ)
                {
                    // Sent only in the demotion and promotion branches, after the new tie and
                    // stars are stored, and only when b_useRabbitMQ is set.
                    gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, false, false, true, false, false, false, false, false,
                        true, false, false, false, false, false, false, false, false, false, false, false, false, false);
                }

            }
            else if (PlayerSingleton.antiplayerbasedata.crrtcuptie >= gamemanager.cupTies.Length - 1)
            {
                // At or past the last tie no promotion is possible, so the star panel is hidden
                // and the last tie's name and icon are shown.
                panel_Stars.SetActive(false);
                txt_CrrtCupTie.text = StrUtil.GetText(FileType.Common, gamemanager.cupTies[gamemanager.cupTies.Length - 1].CupTieName.ToString());
                img_CupIcon_B.sprite = gamemanager.cupTies[gamemanager.cupTies.Length - 1].CupIcon;
            }
            //判断是否杯赛升级
            else if (PlayerSingleton.antiplayerbasedata.crrtstar > gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].Upgrade_StarNum)
            {
                // Promotion needs strictly more stars than Upgrade_StarNum. With 3 required, 4
                // stars moves tie 1 to tie 2 and resets the stars to 1.
                PlayerSingleton.antiplayerbasedata.crrtcuptie++;
                txt_Title.text = StrUtil.GetText(FileType.Common, "恭喜您升至");
                txt_CrrtCupTie.text = StrUtil.GetText(FileType.Common, gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].CupTieName.ToString());
                img_CupIcon_B.sprite = gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie - 1].CupIcon;
                img_CupIcon_UP.sprite = gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].CupIcon;
                CupIcon_UP.gameObject.SetActive(true);

                // maxcuptier only ever rises, so it keeps the season's highest tie.
                if (PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier < PlayerSingleton.antiplayerbasedata.crrtcuptie)
                {
                    PlayerGameDataSingleton.antiplayergamedata_cupSeasonData.maxcuptier = PlayerSingleton.antiplayerbasedata.crrtcuptie;
                }
                PlayerSingleton.antiplayerbasedata.crrtstar = 1;
                if (ServerSingleton.b_useRabbitMQ)
                {
                    gamemanager.rabbitmqclientmanager.UpdateBaseInfo_NewData(null, false, false, false, true, false, false, false, false, false,
                        true, false, false, false, false, false, false, false, false, false, false, false, false, false);
                }
            }
            else
            {
                // No change: the current tie's name, icon and star row are shown.
                panel_Stars.SetActive(true);
                txt_CrrtCupTie.text = StrUtil.GetText(FileType.Common, gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].CupTieName.ToString());
                img_CupIcon_B.sprite = gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].CupIcon;
            }

            if (PlayerSingleton.antiplayerbasedata.crrtcuptie <= gamemanager.cupTies.Length - 1)
            {
                for (int i = 0; i < stars.Length; i++)
                {
                    // Slots are shown up to the tie's Upgrade_StarNum and lit up to the star
                    // count. With 3 required and 2 stars, slots 0 to 2 show and stars 0 and 1 are
                    // lit.
                    stars[i].transform.parent.gameObject.SetActive(i < gamemanager.cupTies[PlayerSingleton.antiplayerbasedata.crrtcuptie].Upgrade_StarNum);
                    stars[i].SetActive(i < PlayerSingleton.antiplayerbasedata.crrtstar);
                }
                // Keeps both effect indexes inside stars. By this point the star count is at least
                // 0.
                if (PlayerSingleton.antiplayerbasedata.crrtstar < stars.Length)
                {
                    if (PUNSingleton.crrtBattleResult.win && (PlayerSingleton.antiplayerbasedata.crrtstar >= 1))
                    {
                        vfx_AddStar.SetActive(true);
                        // A win places the gain effect on the newest lit star, at slot crrtstar -
                        // 1.
                        vfx_AddStar.transform.SetParent(stars[PlayerSingleton.antiplayerbasedata.crrtstar - 1].transform.parent);
                        vfx_AddStar.transform.localPosition = Vector3.zero;
                    }
                    else if (!PUNSingleton.crrtBattleResult.win && PlayerSingleton.antiplayerbasedata.crrtcuptie > 2)
                    {
                        vfx_LoseStar.SetActive(true);
                        // A loss places the loss effect on the first unlit slot, at index
                        // crrtstar.
                        vfx_LoseStar.transform.SetParent(stars[PlayerSingleton.antiplayerbasedata.crrtstar].transform.parent);
                        vfx_LoseStar.transform.localPosition = Vector3.zero;
                    }
                }
            }
        }

    }

    [Beebyte.Obfuscator.SkipRename]
    public void HideCupIconB()
    {
        // Hides only the before icon, leaving any up or down icon visible.
        img_CupIcon_B.gameObject.SetActive(false);
    }
}
