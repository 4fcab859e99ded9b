/*
 * Career.Finance clamps its balance at zero but books every signed amount into its category, so
 * 100 and then -150 leave a balance of 0.
 */
using Xunit;

public class CareerTests : TestWorld
{
	[Fact]
	public void FinanceBalanceStopsAtZeroWhileTheCategoryRecordsTheFullAmount()
	{
		Career.Finance finance = new Career.Finance();
		finance.Adjust(100, Career.Finance.Category.Delivery);
		finance.Adjust(-150, Career.Finance.Category.Fuel);

		Assert.Equal(0, finance.balance);
		Assert.Equal(-150, finance.stats[Career.Finance.Category.Fuel]);
		Assert.Equal(100, finance.stats[Career.Finance.Category.Delivery]);
	}
}
