/*
 * Enumeration with explicit values 0 to 2, used as the type of GetLeaderboard's t field.
 */
namespace Spring.DataBinding.Data
{
	public enum LeaderboardType
	{
		///```
		///0
		///```
		Friends = 0,
		///```
		///1
		///```
		AllPlayers = 1,
		///```
		///2
		///```
		World = 2
	}
}
