/*
 * Fills one row of an arena ranking. SetData uses the game manager to map the row's rank to a tier
 * and show the matching background. It also marks the local player's own row and writes the rank,
 * name, avatar, score, win/lose tally and kill/death tally.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class RankingJJCSlotCellView : EnhancedScrollerCellView
{
    public GameObject background_IsMe;
    public Text txt_PlayerName;
    public Image img_PlayerAvatar;
    public Text txt_RankId;
    public Text txt_Num;
    public Text txt_WinLose;
    public Text txt_KillDeath;
    public Image[] img_Background;
    public void SetData(int index, AntiRankingPlayerBase rank, int maxnum, JJCType type, CC_GameManager gamemanager)
    {
        // The rank is the one-based row number (index + 1); it becomes a list position and then a
        // tier index for the given type.
        var listpos = gamemanager.JJCRankId_To_ListPosition(index + 1, maxnum);
        var tierindex = gamemanager.JJCRankId_To_TierIndex(type, listpos);
        // Only the background whose index equals tierindex is shown; a tier outside the array
        // leaves every background hidden.
        for (var i = 0; i < img_Background.Length; i++)
        {
            if (i == tierindex)
                img_Background[i].gameObject.SetActive(true);
            else
                img_Background[i].gameObject.SetActive(false);
        }


        background_IsMe.SetActive(rank.uid == PlayerSingleton.player_UID);
        txt_RankId.text = (index + 1).ToString();
        // When the player has no nickname, the uid is shown instead.
        txt_PlayerName.text = string.IsNullOrEmpty(rank.uun)? rank.uid.ToString():rank.uun;
        // The character id is aid divided by 100 with integer division, e.g. aid 100101 gives
        // 1001.
        var _charIndex = gamemanager.CharacterIndex_To_ListIndex(rank.aid / 100);
        // If either lookup returns -1, the avatar sprite is left as it was.
        if (_charIndex != -1)
        {
            var _outlookIndex = gamemanager.OutlookIndex_To_ListIndex(rank.aid / 100, rank.aid);
            if (_outlookIndex != -1)
            {
                img_PlayerAvatar.sprite = gamemanager.characters[_charIndex]._characterOutlook[_outlookIndex].Avatar;
            }
        }

        txt_Num.text = rank.score.ToString();
        txt_WinLose.text = rank.win + "|" + rank.lose;
        // Suicides count as deaths, e.g. 5 kills, 3 deaths and 1 suicide display as "5|4".
        txt_KillDeath.text = rank.kill + "|" + (rank.death + rank.suicide);
    }
}
