using UnityEngine;
using Beebyte.Obfuscator;

/// <summary>
/// The cheat warning. Opening it reports the cheat kind to the activity script (HTTP "cht", sent
/// only when RabbitMQ is not in use, as in ServerConnectManager); the caller reports it over
/// RabbitMQ itself.
/// </summary>
public class UITips_DoNotCheat : ServerConnectManager
{
	public void CheatDetect(string cheattype)
	{
		this.SendCheatPlayerData(cheattype);
	}

	[SkipRename]
	public void BttnClick_Quit()
	{
		Application.Quit();
	}
}
