// Stand-in for the game server (the real one cannot be had): a plain, small program that keeps each
// player's records and answers the client's RabbitMQ actions (odd.req.# on amq.topic, answered on
// odd.res.<device>.<uid>) and its HTTP scripts, each answer computed from what was sent and stored.
// Usage: GameServer [port] [data folder]; env GAMESERVER_PORT (default 8088), GAMESERVER_DATA (default
// ./gameserver-data), GAMESERVER_KEY (the client's IOHelper.key, List_Top.JsonKey; default empty),
// RABBITMQ_HOST / RABBITMQ_PORT (default 127.0.0.1:5672, guest/guest).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAMESERVER_PORT") ?? "8088");
			string data = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("GAMESERVER_DATA") ?? "gameserver-data";
			Codec.key = Environment.GetEnvironmentVariable("GAMESERVER_KEY") ?? string.Empty;

			Store store = Store.Load(data);
			new Http(store, port).Start();
			new Rmq(store, Environment.GetEnvironmentVariable("RABBITMQ_HOST") ?? "127.0.0.1",
				int.Parse(Environment.GetEnvironmentVariable("RABBITMQ_PORT") ?? "5672")).Start();
			Console.WriteLine("game server: http://127.0.0.1:" + port + "/, RabbitMQ odd.req.#, data " + store.path);
			while (true)
			{
				Thread.Sleep(1000);
				lock (store)
					store.Flush();
			}
		}
	}
}
