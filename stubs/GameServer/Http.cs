// Stand-in for the game server: the HTTP scripts (url_account, url_baseinfo, url_addFriend, url_activity,
// url_publicmessage, url_publictrigger, url_privatemessage, url_sendValidationCodeToEmail, url_jjcRankList,
// Easy Save's web files on url_saveAndLoad / url_publicSystemMessage / url_privateSystemMessage, and the world
// ranking files GET url_rankList + "R<from>-<to>.txt", the one request told apart by its path).
// A request is told apart by its form field (one a request, as ServerConnectManager sends it), not by
// its path, so any script name the client's settings use reaches the same handlers. Values are "|"-joined
// parts encoded with Codec (the client's IOHelper); answers are those the client's callers compare with.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public class Http
	{
		/// <summary>Arena (jjc) tickets a registration gives.</summary>
		const int MaxTickets = 10;

		readonly Store store;
		readonly HttpListener listener = new HttpListener();

		public Http(Store store, int port)
		{
			this.store = store;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			listener.BeginGetContext(OnContext, null);
		}

		void OnContext(IAsyncResult ar)
		{
			HttpListenerContext ctx = listener.EndGetContext(ar);
			listener.BeginGetContext(OnContext, null);
			int status = 200;
			string reply;
			try
			{
				string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
				NameValueCollection form = HttpUtility.ParseQueryString(body);
				lock (store)
				{
					string path = ctx.Request.Url.AbsolutePath;
					if (ctx.Request.HttpMethod == "GET" && path.StartsWith("/ranking/") && path.EndsWith(".txt"))
						reply = Ranking(path.Substring("/ranking/".Length), ref status);
					else if (form["mode"] != null)
						reply = EasySave(ctx.Request.QueryString["webfilename"] + "|" + ctx.Request.QueryString["tag"], form, ref status);
					else
						reply = Answer(form);
					store.Save();
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("http: " + e);
				status = 500;
				reply = string.Empty;
			}
			Console.WriteLine("http " + ctx.Request.Url.PathAndQuery + " -> " + status + " " + reply);
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			ctx.Response.StatusCode = status;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}

		/// <summary>ES2Web: mode=download gives the text stored under file and tag ("05" when none), mode=upload stores form data.</summary>
		string EasySave(string file, NameValueCollection form, ref int status)
		{
			if (form["mode"] == "upload")
			{
				store.files[file] = form["data"] ?? string.Empty;
				return string.Empty;
			}
			string text;
			if (store.files.TryGetValue(file, out text))
				return text;
			status = 404;
			return "05";
		}

		static string[] Parts(string value, Func<string, string> decode)
		{
			return value.Split('|').Select(decode).ToArray();
		}

		string Answer(NameValueCollection f)
		{
			string v;
			// ---- account ----
			if ((v = f["lgun"]) != null) return Login(Parts(v, Codec.Dec));
			if ((v = f["gid"]) != null) return GuestLoginOrSign(Parts(v, Codec.Dec));
			if ((v = f["lgid"]) != null) return GuestLogin(Parts(v, Codec.Dec));
			if ((v = f["sun"]) != null) return SignUp(Parts(v, Codec.Dec));
			if ((v = f["ckun"]) != null) return store.ByUun(Codec.DecE(v)) == null ? "1" : "0";
			if ((v = f["gtf"]) != null) return GuestToFormal(Parts(v, Codec.Dec));
			if ((v = f["cun"]) != null) return ChangeUun(Parts(v, Codec.Dec));
			if ((v = f["cpw"]) != null) return ChangePsw(Parts(v, Codec.Dec));
			if ((v = f["cml"]) != null) return ChangeEmail(Parts(v, Codec.Dec));
			if ((v = f["svcod"]) != null) return SendValidCode(Codec.DecE(v));
			if ((v = f["rstpw"]) != null) return ResetPsw(Parts(v, Codec.Dec));
			if ((v = f["vldcn"] ?? f["syncn"]) != null) return ValidateCurrency(Codec.Dec(v));
			if ((v = f["cstdm"]) != null) return CostDiamond(Codec.Dec(v).Split('|'));
			// ---- base info ----
			if ((v = f["upbsinfo"]) != null) return UploadBaseInfo(Codec.Dec(v).Split('|'));
			if ((v = f["dwbsinfo"]) != null) return BaseInfoOf(store.ByUid(Codec.Dec(v))) is string one ? Codec.Enc(one) : "0";
			if ((v = f["dwallinfo"]) != null) return AllBaseInfo(JsonConvert.DeserializeObject<List<string>>(Codec.Dec(v)));
			// ---- friends ----
			if (f["sruid"] != null || f["sruun"] != null) return Search(f["sruid"], f["sruun"]);
			foreach (string tag in new[] { "adfd", "rejt", "agre", "delt", "adbt" })
				if ((v = f[tag]) != null) return FriendAction(tag, Parts(v, Codec.DecE));
			// ---- activity ----
			if ((v = f["refresh"]) != null) return Refresh(f["uid"], v);
			if ((v = f["frh"]) != null) return SetOnline(Parts(v, Codec.DecE)[0], true);
			if ((v = f["oln"]) != null) return SetOnline(Codec.DecE(v), true);
			if ((v = f["ofl"]) != null) return SetOnline(Codec.DecE(v), false);
			if ((v = f["cmod"]) != null) return Record(Parts(v, Codec.DecE), (p, s) => p.mode = s);
			if ((v = f["cht"]) != null) return Record(Parts(v, Codec.DecE), (p, s) => p.cheats.Add(s));
			// ---- messages ----
			if ((v = f["dwmg"]) != null) return PublicMessages(v);
			if ((v = f["dmsg"]) != null) return PrivateMessages(Parts(Codec.Dec(v), Codec.Dec), false);
			if ((v = f["dtmsg"]) != null) return PrivateMessages(Parts(Codec.Dec(v), Codec.Dec), true);
			// ---- arena (jjc) ----
			if ((v = f["signup"]) != null) return JJCSignUp(Codec.DecE(v).Split('|'));
			if ((v = f["startMatch"]) != null) return JJCUseTicket(Codec.DecE(v).Split('|'));
			if ((v = f["uprankinfo"]) != null) return JJCUpload(Codec.Dec(v).Split('|'));
			if ((v = f["getrankinfo"]) != null) return JJCList(Codec.DecE(v).Split('|'));
			return "KKKK";
		}

		// ------------------------------------------------------------ account

		/// <summary>ValiCurrency {uid,email,diamond,coin,egg,key}: encoded, or as it is for version 1.1.06 (the client decodes nothing then).</summary>
		static string Currency(Player p, string keypsw, string version)
		{
			string json = JsonConvert.SerializeObject(new
			{
				uid = p.uid.ToString(),
				email = p.email,
				diamond = ((int?)p.baseinfo["diamond"] ?? 0).ToString(),
				coin = ((int?)p.baseinfo["coin"] ?? 0).ToString(),
				egg = ((int?)p.baseinfo["egg"] ?? 0).ToString(),
				key = Codec.MdMd(p.uid.ToString(), keypsw)
			});
			return version == "1.1.06" ? json : Codec.Enc(json);
		}

		/// <summary>lgun: uun (or uid), psw, platform, version, device, region.</summary>
		string Login(string[] a)
		{
			Player p = store.ByUun(a[0]) ?? store.ByUid(a[0]);
			if (p == null) return "0";
			if (p.psw != a[1]) return "01";
			p.deviceid = a[4];
			return Currency(p, a[1], a[3]);
		}

		/// <summary>gid: device, platform, version, region: the device's guest account, made when there is none.</summary>
		string GuestLoginOrSign(string[] a)
		{
			Player p = store.GuestByDevice(a[0]);
			if (p != null)
				return "111" + Currency(p, a[0], a[2]);
			return "101" + store.NewPlayer(null, null, null, a[0], true).uid;
		}

		/// <summary>lgid: uid (or name), platform, version, region.</summary>
		string GuestLogin(string[] a)
		{
			Player p = store.ByUid(a[0]) ?? store.ByUun(a[0]);
			return p == null ? "000" : "111" + Currency(p, p.deviceid, a[2]);
		}

		/// <summary>sun: uun, psw, device, platform, version, email, region.</summary>
		string SignUp(string[] a)
		{
			if (store.ByUun(a[0]) != null) return "0";
			return store.NewPlayer(a[0], a[1], a[5], a[2], false).uid.ToString();
		}

		/// <summary>gtf: old uid, new uun, psw, email. The psw comes plain here while logins send its MD5, so the MD5 is kept.</summary>
		string GuestToFormal(string[] a)
		{
			Player p = store.ByUid(a[0]);
			if (p == null || store.ByUun(a[1]) != null) return "0";
			p.uun = a[1];
			p.psw = Codec.Md5(a[2]);
			p.email = a[3];
			p.guest = false;
			p.baseinfo["uun"] = a[1];
			return p.uid.ToString();
		}

		string ChangeUun(string[] a)
		{
			Player p = store.ByUid(a[0]);
			if (p == null || store.ByUun(a[1]) != null) return "0";
			p.uun = a[1];
			p.baseinfo["uun"] = a[1];
			return "1";
		}

		/// <summary>cpw: uid, new psw, old psw.</summary>
		string ChangePsw(string[] a)
		{
			Player p = store.ByUid(a[0]);
			if (p == null) return "0";
			if (p.psw != a[2]) return "01";
			p.psw = a[1];
			return "1";
		}

		string ChangeEmail(string[] a)
		{
			Player p = store.ByUid(a[0]);
			if (p == null) return "0";
			p.email = a[1];
			return "1";
		}

		/// <summary>svcod: a code for the account's email. No mail goes out here: the code is written to the server's log.</summary>
		string SendValidCode(string uun)
		{
			Player p = store.ByUun(uun);
			if (p == null) return "002";
			if (string.IsNullOrEmpty(p.email)) return "001";
			p.validcode = new Random().Next(100000, 1000000).ToString();
			p.validcodeexpiry = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 1800;
			Console.WriteLine("validation code for " + uun + " <" + p.email + ">: " + p.validcode);
			return "111" + p.email;
		}

		/// <summary>rstpw: new psw (MD5), code, uun; answers the new psw.</summary>
		string ResetPsw(string[] a)
		{
			Player p = store.ByUun(a[2]);
			if (p == null || p.validcode == null || p.validcode != a[1]) return "000";
			if (DateTimeOffset.UtcNow.ToUnixTimeSeconds() > p.validcodeexpiry) return "001";
			p.psw = a[0];
			p.validcode = null;
			return p.psw;
		}

		/// <summary>vldcn / syncn: ValiCurrency of deltas, with the player's check code; answers the new balances.</summary>
		string ValidateCurrency(string json)
		{
			JObject vc = JObject.Parse(json);
			Player p = store.ByUid((string)vc["uid"]);
			if (p == null || (string)vc["key"] != Store.KeyOf(p)) return "KKKK";
			foreach (string k in new[] { "diamond", "coin", "egg" })
				p.baseinfo[k] = ((int?)p.baseinfo[k] ?? 0) + int.Parse((string)vc[k] ?? "0");
			return Currency(p, string.IsNullOrEmpty(p.psw) ? p.deviceid : p.psw, null);
		}

		/// <summary>cstdm: Enc(uid) | check code | diamonds; "-1" when there are too few, else the diamonds left.</summary>
		string CostDiamond(string[] a)
		{
			Player p = store.ByUid(Codec.Dec(a[0]));
			if (p == null || a[1] != Store.KeyOf(p)) return "0";
			int have = (int?)p.baseinfo["diamond"] ?? 0, cost = int.Parse(a[2]);
			if (have < cost) return "-1";
			p.baseinfo["diamond"] = have - cost;
			p.baseinfo["diamondcostnum"] = ((int?)p.baseinfo["diamondcostnum"] ?? 0) + cost;
			return (have - cost).ToString();
		}

		// ------------------------------------------------------------ base info

		/// <summary>upbsinfo: Enc(uid) | Enc(nickname) | avatarid, plevel, viplevel, crrtexp, btpwr, crrtcuptie, maxwin, crrtstar, maxcup, hbbyhero, hbbywpn, arnmax, arnwin.</summary>
		string UploadBaseInfo(string[] a)
		{
			Player p = store.ByUid(Codec.Dec(a[0]));
			if (p == null) return "0";
			List<string> fields = a.ToList();
			fields[0] = p.uid.ToString();
			fields[1] = Codec.Dec(a[1]);
			p.httpbase = fields;
			return "1";
		}

		/// <summary>A friend's base info as ServerManager_FriendsInfo reads it: a JSON array, uid first, then nickname, then the thirteen numbers as text.</summary>
		static string BaseInfoOf(Player p)
		{
			if (p == null || p.httpbase == null) return null;
			JArray a = new JArray(p.uid, p.httpbase[1]);
			for (int i = 2; i < p.httpbase.Count; i++)
				a.Add(p.httpbase[i]);
			return a.ToString(Formatting.None);
		}

		/// <summary>dwallinfo: each known friend's record followed by "|".</summary>
		string AllBaseInfo(List<string> uids)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string uid in uids ?? new List<string>())
				if (BaseInfoOf(store.ByUid(uid)) is string one)
					sb.Append(one).Append('|');
			return sb.Length == 0 ? string.Empty : Codec.Enc(sb.ToString());
		}

		/// <summary>ServeData_PlayerBase keys of a world ranking row, the ReadUserBaseInfoDto key each is kept under
		/// (RabbitMQ WriteBaseInfo/UpdateBaseInfo), and its place among the upbsinfo fields (-1: not sent there).</summary>
		static readonly (string key, string dto, int http)[] RankKeys =
		{
			("avatarid", "aid", 2), ("plevel", "plvl", 3), ("viplevel", "vlvl", 4), ("crrtexp", "exp", 5), ("btpwr", "btlpwr", 6),
			("crrtcuptie", "cptier", 7), ("maxwin", "maxwin", 8), ("crrtstar", "star", 9), ("maxcup", "maxcup", 10),
			("hbbyhero", "hbyhero", 11), ("hbbywpn", "hbywpn", 12), ("arnmax", "arnmax", 13), ("arnwin", "arnwin", 14),
			("crrtcup", "cup", -1), ("maxstar", "maxstar", -1)
		};

		/// <summary>R&lt;from&gt;-&lt;to&gt;.txt: RankingListBase {"list":[ServeData_PlayerBase]}, plain JSON, of ranks from..to (1-based) of
		/// all players, best first: most cups (crrtcup, the number a row shows), then level, then experience, then
		/// the older account. A value upbsinfo sent (HTTP mode) goes before the RabbitMQ record's. Rows carry what the
		/// row and its popup show: no login name, device id (a guest's sign-in) or payments.</summary>
		string Ranking(string file, ref int status)
		{
			Match m = Regex.Match(file, @"^R(\d+)-(\d+)\.txt$");
			if (!m.Success)
			{
				status = 404;
				return string.Empty;
			}
			int from = int.Parse(m.Groups[1].Value), to = int.Parse(m.Groups[2].Value);
			IEnumerable<JObject> rows = store.players.Values.Select(p =>
			{
				JObject o = new JObject { ["uid"] = p.uid, ["nickname"] = p.httpbase != null ? p.httpbase[1] : (string)p.baseinfo["nickname"] };
				foreach (var k in RankKeys)
					o[k.key] = p.httpbase != null && k.http >= 0 ? int.Parse(p.httpbase[k.http]) : (int?)p.baseinfo[k.dto] ?? 0;
				return o;
			});
			List<JObject> list = rows.OrderByDescending(o => (int)o["crrtcup"]).ThenByDescending(o => (int)o["plevel"])
				.ThenByDescending(o => (int)o["crrtexp"]).ThenBy(o => (long)o["uid"])
				.Skip(from - 1).Take(to - from + 1).ToList();
			return new JObject { ["list"] = new JArray(list) }.ToString(Formatting.None);
		}

		// ------------------------------------------------------------ friends

		/// <summary>sruid / sruun: the uid found, as a JSON string, or "0".</summary>
		string Search(string uid, string uun)
		{
			Player p = uid != null ? store.ByUid(Codec.DecE(uid)) : store.ByUun(Codec.DecE(uun));
			return p == null ? "0" : JsonConvert.SerializeObject(p.uid.ToString());
		}

		/// <summary>from | to [| state]: adfd asks, rejt drops the ask, agre makes both friends, delt unmakes them, adbt (battle ask) needs only the peer.</summary>
		string FriendAction(string tag, string[] a)
		{
			Player from = store.ByUid(a[0]), to = store.ByUid(a[1]);
			if (from == null || to == null) return "0";
			string f = from.uid.ToString(), t = to.uid.ToString();
			if (tag == "adfd" && !to.friendrequests.Contains(f)) to.friendrequests.Add(f);
			if (tag == "rejt") from.friendrequests.Remove(t);
			if (tag == "agre")
			{
				from.friendrequests.Remove(t);
				Friends.Add(from, t);
				Friends.Add(to, f);
			}
			if (tag == "delt")
			{
				Friends.Remove(from, t);
				Friends.Remove(to, f);
			}
			return "1";
		}

		// ------------------------------------------------------------ activity

		/// <summary>uid (plain) and minutes since the last refresh, added to the online time.</summary>
		string Refresh(string uid, string minutes)
		{
			Player p = store.ByUid(uid);
			if (p == null) return "0";
			p.baseinfo["onlinetime"] = ((long?)p.baseinfo["onlinetime"] ?? 0) + long.Parse(minutes);
			return "1";
		}

		string SetOnline(string uid, bool online)
		{
			Player p = store.ByUid(uid);
			if (p == null) return "0";
			p.online = online;
			return "1";
		}

		string Record(string[] a, Action<Player, string> set)
		{
			Player p = store.ByUid(a[0]);
			if (p == null) return "0";
			set(p, a[1]);
			return "1";
		}

		// ------------------------------------------------------------ messages

		/// <summary>dwmg=d: the public messages (MessageNewBase[]); dwmg="" (the trigger): their ids. Both encoded.</summary>
		string PublicMessages(string v)
		{
			if (v == "d")
				return Codec.Enc(JsonConvert.SerializeObject(store.publicmessages));
			return Codec.Enc(JsonConvert.SerializeObject(store.publicmessages.Select(m => (string)m["id"])));
		}

		/// <summary>dmsg: uid | check code: the player's private messages; dtmsg adds a message id: that one message.</summary>
		string PrivateMessages(string[] a, bool one)
		{
			Player p = store.ByUid(a[0]);
			if (p == null || a[1] != Store.KeyOf(p)) return "0";
			List<JObject> mine = store.privatemessages.Where(m => (string)m["uid"] == a[0]).ToList();
			if (!one)
				return Codec.Enc(JsonConvert.SerializeObject(mine));
			JObject msg = mine.FirstOrDefault(m => (string)m["id"] == a[2]);
			return msg == null ? "0" : Codec.Enc(msg.ToString(Formatting.None));
		}

		// ------------------------------------------------------------ arena (jjc)

		/// <summary>signup: Enc(uid) | type | tier | check code | avatar: answers EncE(tier|max tier|tickets).</summary>
		string JJCSignUp(string[] a)
		{
			Player p = store.ByUid(Codec.Dec(a[0]));
			if (p == null || a[3] != Store.KeyOf(p)) return "-1";
			int type = int.Parse(a[1]), tier = Math.Max(1, int.Parse(a[2]));
			JJCEntry e;
			if (!p.jjc.TryGetValue(type, out e) || e.tier != tier)
				p.jjc[type] = e = new JJCEntry { tier = tier };
			e.aid = int.Parse(a[4]);
			int maxtier = store.players.Values.Where(o => o.jjc.ContainsKey(type)).Max(o => o.jjc[type].tier);
			return Codec.EncE(tier + "|" + maxtier + "|" + MaxTickets);
		}

		/// <summary>startMatch: Enc(uid) | type | tier: spends a ticket, answers EncE(tickets used); "0" with none left, "-1" when not signed up.</summary>
		string JJCUseTicket(string[] a)
		{
			JJCEntry e = Entry(a);
			if (e == null) return "-1";
			if (e.num >= MaxTickets) return "0";
			e.num++;
			return Codec.EncE(e.num.ToString());
		}

		/// <summary>uprankinfo: Enc(uid) | type | tier | win | lose | tie | kill | death | suicide | played: adds the battle, answers Enc(ServeData_JJCRankingBase JSON).</summary>
		string JJCUpload(string[] a)
		{
			JJCEntry e = Entry(a);
			if (e == null) return "-1";
			int[] n = a.Skip(3).Select(int.Parse).ToArray();
			e.win += n[0]; e.lose += n[1]; e.tie += n[2]; e.kill += n[3]; e.death += n[4]; e.suicide += n[5];
			e.ply = n[6] + 1;
			int type = int.Parse(a[1]);
			List<Player> group = Group(type, e.tier);
			int rkid = group.FindIndex(o => o.jjc[type] == e) + 1;
			return Codec.Enc(JsonConvert.SerializeObject(new { rkid, e.win, e.lose, e.tie, e.kill, e.death, e.suicide, e.num, got = 0, tierId = e.tier, type }));
		}

		/// <summary>getrankinfo: Enc(uid) | type | tier: Enc(RankingPlayerBase[] JSON) of the tier's players, best first; "0" when none.</summary>
		string JJCList(string[] a)
		{
			int type = int.Parse(a[1]), tier = int.Parse(a[2]);
			List<Player> group = Group(type, tier);
			if (group.Count == 0) return "0";
			return Codec.Enc(JsonConvert.SerializeObject(group.Select((o, i) =>
			{
				JJCEntry e = o.jjc[type];
				return new Dictionary<string, string>
				{
					{ "uid", o.uid.ToString() }, { "uun", o.httpbase != null ? o.httpbase[1] : (string)o.baseinfo["nickname"] ?? o.uun },
					{ "type", type.ToString() }, { "grade", e.tier.ToString() }, { "rankSeqId", (i + 1).ToString() },
					{ "win", e.win.ToString() }, { "lose", e.lose.ToString() }, { "tie", e.tie.ToString() }, { "kill", e.kill.ToString() },
					{ "death", e.death.ToString() }, { "suicide", e.suicide.ToString() }, { "num", e.num.ToString() },
					{ "aid", e.aid.ToString() }, { "ply", e.ply.ToString() }
				};
			})));
		}

		JJCEntry Entry(string[] a)
		{
			Player p = store.ByUid(Codec.Dec(a[0]));
			JJCEntry e;
			return p != null && p.jjc.TryGetValue(int.Parse(a[1]), out e) ? e : null;
		}

		/// <summary>A tier's players ordered as the client ranks them: score (win*3+lose, the boss arena: kill), then kill, then fewest deaths.</summary>
		List<Player> Group(int type, int tier)
		{
			return store.players.Values.Where(o => o.jjc.ContainsKey(type) && o.jjc[type].tier == tier)
				.OrderByDescending(o => type == 3 ? o.jjc[type].kill : o.jjc[type].win * 3 + o.jjc[type].lose)
				.ThenByDescending(o => o.jjc[type].kill)
				.ThenBy(o => o.jjc[type].death + o.jjc[type].suicide).ToList();
		}
	}
}
