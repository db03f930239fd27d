// Stand-in for the game server: what it keeps. Everything lives in memory and is written, at most once a
// second after a change, to <data folder>/gameserver.json, which a restart reads back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>One account and the records its client stored.</summary>
	public class Player
	{
		public long uid;
		public string uun;
		public string psw;
		public string email;
		public string deviceid;
		public bool guest;
		public string token;
		/// <summary>ReadUserBaseInfoDto keys; diamond, coin and egg are also the HTTP currency.</summary>
		public JObject baseinfo = new JObject();
		/// <summary>The records that Write* stored and Read* returns, by record name (Hero, Weapon, ...).</summary>
		public Dictionary<string, JToken> records = new Dictionary<string, JToken>();
		/// <summary>The fifteen "|" fields of the HTTP upbsinfo upload, uid and nickname decoded.</summary>
		public List<string> httpbase;
		public List<JObject> purchases = new List<JObject>();
		/// <summary>Uids that asked this player for friendship (HTTP adfd).</summary>
		public List<string> friendrequests = new List<string>();
		public string validcode;
		public long validcodeexpiry;
		/// <summary>HTTP arena (jjc) entries by type.</summary>
		public Dictionary<int, JJCEntry> jjc = new Dictionary<int, JJCEntry>();
		public bool online;
		public string mode;
		public List<string> cheats = new List<string>();
	}

	/// <summary>A player's friend uids: the FriendListInfo record (UserFriendDto), shared by RabbitMQ and HTTP.</summary>
	public static class Friends
	{
		public static List<string> Of(Player p)
		{
			JToken t;
			if (!p.records.TryGetValue("FriendListInfo", out t) || !(t is JObject) || !(t["frienduidlist"] is JArray))
				p.records["FriendListInfo"] = t = new JObject { ["frienduidlist"] = new JArray() };
			return t["frienduidlist"].Select(x => (string)x).ToList();
		}

		static void Set(Player p, List<string> uids)
		{
			p.records["FriendListInfo"] = new JObject { ["frienduidlist"] = new JArray(uids) };
		}

		public static void Add(Player p, string uid)
		{
			List<string> l = Of(p);
			if (!l.Contains(uid)) l.Add(uid);
			Set(p, l);
		}

		public static void Remove(Player p, string uid)
		{
			List<string> l = Of(p);
			l.Remove(uid);
			Set(p, l);
		}
	}

	public class JJCEntry
	{
		public int tier;
		public int day;
		public int num;
		public int win, lose, tie, kill, death, suicide, ply;
		public int aid;
	}

	/// <summary>One member of a day's arena ranking (RMQ UserSortStart / WriteUserArenaInfo).</summary>
	public class ArenaEntry
	{
		public long uid;
		public int sortdate;
		public int sorttype;
		public int groupid;
		public int sequenceid;
		public JObject value;
	}

	public class Store
	{
		public long nextuid = 10001;
		public Dictionary<long, Player> players = new Dictionary<long, Player>();
		/// <summary>Easy Save web files: "webfilename|tag" to the text uploaded there.</summary>
		public Dictionary<string, string> files = new Dictionary<string, string>();
		/// <summary>Public messages (MessageNewBase), for dwmg; put there by whoever runs the server.</summary>
		public List<JObject> publicmessages = new List<JObject>();
		/// <summary>Private messages (MessageNewBase, uid = the addressee), for dmsg/dtmsg.</summary>
		public List<JObject> privatemessages = new List<JObject>();
		/// <summary>Activities (ActiveEventDto), for ReadActivityInfo.</summary>
		public List<JObject> activities = new List<JObject>();
		public List<ArenaEntry> arena = new List<ArenaEntry>();

		[JsonIgnore] public string path;
		[JsonIgnore] bool changed;

		public static Store Load(string folder)
		{
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, "gameserver.json");
			Store s = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) : new Store();
			s.path = path;
			return s;
		}

		/// <summary>Marks the store changed; Flush writes it (the whole file, too slow to write at each request).</summary>
		public void Save()
		{
			changed = true;
		}

		/// <summary>Writes the store if it changed since the last write; called with the store locked.</summary>
		public void Flush()
		{
			if (!changed) return;
			changed = false;
			File.WriteAllText(path + ".tmp", JsonConvert.SerializeObject(this, Formatting.Indented));
			File.Move(path + ".tmp", path, true);
		}

		public Player NewPlayer(string uun, string psw, string email, string deviceid, bool guest)
		{
			Player p = new Player { uid = nextuid++, uun = uun, psw = psw, email = email, deviceid = deviceid, guest = guest };
			p.baseinfo["uid"] = p.uid;
			p.baseinfo["uun"] = uun;
			p.baseinfo["nickname"] = uun;
			p.baseinfo["deviceid"] = deviceid;
			players[p.uid] = p;
			return p;
		}

		public Player ByUid(string uid)
		{
			long n;
			Player p;
			return long.TryParse(uid, out n) && players.TryGetValue(n, out p) ? p : null;
		}

		public Player ByUun(string uun)
		{
			return string.IsNullOrEmpty(uun) ? null : players.Values.FirstOrDefault(p => p.uun == uun);
		}

		/// <summary>A guest account is found by the device it was made on.</summary>
		public Player GuestByDevice(string deviceid)
		{
			return players.Values.FirstOrDefault(p => p.guest && p.deviceid == deviceid);
		}

		/// <summary>The check code of a player (IOHelper.GetCodeUidPsw): a guest has the device id for password (the
		/// RabbitMQ log-in stores the hash of an empty one).</summary>
		public static string KeyOf(Player p)
		{
			return Codec.MdMd(p.uid.ToString(), p.guest || string.IsNullOrEmpty(p.psw) ? p.deviceid : p.psw);
		}

		public static int Day() { return DateTime.Now.DayOfYear; }
	}
}
