using UnityEngine.SceneManagement;
using Xunit;

// Jobs 3 and 7 over RabbitMQ, against the game server stand-in (.ci/run starts it with the broker): the guest log-in
// registers the device's account, connects, reads the player's records and enters the main menu.
[Collection("Engine")]
public class LoginTests
{
	[Fact]
	public void GuestLogin_RegistersConnectsAndEntersTheMainMenu()
	{
		GameFixture.Boot();
		GameFixture.Find<UIManager_LoginMenu>().BttnClick_GuestLogin();
		Assert.True(GameFixture.StepUntil(() => SceneManager.GetActiveScene().name == "ArmyChickenUI_Level_02", 30f));
		Assert.NotEqual(0, PlayerSingleton.player_UID);
		Assert.False(string.IsNullOrEmpty(PlayerSingleton.player_Token));
		Assert.NotNull(CurrencySingleton.antyScurrency);
	}
}
