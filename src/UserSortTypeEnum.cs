/// <summary>
/// The sorttype of the arena (UserSortStart, ReadUserSort, Read/WriteUserArenaInfo), as
/// PlayerGameDataSingleton.RefreshServeDataFromIserDto_UserArenaInfo reads it back: 1 cup,
/// 2 landlord, 3 tug, 4 pennon, 5 boss.
/// </summary>
public enum UserSortTypeEnum
{
	Cup = 1,
	Boss = 5,
	Lord = 2,
	Flag = 4,
	River = 3
}
