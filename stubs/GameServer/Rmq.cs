// Stand-in for the game server: the RabbitMQ side. It consumes every request on amq.topic "odd.req.#"
// (RMQMessageDtoReq JSON: action, deviceid, sequence, timestamp, content, crc, as RabbitMQClientManager
// builds it) and answers on amq.topic "odd.res.<device>.<uid>", the suffix of the request's own routing
// key, with the reply RabbitMQMessageDistributor reads (RMQMessageDtoRet JSON: action "<action>Rsp",
// returncode, timestamp in ms, reqseq = the request's sequence, content, crc). Register and Login carry
// a ReplyTo queue: their answer goes there. Chat, echoes and friend answers go from client to client
// (odd.res.<peer> and amq.fanout) without this server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;

namespace GameServer
{
	public class Rmq
	{
		const string Exchange = "amq.topic";
		const int Success = 0;
		/// <summary>ReturnCode.SuccessNeedSaving: an UpdateBaseInfo made from an outdated copy; the content is the server's record.</summary>
		const int NeedSaving = 1;
		/// <summary>A failing code; the client prints it as a number (LoginReturnEnum has no names).</summary>
		const int Failed = 2;
		/// <summary>Members of one arena ranking group.</summary>
		const int GroupSize = 20;

		static readonly JsonSerializerSettings Plain = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

		/// <summary>ReadUserBaseInfoDto's keys; all but uid, uun, nickname and deviceid are numbers.</summary>
		static readonly string[] BaseKeys = { "uid", "uun", "nickname", "deviceid", "aid", "plvl", "vlvl", "exp", "cup", "cptier", "maxcup", "maxstar", "maxwin", "hbywpn", "hbyhero", "arnwin", "arnmax", "diamond", "coin", "star", "egg", "btlpwr", "fstchrgd", "nychrd", "guide", "dropeggtimes", "killheronum", "chargetimes", "chargefee", "onlinetime", "diamondcostnum", "lastlogintime" };

		/// <summary>Record lists and the fields that tell their items apart; a Write merges by them.</summary>
		static readonly Dictionary<string, string[]> Keys = new Dictionary<string, string[]>
		{
			{ "HeroInfo", new[] { "heroid" } },
			{ "WeaponInfo", new[] { "weaponid" } },
			{ "SkinInfo", new[] { "skinid" } },
			{ "ArchievementInfo", new[] { "archievementid" } },
			{ "ClaimInfo", new[] { "claimid" } },
			{ "CareerInfo", new[] { "careerid" } },
			{ "CupInfo", new[] { "seasonid" } },
			{ "GamePlayInfo", new[] { "playtype" } },
			{ "MissionInfo", new[] { "missionid" } },
			{ "UserShopInfo", new[] { "shoptype" } },
		};

		readonly Store store;
		readonly ConnectionFactory factory;
		IModel channel;

		public Rmq(Store store, string host, int port)
		{
			this.store = store;
			factory = new ConnectionFactory { HostName = host, Port = port, UserName = "guest", Password = "guest", VirtualHost = "/" };
		}

		public void Start()
		{
			IConnection conn = factory.CreateConnection();
			channel = conn.CreateModel();
			string queue = channel.QueueDeclare("odd.gameserver", false, false, false, null).QueueName;
			channel.QueueBind(queue, Exchange, "odd.req.#");
			EventingBasicConsumer consumer = new EventingBasicConsumer(channel);
			consumer.Received += OnReceived;
			channel.BasicConsume(queue, true, consumer);
		}

		void OnReceived(object sender, BasicDeliverEventArgs e)
		{
			string body = Encoding.UTF8.GetString(e.Body);
			Console.WriteLine("rmq " + e.RoutingKey + " <- " + body);
			try
			{
				JObject req = JsonConvert.DeserializeObject<JObject>(body, Plain);
				lock (store)
				{
					Handle(e.RoutingKey.Substring("odd.req.".Length), req, e.BasicProperties);
					store.Save();
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("rmq: " + ex);
			}
		}

		// ------------------------------------------------------------ wire

		/// <summary>RabbitMQClientManager.GetCrc: MD5(action + timestamp + content as compact JSON + IOHelper.key), both ways.</summary>
		public static string Crc(string action, long timestamp, JToken content)
		{
			return Codec.Md5(action + timestamp + JsonConvert.SerializeObject(content ?? JValue.CreateNull()) + Codec.key);
		}

		JObject Reply(string action, int code, int reqseq, JToken content)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			return new JObject
			{
				["action"] = action,
				["returncode"] = code,
				["timestamp"] = now,
				["reqseq"] = reqseq,
				["content"] = content == null ? JValue.CreateNull() : content.DeepClone(),
				["crc"] = Crc(action, now, content)
			};
		}

		/// <summary>To a player's queue: "" and ReplyTo for the register/login answer, else amq.topic odd.res.&lt;suffix&gt;.</summary>
		void Publish(string exchange, string key, JObject msg, IBasicProperties props = null)
		{
			string json = msg.ToString(Formatting.None);
			Console.WriteLine("rmq " + (exchange == "" ? "reply " : "") + key + " -> " + json);
			channel.BasicPublish(exchange, key, props, Encoding.UTF8.GetBytes(json));
		}

		// ------------------------------------------------------------ actions

		void Handle(string suffix, JObject req, IBasicProperties props)
		{
			string action = (string)req["action"];
			int seq = (int?)req["sequence"] ?? 0;
			JToken c = req["content"];
			if (c != null && c.Type == JTokenType.Null) c = null;
			bool crcok = (string)req["crc"] == Crc(action, (long?)req["timestamp"] ?? 0, c);
			Action<string, int, JToken> answer = (name, code, content) => Publish(Exchange, "odd.res." + suffix, Reply(name, code, seq, content));

			if (action == "Register" || action == "Login")
			{
				JObject ret = crcok ? RegisterLogin(action, (string)req["deviceid"], (JObject)c) : null;
				IBasicProperties rp = channel.CreateBasicProperties();
				rp.CorrelationId = props.CorrelationId;
				Publish("", props.ReplyTo, Reply(action, ret == null ? Failed : Success, seq, ret), rp);
				return;
			}
			Player p = store.ByUid(suffix.Substring(suffix.LastIndexOf('.') + 1));
			if (!crcok || p == null)
			{
				answer(action + "Rsp", Failed, null);
				return;
			}
			string rec;
			if (action.StartsWith("Write") && Keys.ContainsKey(rec = action.Substring(5)))
			{
				if (rec == "ClaimInfo")
					CreditClaims(p, c);
				answer(action + "Rsp", Success, Merge(p, rec, c));
				return;
			}
			if (action.StartsWith("Read") && Keys.ContainsKey(rec = action.Substring(4)))
			{
				answer(action + "Rsp", Success, Kept(p, rec) ?? new JArray());
				return;
			}
			switch (action)
			{
				case "ChkUun":
					answer("ChkUunRsp", store.ByUun((string)c["uun"]) == null ? Success : Failed, c);
					break;
				case "GetPing":
					answer("GetPing", Success, c);
					break;
				case "Logout":
					p.online = false;
					break;
				case "ReadBaseInfo":
					Player who = store.ByUid((string)c["uid"]);
					answer("ReadBaseInfoRsp", who == null ? Failed : Success, who == null ? null : BaseInfo(who));
					break;
				case "WriteBaseInfo":
					foreach (JProperty f in ((JObject)c).Properties())
						if (f.Name != "uid" && f.Value.Type != JTokenType.Null)
							p.baseinfo[f.Name] = f.Value;
					answer("WriteBaseInfoRsp", Success, BaseInfo(p));
					break;
				case "UpdateBaseInfo":
					answer("UpdateBaseInfoRsp", UpdateBaseInfo(p, (JObject)c["baseinfo"], c["original"] as JObject), BaseInfo(p));
					break;
				case "WriteMissionSummary":
					p.records["MissionSummary"] = c;
					answer("WriteMissionSummaryRsp", Success, c);
					break;
				case "ReadMissionSummary":
					answer("ReadMissionSummaryRsp", Success, new JObject { ["userDailyMissions"] = Kept(p, "MissionInfo") ?? new JArray(), ["userMissionSummary"] = Kept(p, "MissionSummary") });
					break;
				case "WriteFriendListInfo":
					p.records["FriendListInfo"] = c;
					answer("WriteFriendListInfoRsp", Success, c);
					break;
				case "ReadFriendListInfo":
					answer("ReadFriendListInfoRsp", Success, new JObject { ["frienduidlist"] = new JArray(Friends.Of(p)) });
					break;
				case "ReadFriendListWithBaseInfo":
					answer("ReadFriendListWithBaseInfoRsp", Success, new JArray(Friends.Of(p).Select(store.ByUid).Where(f => f != null).Select(BaseInfo)));
					break;
				case "ReadActivityInfo":
					answer("ReadActivityInfoRsp", Success, Activities(p));
					break;
				case "WriteActivityEventsInfo":
					JObject events = Kept(p, "ActivityEvents") as JObject ?? new JObject();
					events[(string)c["eventid"]] = c["status"];
					p.records["ActivityEvents"] = events;
					answer("WriteActivityEventsInfoRsp", Success, c);
					break;
				case "ReadUserPurchaseInfo":
					answer("ReadUserPurchaseInfoRsp", Success, new JArray(p.purchases));
					break;
				case "WriteUserPurchaseInfo":
					answer("WriteUserPurchaseInfoRsp", Success, new JArray(c.Select(o => Order(p, (JObject)o))));
					break;
				case "WriteUserPurchaseInternalInfo":
					answer("WriteUserPurchaseInternalInfoRsp", Success, new JArray(Spend(p, (JObject)c[0])));
					break;
				case "IOSPayCallBack":
					// Payment is never confirmed here: the answer is "not paid" (result 1).
					answer("IOSPayCallBackRsp", Success, new JObject { ["result"] = 1, ["localseq"] = c["localseq"] });
					break;
				case "ReportCheat":
					p.cheats.Add(c.ToString(Formatting.None));
					answer("ReportCheatRsp", Success, new JObject());
					break;
				case "UserSortStart":
				case "WriteUserArenaInfo":
					ArenaEntry e = ArenaOf(p.uid, (int)c["sorttype"], action == "UserSortStart" ? Store.Day() : (int)c["sortdate"], action == "UserSortStart");
					if (e != null)
					{
						e.value = (JObject)c["value"];
						if (action == "UserSortStart" && ((int?)e.value["rewardsstatus"] ?? 0) == 0)
							e.value["rewardsstatus"] = 1;
					}
					answer(action + "Rsp", e == null ? Failed : Success, Arena(e));
					break;
				case "ReadUserArenaInfo":
					answer("ReadUserArenaInfoRsp", Success, Arena(ArenaOf(p.uid, (int)c["sorttype"], (int)c["sortdate"], false)));
					break;
				case "ReadUserSort":
					answer("ReadUserSortRsp", Success, Ranking(p, (int)c["sorttype"], (int)c["sortdate"], (int)c["groupid"]));
					break;
				default:
					Console.WriteLine("rmq: no answer for " + action);
					break;
			}
		}

		JToken Kept(Player p, string rec)
		{
			JToken t;
			return p.records.TryGetValue(rec, out t) ? t : null;
		}

		/// <summary>Stores the written items over the kept ones with the same key; answers the written items.</summary>
		JToken Merge(Player p, string rec, JToken content)
		{
			JArray items = content as JArray ?? new JArray(content);
			JArray all = Kept(p, rec) as JArray ?? new JArray();
			string[] key = Keys[rec];
			foreach (JToken item in items)
			{
				JToken old = all.FirstOrDefault(o => key.All(n => JToken.DeepEquals(o[n], item[n])));
				if (old != null)
					all.Remove(old);
				all.Add(item.DeepClone());
			}
			p.records[rec] = all;
			return items;
		}

		/// <summary>A daily sign-in claim whose status turns to 1 (signed) gives its reward: coins (rewardid 0) or diamonds
		/// (rewardid 1) go to the base info.</summary>
		void CreditClaims(Player p, JToken content)
		{
			JArray kept = Kept(p, "ClaimInfo") as JArray ?? new JArray();
			foreach (JToken claim in content as JArray ?? new JArray(content))
			{
				int rewardid = (int?)claim["rewardid"] ?? -1;
				JToken old = kept.FirstOrDefault(o => JToken.DeepEquals(o["claimid"], claim["claimid"]));
				if ((int?)claim["rewardstatus"] != 1 || (old != null && (int?)old["rewardstatus"] == 1) || (rewardid != 0 && rewardid != 1))
					continue;
				string coin = rewardid == 0 ? "coin" : "diamond";
				p.baseinfo[coin] = ((int?)p.baseinfo[coin] ?? 0) + ((int?)claim["rewardnum"] ?? 0);
			}
		}

		/// <summary>Content {uun, psw, nickname, email, signtype}: answers {uid, token}, or null when refused.
		/// A guest (signtype 0) is known by its device id, sent as uun.</summary>
		JObject RegisterLogin(string action, string deviceid, JObject c)
		{
			string uun = (string)c["uun"], psw = (string)c["psw"];
			Player p = store.ByUun(uun);
			if (action == "Register")
			{
				if (p != null) return null;
				p = store.NewPlayer(uun, psw, (string)c["email"], deviceid, (int?)c["signtype"] == 0);
				p.baseinfo["nickname"] = (string)c["nickname"];
			}
			else if (p == null || p.psw != psw)
				return null;
			else if (p.online && p.deviceid != deviceid)
			{
				// The account was in use on another device: that one is told to leave (Logout "-1"); subcontent is the
				// notice button's action (ActiveActionEnum name), the log-out.
				JObject info = new JObject { ["uid"] = p.uid, ["deviceid"] = deviceid, ["nickname"] = (string)p.baseinfo["nickname"], ["content"] = "-1", ["subcontent"] = "logout" };
				Publish(Exchange, "odd.res." + p.deviceid + "." + p.uid, Reply("Logout", Success, 0, info));
			}
			p.deviceid = deviceid;
			p.baseinfo["deviceid"] = deviceid;
			p.baseinfo["lastlogintime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			p.token = Guid.NewGuid().ToString("N");
			p.online = true;
			return new JObject { ["uid"] = p.uid, ["token"] = p.token };
		}

		/// <summary>A ReadUserBaseInfoDto: every key, 0 for a number never stored.</summary>
		static JObject BaseInfo(Player p)
		{
			JObject o = new JObject();
			foreach (string k in BaseKeys)
				o[k] = p.baseinfo[k] ?? (k == "uun" || k == "nickname" || k == "deviceid" ? JValue.CreateNull() : new JValue(0));
			o["uid"] = p.uid;
			return o;
		}

		/// <summary>Content {baseinfo: new values (null = unchanged), original: the copy they were made from}. The new
		/// values go in only if the record still equals the original in each changed field and no balance goes below 0;
		/// else the answer is NeedSaving, with the record as it is.</summary>
		static int UpdateBaseInfo(Player p, JObject dest, JObject original)
		{
			List<JProperty> changes = dest.Properties().Where(f => f.Name != "uid" && f.Name != "uun" && f.Name != "deviceid" && f.Value.Type != JTokenType.Null).ToList();
			foreach (JProperty f in changes)
			{
				if (f.Name == "nickname") continue;
				long kept = (long?)p.baseinfo[f.Name] ?? 0, was = original == null ? 0 : (long?)original[f.Name] ?? 0;
				if (kept != was || ((f.Name == "diamond" || f.Name == "coin") && (long)f.Value < 0))
					return NeedSaving;
			}
			foreach (JProperty f in changes)
				p.baseinfo[f.Name] = f.Value;
			return Success;
		}

		/// <summary>Activities (ActiveEventDto) with the status this player wrote for each goal (oddActivityEvents[].id).</summary>
		JArray Activities(Player p)
		{
			JArray all = new JArray(store.activities.Select(a => a.DeepClone()));
			JObject events = Kept(p, "ActivityEvents") as JObject;
			if (events != null)
				foreach (JToken ev in all.SelectTokens("[*].oddActivityEvents[*]"))
					if (events[(string)ev["id"]] != null)
						ev["status"] = events[(string)ev["id"]];
			return all;
		}

		/// <summary>A real-money order: a new one is kept as Sent (0) with an order number (cbi); a kept one only takes
		/// Checked (2) after Success (1), which nothing here gives: payment stays unpaid.</summary>
		static JObject Order(Player p, JObject o)
		{
			JObject kept = p.purchases.FirstOrDefault(k => (int)k["localseq"] == (int)o["localseq"]);
			if (kept != null)
			{
				if ((int)kept["status"] == 1 && (int)o["status"] == 2)
					kept["status"] = 2;
				return kept;
			}
			o = (JObject)o.DeepClone();
			o["uid"] = p.uid;
			o["cbi"] = p.uid + "-" + o["localseq"] + "-" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			o["status"] = 0;
			o["lastupdatetime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			p.purchases.Add(o);
			return o;
		}

		/// <summary>A spend of diamonds (paychannel 5) or coins (3) taken from the balance, or of nothing (4); kept as
		/// Checked (2). null (the client reads "[null]") when the balance is short.</summary>
		static JObject Spend(Player p, JObject o)
		{
			int channel = (int)o["paychannel"], fee = (int?)o["fee"] ?? 0;
			string coin = channel == 5 ? "diamond" : channel == 3 ? "coin" : null;
			if (coin != null)
			{
				int have = (int?)p.baseinfo[coin] ?? 0;
				if (have < fee) return null;
				p.baseinfo[coin] = have - fee;
				if (channel == 5)
					p.baseinfo["diamondcostnum"] = ((int?)p.baseinfo["diamondcostnum"] ?? 0) + fee;
			}
			o = (JObject)o.DeepClone();
			o["uid"] = p.uid;
			o["cbi"] = p.uid + "-" + o["localseq"] + "-" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			o["status"] = 2;
			o["lastupdatetime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			p.purchases.Add(o);
			return o;
		}

		// ------------------------------------------------------------ arena sort

		/// <summary>A player's entry in the day's sort of a type; with join, today's entry is made in the first group with room.</summary>
		ArenaEntry ArenaOf(long uid, int type, int date, bool join)
		{
			ArenaEntry e = store.arena.FirstOrDefault(a => a.uid == uid && a.sorttype == type && a.sortdate == date);
			if (e != null || !join || date != Store.Day())
				return e;
			List<ArenaEntry> day = store.arena.Where(a => a.sorttype == type && a.sortdate == date).ToList();
			int group = 1;
			while (day.Count(a => a.groupid == group) >= GroupSize)
				group++;
			e = new ArenaEntry { uid = uid, sorttype = type, sortdate = date, groupid = group, sequenceid = day.Count(a => a.groupid == group) + 1, value = new JObject() };
			store.arena.Add(e);
			return e;
		}

		/// <summary>A UserArenaDtoRet. An entry of a past day that was still registered or playing is finished (3).</summary>
		static JObject Arena(ArenaEntry e)
		{
			if (e == null) return null;
			JObject value = (JObject)e.value.DeepClone();
			int status = (int?)value["rewardsstatus"] ?? 0;
			if (e.sortdate != Store.Day() && (status == 1 || status == 2))
				value["rewardsstatus"] = 3;
			return new JObject { ["uid"] = e.uid, ["sortdate"] = e.sortdate, ["sorttype"] = e.sorttype, ["groupid"] = e.groupid, ["sequenceid"] = e.sequenceid, ["value"] = value };
		}

		/// <summary>A UserSortDtoRet: the group's members ({sortdata, baseinfo}) by wins, then kills, then assists; group 0 is the player's own.</summary>
		JObject Ranking(Player p, int type, int date, int groupid)
		{
			ArenaEntry mine = ArenaOf(p.uid, type, date, false);
			if (groupid == 0 && mine != null)
				groupid = mine.groupid;
			JArray members = new JArray(store.arena.Where(a => a.sorttype == type && a.sortdate == date && a.groupid == groupid)
				.Select(a => new JObject { ["sortdata"] = Arena(a)["value"], ["baseinfo"] = store.players.ContainsKey(a.uid) ? BaseInfo(store.players[a.uid]) : null })
				.OrderByDescending(m => (int?)m["sortdata"]["wintimes"] ?? 0)
				.ThenByDescending(m => (int?)m["sortdata"]["killherotimes"] ?? 0)
				.ThenByDescending(m => (int?)m["sortdata"]["assistanttimes"] ?? 0));
			return new JObject { ["sortdate"] = date, ["groupid"] = groupid, ["sequenceid"] = mine == null ? 0 : mine.sequenceid, ["members"] = members };
		}
	}
}
