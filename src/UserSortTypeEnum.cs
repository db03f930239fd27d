public enum UserSortTypeEnum
{
	Cup,
	Boss,
	Lord,
	Flag,
	River
}
