using Xunit;

// Boot. List_Top.Awake instantiates the RabbitMQ and game-manager prefabs and hands the tables to CC_GameManager;
// the log-in screen shows the version.
[Collection("Engine")]
public class BootTests
{
	[Fact]
	public void Boot_HandsTheTablesToTheGameManager()
	{
		GameFixture.Boot();
		CC_GameManager gm = GameFixture.Gm;
		Assert.NotNull(gm);
		Assert.NotNull(GameFixture.Find<RabbitMQClient>());
		Assert.NotEmpty(gm.characters);
		Assert.NotEmpty(gm.weapons);
		Assert.Equal(1, gm.CharacterIndex_To_ListIndex(gm.characters[1]._characterIndex));
		Assert.Equal(-1, gm.CharacterIndex_To_ListIndex(-5));
		Assert.Equal("local-json-key", IOHelper.key);
		Assert.Equal(GameFixture.Find<List_Top>().m_VersionCode, GameFixture.Find<LoginMenuMain>().txt_VersionCode.text);
	}
}
