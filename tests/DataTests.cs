/*
 * Starts a game and checks the shipped economy tables: db_gut, db_mp and db_strecke have no null
 * entries, each good's rank is the third of the fix_ertrag range it falls in, all three ranks
 * occur, and every site needs one to four goods.
 */
using System.Linq;
using Xunit;

public class DataTests : TestWorld
{
	[Fact]
	public void ShippedTablesLoadFullyAndGoodsRankInThirdsOfThePayRange()
	{
		StartGame();
		WirtschaftScript economy = OnMain<WirtschaftScript>();

		Assert.DoesNotContain(null, economy.db_gut);
		Assert.DoesNotContain(null, economy.db_mp);
		Assert.DoesNotContain(null, economy.db_strecke);
		// The bands use integer division: with fix_ertrag from 100 to 400, third is 100, so a good
		// below 200 is rank 0, below 300 rank 1, and any other good rank 2.
		int min = economy.db_gut.Min(g => g.fix_ertrag), third = (economy.db_gut.Max(g => g.fix_ertrag) - min) / 3;
		foreach (c_gut good in economy.db_gut)
			Assert.Equal(good.fix_ertrag < min + third ? 0 : good.fix_ertrag < min + 2 * third ? 1 : 2, good.rank);
		Assert.Equal(new[] { 0, 1, 2 }, economy.db_gut.Select(g => g.rank).Distinct().OrderBy(r => r));
		foreach (c_mp point in economy.db_mp)
			Assert.InRange(point.benoetigt.Length, 1, 4);
	}
}
