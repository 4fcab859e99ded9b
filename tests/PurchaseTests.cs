/*
 * Buys funds through the main menu's funds dialog, against a store that answers unpaid unless
 * SoomlaStore.AnswerPaidForTests is set. An unpaid offer only logs a cancel, while a paid one
 * books its amount as IAP.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class PurchaseTests : TestWorld
{
	/// <summary>
	/// Path prefix of the funds dialog's buttons.
	/// </summary>
	const string Dialog = "UI/Dialogs/DialogIAP/";

	// The funds dialog, opened by the main menu's funds button.
	static void OpenDialog()
	{
		StartGame();
		Run("key f2", "press UI/Menus/MenuMain/ButtonFunds");
	}

	[Fact]
	public void AnUnpaidPurchaseLeavesTheBalanceAndTheDialogTakesTheNextOffer()
	{
		OpenDialog();
		// After the first cancel, the dialog still takes the next press.
		string log = Run("press " + Dialog + "Offer2", "press " + Dialog + "Offer1");

		Assert.Contains("purchase cancelled [funds_medium]", log);
		Assert.Contains("purchase cancelled [funds_small]", log);
		Assert.Equal(0, Career.finances.balance);
		Assert.Equal(0, Career.finances.stats[Career.Finance.Category.IAP]);
		Assert.Equal(0, Engine.ErrorCount);
	}

	[Fact]
	public void APaidPurchaseBooksTheOffersAmountAsIAPAndTheReportShowsItOnClose()
	{
		OpenDialog();
		// The flag is reset in finally so that later purchases are unpaid again.
		SoomlaStore.AnswerPaidForTests = true;
		try { Run("press " + Dialog + "Offer3"); }
		finally { SoomlaStore.AnswerPaidForTests = false; }

		Assert.Equal(100000, Career.finances.balance);
		Assert.Equal(100000, Career.finances.stats[Career.Finance.Category.IAP]);
		Assert.Contains("Gross/Number: CR 100,000", Run("press " + Dialog + "ButtonClose", "show UI/Menus/MenuMain/Career"));
		Assert.Equal(0, Engine.ErrorCount);
	}
}
