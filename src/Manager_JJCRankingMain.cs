/*
 * Sends the player's arena sign-up, ticket use, result upload and ranking-list requests to the
 * single ranking URL in ServerSingleton, and sorts ranking lists on the client. Each public Serve_
 * method first looks up the tier id for the chosen rank type in PlayerGameDataSingleton. The
 * upload method also looks up a played count. The Serve_ method then starts a coroutine that joins
 * the fields with '|', encrypts them into one form field, posts the form and passes the reply to a
 * virtual On handler. The base handlers only report success or failure to the registered panel, so
 * a subclass must override them to use the decoded data. SortRanking builds entries from a
 * returned list, and DoSort orders them and records the player's own rank.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Manager_JJCRankingMain : MonoBehaviour
{
    public GameObject tips_NetworkUnstable;

    /// <summary>
    /// Receives every success and failure callback. Each handler checks it for null, so requests
    /// can finish safely before any panel has registered.
    /// </summary>
    public UIPanel_Ranking_JJC panel;

    /// <summary>
    /// Unlike the other requests, the upload request is kept in a field so that
    /// Serve_ReuploadMyResult can dispose of it before it starts a new one.
    /// </summary>
    private WWW wwwUpload;

    /// <summary>
    /// Handle returned by StartCoroutine for the latest upload, used to stop that upload before a
    /// re-upload.
    /// </summary>
    private Coroutine uploadRoutine;

    /// <summary>
    /// Sets the single panel that receives callbacks; a later call replaces the earlier panel.
    /// </summary>
    public void OnPanelRegister(UIPanel_Ranking_JJC p)
    {
        this.panel = p;
    }

    /// <summary>
    /// For the four known rank types, the tierid argument is ignored and replaced by the tierId of
    /// the matching "last" ranking record, or 0 when that record is null. For any other type, the
    /// argument is sent as given and defaults to 1.
    /// </summary>
    public void Serve_RegistThisMatch(int type, int tierid = 1)
    {
        if (type == (int)RankingSingleton.RankType.JJC_1v2)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_lastjjc1v2Ranking==null?0:PlayerGameDataSingleton.antiplayergamedata_lastjjc1v2Ranking.tierId;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_2v2)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking == null ? 0 : PlayerGameDataSingleton.antiplayergamedata_lastjjc2v2Ranking.tierId;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_BOSS)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking == null ? 0 : PlayerGameDataSingleton.antiplayergamedata_lastjjcBossRanking.tierId;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_1v1)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_lastjjc1v1Ranking == null ? 0 : PlayerGameDataSingleton.antiplayergamedata_lastjjc1v1Ranking.tierId;
        }

        StartCoroutine(this.RegistThisMatch(type, tierid));
    }
    /// <summary>
    /// Posts a sign-up request and routes the reply to one of three handlers, or to none.
    /// </summary>
    IEnumerator RegistThisMatch(int type, int tierid)
    {
        WWWForm form = new WWWForm();

        // Uses the stored password as the key and falls back to the device ID when the password is
        // null or empty.
        string curKey = string.IsNullOrEmpty(PlayerSingleton.player_PSW)==true?PlayerSingleton.player_DeviceID:PlayerSingleton.player_PSW;
        // The check code is built from the UID and that key and is sent as its own field.
        string keyCode = IOHelper.GetMdMdCode(PlayerSingleton.player_UID.ToString(), curKey);
        
        string encodeUid = IOHelper.EncryptSendContent(PlayerSingleton.player_UID.ToString());
        // The field order sent is: encrypted UID, type, tier, check code, avatar id.
        string content = encodeUid + "|" + type + "|" + tierid + "|" + keyCode + "|" + PlayerSingleton.pPlayerBase.avatarid;
        content = IOHelper.EncryptContent_E(content);
        form.AddField("signup", content);
        cc.error("提交报名:" + encodeUid);
        WWW www = new WWW(ServerSingleton.url_jjcRankList, form);
        // Suspends the coroutine until the request completes.
        yield return www;
        cc.error("成功报名:" + www.text);

        // Any transport error goes to the failure handler, and no part of the reply is read.
        if (www.error != null)
        {
            OnRegistThisMatchFailed();
            yield return null;
        }
        else
        {
            // The exact reply "000" is compared before decoding and is reported to the panel as a
            // stopped sign-up.
            if (www.text == "000")
            {
                OnRegistStoped();
            }
            else if (string.IsNullOrEmpty(www.text) || www.text == "-1" || www.text == "KKKK")
            {
                // An empty reply, "-1" or "KKKK" ends the coroutine silently, so the panel gets
                // neither a success nor a failure callback.
                yield return null;
            }
            else
            {
                // Any other reply is decoded and split on '|'. The first field is passed as a
                // string and the next two are parsed as ints. If there are fewer than three
                // fields, or either number is not numeric, an exception ends the coroutine before
                // any callback.
                string result = IOHelper.deCodeContent_E(www.text);
                string[] arr = result.Split("|".ToCharArray());

                OnRegistThisMatch(arr[0], int.Parse(arr[1]), int.Parse(arr[2]), type);
            }
        }
    }
    /// <summary>
    /// Uses the current ranking records, not the "last" ones that Serve_RegistThisMatch reads. A
    /// null record sends tier 0.
    /// </summary>
    public void Serve_UseATicket(int type, int tierid = 1)
    {

        if (type == (int)RankingSingleton.RankType.JJC_1v2)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_2v2)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_BOSS)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_1v1)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId;
        }
        StartCoroutine(this.UseATicket(type, tierid));
    }
    /// <summary>
    /// Posts a start-match request with the encrypted UID, type and tier.
    /// </summary>
    IEnumerator UseATicket(int type, int tierid)
    {
        WWWForm form = new WWWForm();

        string encodeUid = IOHelper.EncryptSendContent(PlayerSingleton.player_UID.ToString());
        string content = encodeUid + "|" + type + "|" + tierid;
        content = IOHelper.EncryptContent_E(content);
        form.AddField("startMatch", content);

        WWW www = new WWW(ServerSingleton.url_jjcRankList, form);
        yield return www;
        if (www.error != null)
        {
            OnUseATicketFailed();
            yield return null;
        }
        else
        {
            // An empty reply, "0", "-1" or "KKKK" fires no callback.
            if (string.IsNullOrEmpty(www.text) || www.text == "0" || www.text == "-1" || www.text == "KKKK")
            {
                // On "-1", the current record for the type is cleared and sign-up starts again.
                // Serve_RegistThisMatch reads the "last" record, so the tier it sends does not
                // depend on the record just cleared.
                if (www.text == "-1")
                {
                    if (type == (int)RankingSingleton.RankType.JJC_1v2)
                    {
                        PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking = null;
                    }
                    else if (type == (int)RankingSingleton.RankType.JJC_2v2)
                    {
                        PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking = null;
                    }
                    else if (type == (int)RankingSingleton.RankType.JJC_BOSS)
                    {
                        PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking = null;
                    }
                    else if (type == (int)RankingSingleton.RankType.JJC_1v1)
                    {
                        PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking = null;
                    }
                    Serve_RegistThisMatch(type);
                }
                yield return null;
            }
            else
            {
                // The decoded reply must be a single integer. It is stored as num only when the
                // record for the type exists, and OnUseATicket fires in either case.
                string result = IOHelper.deCodeContent_E(www.text);
                if (type == (int)RankingSingleton.RankType.JJC_1v2)
                {
                    if (PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking != null) PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.num = int.Parse(result);
                }
                else if (type == (int)RankingSingleton.RankType.JJC_2v2)
                {
                    if (PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking != null) PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.num = int.Parse(result);
                }
                else if (type == (int)RankingSingleton.RankType.JJC_BOSS)
                {
                    if (PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking != null) PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.num = int.Parse(result);
                }
                else if (type == (int)RankingSingleton.RankType.JJC_1v1)
                {
                    if (PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking != null) PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.num = int.Parse(result);
                }
                OnUseATicket();
            }
        }
    }

    /// <summary>
    /// Cancels the pending upload and sends the same result again. The previous upload must have
    /// run at least once, because wwwUpload is disposed without a check.
    /// </summary>
    public void Serve_ReuploadMyResult(int type, int win, int lose, int tie, int kill, int death, int suicide, int tierid = 1)
    {

        if (uploadRoutine != null) StopCoroutine(uploadRoutine);
        wwwUpload.Dispose();
        Serve_UploadMyResult(type, win, lose, tie, kill, death, suicide, tierid);
    }
    /// <summary>
    /// The played count comes from the stored record, not from the win and lose arguments. For
    /// example, a stored record with win 5 and lose 3 sends playnum 8, and a null record sends 0
    /// for both tier and playnum. The conditional operator binds more loosely than +, so the whole
    /// sum belongs to the non-null branch.
    /// </summary>
    public void Serve_UploadMyResult(int type, int win, int lose, int tie, int kill, int death, int suicide, int tierid = 1)
    {
        int playnum = 0;
        if (type == (int)RankingSingleton.RankType.JJC_1v2)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId;
            playnum = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.win+(int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.lose;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_2v2)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId;
            playnum = PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.win+(int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.lose;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_BOSS)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId;
            playnum = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.win+(int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.lose;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_1v1)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId;
            playnum = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.win+(int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.lose;
        }
        // The handle is saved so that Serve_ReuploadMyResult can stop this coroutine.
        uploadRoutine = StartCoroutine(this.UploadMyResult(type, tierid, win, lose, tie, kill, death, suicide,playnum));
    }
    IEnumerator UploadMyResult(int type, int tierid, int win, int lose, int tie, int kill, int death, int suicide,int playnum)
    {

        WWWForm form = new WWWForm();
        string encodeUid = IOHelper.EncryptSendContent(PlayerSingleton.player_UID.ToString());
        // Ten fields in a fixed order: UID, type, tier, win, lose, tie, kill, death, suicide,
        // playnum.
        string content = encodeUid + "|" + type + "|" + tierid + "|" + win + "|" + lose + "|" + tie + "|" + kill + "|" + death + "|" + suicide+"|"+playnum;
        // Here both the UID and the whole content go through EncryptSendContent, unlike the other
        // requests, which wrap the content with EncryptContent_E. The reply likewise goes through
        // deCodeContent rather than deCodeContent_E.
        content = IOHelper.EncryptSendContent(content);
        form.AddField("uprankinfo", content);
        // Assigned to the field rather than a local, so a re-upload can dispose of it while it is
        // still pending.
        wwwUpload = new WWW(ServerSingleton.url_jjcRankList, form);
        yield return wwwUpload;
        if (wwwUpload.error != null)
        {
            OnUploadMyResultFailed();
            yield return null;
        }
        else
        {
            // The same four replies fire no callback. On "-1", the record for the type is cleared,
            // but unlike the ticket request no new sign-up is started.
            if (string.IsNullOrEmpty(wwwUpload.text) || wwwUpload.text == "0" || wwwUpload.text == "-1" || wwwUpload.text == "KKKK")
            {
                if (wwwUpload.text == "-1")
                {
                    if (type == (int)RankingSingleton.RankType.JJC_1v2)
                    {
                        PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking = null;
                    }
                    else if (type == (int)RankingSingleton.RankType.JJC_2v2)
                    {
                        PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking = null;
                    }
                    else if (type == (int)RankingSingleton.RankType.JJC_BOSS)
                    {
                        PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking = null;
                    }
                    else if (type == (int)RankingSingleton.RankType.JJC_1v1)
                    {
                        PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking = null;
                    }
                }
                yield return null;
            }
            else
            {
                // The decoded text is passed through unparsed; the base handler ignores it.
                string result = IOHelper.deCodeContent(wwwUpload.text);
                OnUploadMyResult(result, type);
            }
        }
    }

    /// <summary>
    /// Reads the tier from the current ranking record for the type, as Serve_UseATicket does.
    /// </summary>
    public void Serve_GetRankingList(int type, int tierid = 1)
    {
        if (type == (int)RankingSingleton.RankType.JJC_1v2)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.tierId;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_2v2)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.tierId;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_BOSS)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.tierId;
        }
        else if (type == (int)RankingSingleton.RankType.JJC_1v1)
        {
            tierid = PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking == null ? 0 : (int)PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.tierId;
        }
        StartCoroutine(this.GetRankingList(type, tierid));
    }
    /// <summary>
    /// Requests the ranking list for the type and tier.
    /// </summary>
    IEnumerator GetRankingList(int type, int tierid)
    {
        WWWForm form = new WWWForm();
        string encodeUid = IOHelper.EncryptSendContent(PlayerSingleton.player_UID.ToString());
        string content = encodeUid + "|" + type + "|" + tierid;
        content = IOHelper.EncryptContent_E(content);
        form.AddField("getrankinfo", content);
        WWW www = new WWW(ServerSingleton.url_jjcRankList, form);
        yield return www;
        if (www.error != null)
        {
            OnGetRankingListFailed();
            yield return null;
        }
        else
        {
            // "-1" is not in this set, unlike the other requests, so it is passed on to decoding.
            if (string.IsNullOrEmpty(www.text) || www.text == "0" || www.text == "KKKK")
            {
                // A "0" reply empties the cached ranking for the type and then calls its
                // SetAntiRanking method. The checks are separate ifs, but at most one can match a
                // given type.
                if (www.text == "0")
                {
                    if (type == (int)RankingSingleton.RankType.JJC_1v2)
                    {
                        RankingSingleton.antiRanking_JJC1v2 = null;
                        RankingSingleton.SetAntiRankingJJC1v2();
                    }
                    if (type == (int)RankingSingleton.RankType.JJC_2v2)
                    {
                        RankingSingleton.antiRanking_JJC2v2 = null;
                        RankingSingleton.SetAntiRankingJJC2v2();
                    }
                    if (type == (int)RankingSingleton.RankType.JJC_BOSS)
                    {
                        RankingSingleton.antiRanking_JJCBoss = null;
                        RankingSingleton.SetAntiRankingJJCBoss();
                    }
                    if (type == (int)RankingSingleton.RankType.JJC_1v1)
                    {
                        RankingSingleton.antiRanking_JJC1v1 = null;
                        RankingSingleton.SetAntiRankingJJC1v1();
                    }
                }
                yield return null;
            }
            else
            {
                // The decoded list text is given to the handler as a string; parsing is left to
                // overrides.
                string result = IOHelper.deCodeContent(www.text);
                OnGetRankingList(result, type);
            }
        }
    }

    /// <summary>
    /// The base version ignores the parsed tier, max tier, ticket count and type and only signals
    /// success.
    /// </summary>
    public virtual void OnRegistThisMatch( string m_tier, int maxtier,int maxticket, int type)
    {
        if (this.panel != null)
        {
            this.panel.RegistThisMatchSuccess();
        }
    }
    /// <summary>
    /// Called only on a transport error, not on the silent replies.
    /// </summary>
    public virtual void OnRegistThisMatchFailed()
    {
        if (this.panel != null)
        {
            this.panel.RegistThisMatchFailed();
        }

    }
    /// <summary>
    /// Reached only through the "000" sign-up reply.
    /// </summary>
    public virtual void OnRegistStoped()
    {
        if (this.panel != null)
        {
            this.panel.RegistStoped();
        }
    }
    /// <summary>
    /// Fires after the ticket reply is decoded, whether or not num was stored.
    /// </summary>
    public virtual void OnUseATicket()
    {
        if (this.panel != null)
        {
            this.panel.UseATicketSuccess();
        }
    }
    public virtual void OnUseATicketFailed()
    {
        if (this.panel != null)
        {
            this.panel.UseATicketFailed();
        }
    }

    /// <summary>
    /// The decoded result and type are available to overrides; the base version only signals
    /// success.
    /// </summary>
    public virtual void OnUploadMyResult(string result, int type)
    {
        if (this.panel != null)
        {
            this.panel.UploadResultSuccess();
        }
    }
    /// <summary>
    /// Called only when the upload request reports a transport error.
    /// </summary>
    public virtual void OnUploadMyResultFailed()
    {
        if (this.panel != null)
        {
            this.panel.UploadResultFailed();
        }
    }

    /// <summary>
    /// Overrides receive the decoded list text and can turn it into entries with SortRanking.
    /// </summary>
    public virtual void OnGetRankingList(string content, int type)
    {
        if (this.panel != null)
        {
            this.panel.GetRankingListSuccess();
        }
    }
    /// <summary>
    /// Called only on a transport error; an empty or "KKKK" reply does not reach it.
    /// </summary>
    public virtual void OnGetRankingListFailed()
    {
        if (this.panel != null)
        {
            this.panel.GetRankingListFailed();
        }
    }

    /// <summary>
    /// Converts string fields from the server into an ordered list. A null array returns null.
    /// Every numeric field goes through int.Parse, so one non-numeric value throws and no list is
    /// returned. The rankid set here is only the input position; DoSort replaces it.
    /// </summary>
    public AntiJJCRankingBase SortRanking(RankingPlayerBase[] ranklist, int type)
    {
        if (ranklist == null)
        {
            return null;
        }
        AntiJJCRankingBase antiranklist = new AntiJJCRankingBase();

        antiranklist.list = new List<AntiRankingPlayerBase>();

        for (int i = 0; i < ranklist.Length; i++)
        {
            // Score is win × 3 + lose, so win 4 and lose 2 gives 14. For the boss type, the score
            // is the kill count instead.
            int score = int.Parse(ranklist[i].win) * 3 + int.Parse(ranklist[i].lose);
            if(type==(int)RankingSingleton.RankType.JJC_BOSS){
                score = int.Parse(ranklist[i].kill);
                }
            
            antiranklist.list.Add(new AntiRankingPlayerBase
            {
                rankid = (i + 1),
                uid = int.Parse(ranklist[i].uid),
                uun = ranklist[i].uun,
                aid = int.Parse(ranklist[i].aid),
                win = int.Parse(ranklist[i].win),
                lose = int.Parse(ranklist[i].lose),
                tie = int.Parse(ranklist[i].tie),
                kill = int.Parse(ranklist[i].kill),
                death = int.Parse(ranklist[i].death),
                suicide = int.Parse(ranklist[i].suicide),
                num = int.Parse(ranklist[i].num),
                score = score,
                ply = int.Parse(ranklist[i].ply)
            });
        }
        return DoSort(antiranklist, type);
    }
    /// <summary>
    /// Same conversion for entries that are already typed. There is no null check, so the caller
    /// must pass an array. New entries are created, so the input array is not reordered.
    /// </summary>
    public AntiJJCRankingBase SortRanking(AntiRankingPlayerBase[] ranklist, int type)
    {
        AntiJJCRankingBase antiranklist = new AntiJJCRankingBase();

        antiranklist.list = new List<AntiRankingPlayerBase>();

        for (int i = 0; i < ranklist.Length; i++)
        {
			// Same score rule as the string overload: three per win plus one per loss, or kills
			// for the boss type.
			int score = 	ranklist[i].win * 3 + ranklist[i].lose;
			if(type==(int)RankingSingleton.RankType.JJC_BOSS){
				score = ranklist[i].kill;
			}
            antiranklist.list.Add(new AntiRankingPlayerBase
            {
                rankid = (i + 1),
                uid = ranklist[i].uid,
                uun = ranklist[i].uun,
                aid = ranklist[i].aid,
                win = ranklist[i].win,
                lose = ranklist[i].lose,
                tie = ranklist[i].tie,
                kill = ranklist[i].kill,
                death = ranklist[i].death,
                suicide = ranklist[i].suicide,
                num = ranklist[i].num,
                ply = ranklist[i].ply,
                score = score
            });
        }
        return DoSort(antiranklist, type);
    }
    /// <summary>
    /// Three bubble-sort passes run from the least to the most important key. Bubble sort only
    /// swaps strictly unequal neighbours, so each pass keeps the order of ties from the previous
    /// pass. The result is sorted by score descending, then kills descending, then death plus
    /// suicide ascending.
    /// </summary>
    AntiJJCRankingBase DoSort(AntiJJCRankingBase antiranklist, int type)
    {
        // First pass: fewer deaths plus suicides come first.
        for (int i = antiranklist.list.Count - 1; i > 0; i--)
        {
            for (int j = 0; j < i; j++)
            {
                if (antiranklist.list[j].death + antiranklist.list[j].suicide > antiranklist.list[j + 1].death + antiranklist.list[j + 1].suicide)
                {
                    AntiRankingPlayerBase temp = antiranklist.list[j + 1];
                    antiranklist.list[j + 1] = antiranklist.list[j];
                    antiranklist.list[j] = temp;
                }
            }
        }
        // Second pass: more kills come first, and equal kills keep the order from the first pass.
        for (int i = antiranklist.list.Count - 1; i > 0; i--)
        {
            for (int j = 0; j < i; j++)
            {
                if (antiranklist.list[j].kill < antiranklist.list[j + 1].kill)
                {
                    AntiRankingPlayerBase temp = antiranklist.list[j + 1];
                    antiranklist.list[j + 1] = antiranklist.list[j];
                    antiranklist.list[j] = temp;
                }
            }
        }
        // Final pass: higher score comes first. For example, two entries with score 14 and 5
        // kills, one with 3 deaths and one with 1, end with the 1-death entry ahead.
        for (int i = antiranklist.list.Count - 1; i > 0; i--)
        {
            for (int j = 0; j < i; j++)
            {
                if (antiranklist.list[j].score < antiranklist.list[j + 1].score)
                {
                    AntiRankingPlayerBase temp = antiranklist.list[j + 1];
                    antiranklist.list[j + 1] = antiranklist.list[j];
                    antiranklist.list[j] = temp;
                }
            }
        }
        // Rank ids are renumbered from 1 in the final order.
        for (int i = 0; i < antiranklist.list.Count; i++)
        {
            antiranklist.list[i].rankid = (i + 1);
            // When the player's own UID appears in the list, its rank is written to the current
            // record for the type. That record must be non-null, or the write throws.
            if (antiranklist.list[i].uid == PlayerSingleton.player_UID)
            {
                if (type == (int)RankingSingleton.RankType.JJC_1v2)
                {
                    PlayerGameDataSingleton.antiplayergamedata_jjc1v2Ranking.rkid = antiranklist.list[i].rankid;
                }
                else if (type == (int)RankingSingleton.RankType.JJC_2v2)
                {
                    PlayerGameDataSingleton.antiplayergamedata_jjc2v2Ranking.rkid = antiranklist.list[i].rankid;
                }
                else if (type == (int)RankingSingleton.RankType.JJC_BOSS)
                {
                    PlayerGameDataSingleton.antiplayergamedata_jjcBossRanking.rkid = antiranklist.list[i].rankid;
                }
                else if (type == (int)RankingSingleton.RankType.JJC_1v1)
                {
                    PlayerGameDataSingleton.antiplayergamedata_jjc1v1Ranking.rkid = antiranklist.list[i].rankid;
                }
            }
        }
        // The same object that was passed in is returned, now sorted in place.
        return antiranklist;
    }
}
