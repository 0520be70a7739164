/*
 * Runs the three shop scenes by building their objects in code and clicking through them. OpenShop
 * and OpenPremiumShop seed progression, coins and diamonds in a fresh GameData, then build the
 * controllers, buttons and windows. They keep the controllers in fields so the tests can read
 * labels, sprites and active states after each Engine.Click. Purchases are checked in GameData and
 * in the ES2 keys they save. Store is static: the constructor resets its answer to unpaid and
 * clears its request list, and the paid test turns the answer off again in finally.
 */
using UnityEngine;
using Xunit;

public class ShopTests : Host
{
	/// <summary>
	/// These fields are set by the scene setup callbacks, so a test must open its scene before
	/// reading them.
	/// </summary>
	ShopSelectionController shop;
	ShopConfirmationController confirm;
	ShopWarningController warning;
	PremiumShopController premium;
	PremiumConfirmationController premiumConfirm;
	DebtController debt;
	PromoOfferController offer;

	public ShopTests()
	{
		// xUnit builds a new instance for each test, so every test starts with an unpaid answer
		// and no recorded requests.
		Store.AnswerPaid(false);
		Store.requests.Clear();
	}

	// ---- RBRShop: weapons 1 to 4 and upgrade item 5, a confirmation and a warning window ----

	GameData OpenShop(int progression, int gold, int cash)
	{
		GameData data = StartGame();
		data.progression = progression;
		data.gold = gold;
		data.cash = cash;
		Load("RBRShop", 3, () =>
		{
			GameObject list = new GameObject("list") { tag = "listSelection" };
			shop = list.AddComponent<ShopSelectionController>();
			shop.scrollViewCamera = new GameObject("scroll camera");
			shop.yourGold = Label("your gold");
			shop.yourCash = Label("your cash");
			Child(list, "list background");
			for (int n = 1; n <= 5; n++) Entry(list, n);

			// The Yes button is in the scene before the controller that hides its window.
			GameObject root = new GameObject("confirmation");
			GameObject window = Child(root, "confirmation window");
			GameObject yes = Child(window, "confirm yes");
			yes.AddComponent<ButtonShopConfirmationYes>();
			Child(window, "confirm no").AddComponent<ButtonShopConfirmationNo>();
			confirm = root.AddComponent<ShopConfirmationController>();
			// While the confirmation is open, the list's scroll camera is hidden; Yes or No shows
			// it again.
			confirm.root = list;
			confirm.shopConfimationObject = window;
			confirm.buttonYes = yes;
			confirm.buttonPrem = Child(window, "get premium");
			confirm.labelPremium = Label("need more", window);
			confirm.labelPrice = Label("price", window);
			confirm.labelYour = Label("your balance", window);
			confirm.spriteWeapon = Sprite("weapon", window);
			confirm.spriteUpgrade = Sprite("upgrade", window);
			confirm.spriteLevel = Sprite("level", window);
			confirm.currency1 = Sprite("currency1", window);
			confirm.currency2 = Sprite("currency2", window);

			warning = new GameObject("warning").AddComponent<ShopWarningController>();
			// photo2 goes with the locked-level text and photo1 with the already-owned text, which
			// is how the tests tell the two warnings apart.
			warning.ViewShopWarning = Child(warning.gameObject, "warning view");
			warning.warningLabel = Label("warning label", warning.ViewShopWarning);
			warning.warningPhoto1 = Child(warning.ViewShopWarning, "photo1");
			warning.warningPhoto2 = Child(warning.ViewShopWarning, "photo2");
			Child(warning.ViewShopWarning, "warning yes").AddComponent<ButtonShopWarningYes>();
		});
		// One step after loading lets the controllers fill their labels before the first click.
		Engine.Step();
		return data;
	}

	static void Entry(GameObject list, int n)
	{
		GameObject go = Child(list, "listSelection" + n);
		go.AddComponent<BoxCollider>();
		ShopSelectionButton b = go.AddComponent<ShopSelectionButton>();
		// Weapons (itemType 0) have four levels and the upgrade (itemType 1) has three.
		int levels = n < 5 ? 4 : 3;
		b.itemNum = n;
		b.itemType = n < 5 ? 0 : 1;
		b.expanded = Child(go, "expanded");
		b.buttonsPurchase = new GameObject[levels];
		b.spritesIcon = new GameObject[levels];
		b.spritesPadlock = new GameObject[levels];
		b.spritesShine = new GameObject[levels];
		for (int i = 0; i < levels; i++)
		{
			b.buttonsPurchase[i] = Child(b.expanded, "buy level " + (i + 1));
			// Levels are 1-based, so buttonsPurchase[1] buys level 2.
			b.buttonsPurchase[i].AddComponent<ButtonPurchase>().level = i + 1;
			// The buy test sees level 2 grow past scale 1 within five steps and return to exactly
			// 1 once it is bought.
			b.buttonsPurchase[i].AddComponent<AnimateScale>();
			b.spritesIcon[i] = Sprite("icon", b.expanded);
			b.spritesPadlock[i] = Child(b.expanded, "padlock");
			b.spritesShine[i] = Child(b.expanded, "shine");
			b.spritesShine[i].AddComponent<tk2dAnimatedSprite>();
		}
		b.spriteShopFrame = Sprite("frame", go);
		b.spriteShopShine = Child(go, "frame shine");
		b.currentLevelsIcon = new[] { Sprite("icon a", go), Sprite("icon b", go) };
		b.currentLevelsLevel = new[] { Sprite("level a", go), Sprite("level b", go) };
		b.labelNames = new[] { Label("name a", go), Label("name b", go) };
		b.labelDesc = Label("desc", go);
	}

	/// <summary>
	/// Entries are made inside the setup callback and not kept, so each one is found by name.
	/// </summary>
	static ShopSelectionButton Item(int n) { return GameObject.Find("listSelection" + n).GetComponent<ShopSelectionButton>(); }

	[Fact]
	public void BuyingALevelWithCoinsOrDiamondsTakesThePriceRaisesTheLevelAndSaves()
	{
		// At progression 12, weapon 1 can be bought up to level 2 and the upgrade up to its
		// diamond level 3, while weapon 1 level 3 stays padlocked.
		GameData data = OpenShop(12, 2500, 20);
		Engine.Click(Item(1).gameObject);
		GameObject level2 = Item(1).buttonsPurchase[1];
		Assert.True(Item(1).spritesPadlock[2].activeInHierarchy);
		Engine.Step(5);
		Assert.True(level2.transform.localScale.x > 1f);

		Engine.Click(level2);
		Assert.False(shop.scrollViewCamera.activeInHierarchy);
		Assert.Equal("weapon1_2", SpriteName(confirm.spriteWeapon));
		// The price of 2000 coins against 2500 owned makes the balance label green and offers Yes;
		// paying leaves 500.
		Assert.Equal("2000", Text(confirm.labelPrice));
		Assert.Equal("2500", Text(confirm.labelYour));
		Assert.Equal(1f, confirm.labelYour.GetComponent<tk2dTextMesh>().color.g);
		Engine.Click(confirm.buttonYes);
		Assert.False(confirm.shopConfimationObject.activeInHierarchy);
		Assert.True(shop.scrollViewCamera.activeInHierarchy);
		Assert.Equal(500, data.gold);
		Assert.Equal(2, data.weaponLevels[0]);
		Assert.Equal("500", Text(shop.yourGold));
		Assert.Equal("Handgun Lv.2", Text(Item(1).labelNames[0]));
		Assert.False(level2.GetComponent<AnimateScale>().isAnimating);
		Assert.Equal(1f, level2.transform.localScale.x);

		// The upgrade's diamond level opens with progression and sets the top level at once.
		Engine.Click(Item(5).gameObject);
		// The diamond level costs 15 of 20 diamonds, leaving 5, and it sets the upgrade straight
		// to 3 although levels 1 and 2 were never bought.
		Engine.Click(Item(5).buttonsPurchase[2]);
		Assert.Equal("upgrade1_3", SpriteName(confirm.spriteUpgrade));
		Assert.Equal("icon_diamond", SpriteName(confirm.currency1));
		Assert.Equal("15", Text(confirm.labelPrice));
		Engine.Click(confirm.buttonYes);
		Assert.Equal(5, data.cash);
		Assert.Equal(3, data.upgradeLevels[0]);
		// The saved keys reflect both purchases, the coin one as well as the diamond one.
		Assert.Equal(500, ES2.Load<int>("goldOwned"));
		Assert.Equal(5, ES2.Load<int>("cashOwned"));
		Assert.Equal(new[] { 2, 0, 0, 0 }, ES2.LoadArray<int>("weaponLevels"));
		Assert.Equal(3, ES2.LoadArray<int>("upgradeLevels")[0]);
	}

	[Fact]
	public void AShortBalanceOffersPremiumInsteadOfYes()
	{
		// 1999 coins is one short of the 2000 price, so the balance turns red, Yes is hidden and
		// the premium button shows instead.
		GameData data = OpenShop(12, 1999, 0);
		Engine.Click(Item(1).gameObject);
		Engine.Click(Item(1).buttonsPurchase[1]);
		Assert.Equal(1f, confirm.labelYour.GetComponent<tk2dTextMesh>().color.r);
		Assert.False(confirm.buttonYes.activeInHierarchy);
		Assert.True(confirm.buttonPrem.activeInHierarchy);
		Assert.Equal("Not enough coins.\nGet more?", Text(confirm.labelPremium));
		// No closes the window without charging or raising the level.
		Engine.Click(GameObject.Find("confirm no"));
		Assert.False(confirm.shopConfimationObject.activeInHierarchy);
		Assert.Equal(1999, data.gold);
		Assert.Equal(1, data.weaponLevels[0]);
	}

	[Fact]
	public void LockedAndOwnedLevelsShowTheirWarnings()
	{
		// Progression 3 is too low for weapon 1 level 3, so even 100000 coins cannot buy it; level
		// 1 is owned from the start.
		OpenShop(3, 100000, 0);
		Engine.Click(Item(1).gameObject);
		Engine.Click(Item(1).buttonsPurchase[2]);
		Assert.Equal("Unlocks at stage 1-9\nKeep playing!", Text(warning.warningLabel));
		Assert.True(warning.warningPhoto2.activeInHierarchy);
		Assert.False(confirm.shopConfimationObject.activeInHierarchy);
		Engine.Click(GameObject.Find("warning yes"));
		Assert.False(warning.ViewShopWarning.activeInHierarchy);
		Assert.True(shop.scrollViewCamera.activeInHierarchy);

		// After the locked warning is dismissed, a second warning can open.
		Engine.Click(Item(1).buttonsPurchase[0]);
		Assert.Equal("You already\nown this.", Text(warning.warningLabel));
		Assert.True(warning.warningPhoto1.activeInHierarchy);
		Assert.False(shop.scrollViewCamera.activeInHierarchy);
	}

	// ---- RBRPremiumShop: packs 1 to 3 and the diamond conversion (item 4) ----

	GameData OpenPremiumShop(int gold, int cash)
	{
		GameData data = StartGame();
		data.gold = gold;
		data.cash = cash;
		Load("RBRPremiumShop", 4, () =>
		{
			new GameObject("InAppManager").AddComponent<InAppManager>();
			premium = new GameObject("premium").AddComponent<PremiumShopController>();
			for (int n = 1; n <= 4; n++)
			{
				// Items 1 to 3 are diamond packs with prices; item 4 converts diamonds and shows
				// no price.
				PremiumSelectionButton b = Child(premium.gameObject, "premiumSelection" + n).AddComponent<PremiumSelectionButton>();
				b.itemNum = n;
				b.nameLabel = Label("name", b.gameObject);
				b.priceLabel = Label("price", b.gameObject);
			}
			premium.yourCoinsLabel = Label("your coins");
			premium.yourDiamondsLabel = Label("your diamonds");
			premium.waitingForTransaction = new GameObject("waiting");
			premium.notification = new GameObject("notification");
			premium.notificationText = Label("notification text", premium.notification);
			Child(premium.notification, "okay").AddComponent<ButtonInAppOkay>();

			premiumConfirm = new GameObject("premium confirmation").AddComponent<PremiumConfirmationController>();
			GameObject window = Child(premiumConfirm.gameObject, "premium window");
			premiumConfirm.root = premium.gameObject;
			premiumConfirm.premiumComfirmationObject = window;
			premiumConfirm.spriteIcon = Sprite("premium icon", window);
			premiumConfirm.premiumDescText = Label("premium desc", window);
			premiumConfirm.yourDiamonds = Label("window diamonds", window);
			premiumConfirm.buttonYes = Child(window, "premium yes");
			premiumConfirm.buttonYes.AddComponent<ButtonPremiumConfirmationYes>().confirmationRoot = premiumConfirm.gameObject;
			Child(window, "premium no").AddComponent<ButtonPremiumConfirmationNo>();

			// The debt window appears only after a paid purchase and shows the dollar amount
			// spent.
			debt = new GameObject("debt").AddComponent<DebtController>();
			debt.debtLabel = Label("debt label", debt.gameObject);
			Child(debt.gameObject, "debt yes").AddComponent<ButtonDebtYes>();
		});
		Engine.Step();
		return data;
	}

	void BuyPremium(int n)
	{
		// Selecting an item opens the confirmation, and Yes then asks the store or, for item 4,
		// converts at once.
		Engine.Click(GameObject.Find("premiumSelection" + n));
		Engine.Click(premiumConfirm.buttonYes);
	}

	[Fact]
	public void APremiumPurchaseTheStoreAnswersUnpaidGivesNothing()
	{
		GameData data = OpenPremiumShop(0, 0);
		Assert.Equal("10 Diamonds", Text(GameObject.Find("premiumSelection1").GetComponent<PremiumSelectionButton>().nameLabel));
		Assert.Equal("$0.99", Text(GameObject.Find("premiumSelection1").GetComponent<PremiumSelectionButton>().priceLabel));
		Assert.False(GameObject.Find("premiumSelection4").GetComponent<PremiumSelectionButton>().priceLabel.activeInHierarchy);
		Assert.False(debt.gameObject.activeInHierarchy);

		Engine.Click(GameObject.Find("premiumSelection1"));
		Assert.Equal("icon_premium_1", SpriteName(premiumConfirm.spriteIcon));
		Assert.Equal("Buy 10 diamonds for $0.99?", Text(premiumConfirm.premiumDescText));
		Engine.Click(premiumConfirm.buttonYes);
		// Pack 1 is requested as "diamonds1". With an unpaid answer, neither cash nor debt changes
		// and the waiting indicator is gone.
		Assert.Equal(new[] { "diamonds1" }, Store.requests);
		Assert.Equal(0, data.cash);
		Assert.Equal(0f, data.debt);
		Assert.False(premiumConfirm.premiumComfirmationObject.activeInHierarchy);
		Assert.False(premium.waitingForTransaction.activeInHierarchy);
		Assert.Equal("The purchase\ndid not go through.", Text(premium.notificationText));
		Assert.False(debt.gameObject.activeInHierarchy);
		Engine.Click(GameObject.Find("okay"));
		Assert.False(premium.notification.activeInHierarchy);
	}

	[Fact]
	public void APaidPremiumPurchaseAddsTheDiamondsAndShowsTheDebt()
	{
		GameData data = OpenPremiumShop(0, 3);
		Store.AnswerPaid(true);
		try { BuyPremium(2); }
		finally { Store.AnswerPaid(false); }
		// Pack 2 adds 25 diamonds (3 to 28) and records its 1.99 price as debt, shown as "$1.99".
		Assert.Equal(28, data.cash);
		Assert.Equal(1.99f, data.debt);
		Assert.Equal("28", Text(premium.yourDiamondsLabel));
		Assert.Equal(28, ES2.Load<int>("cashOwned"));
		Assert.Equal("Thank you!\nYour diamonds are here.", Text(premium.notificationText));
		Assert.True(debt.gameObject.activeInHierarchy);
		Assert.Equal("$1.99", Text(debt.debtLabel));
		Engine.Click(GameObject.Find("debt yes"));
		Assert.False(debt.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ConvertingADiamondGivesCoinsAndNeedsADiamond()
	{
		GameData data = OpenPremiumShop(100, 1);
		// One diamond converts to 5000 coins (100 to 5100) with no store request, and the new
		// balance is saved.
		BuyPremium(4);
		Assert.Empty(Store.requests);
		Assert.Equal(0, data.cash);
		Assert.Equal(5100, data.gold);
		Assert.Equal("5100", Text(premium.yourCoinsLabel));
		Assert.Equal(5100, ES2.Load<int>("goldOwned"));

		// With no diamond left the conversion has no Yes; a pack opened next still has one.
		Engine.Click(GameObject.Find("premiumSelection4"));
		Assert.False(premiumConfirm.buttonYes.activeInHierarchy);
		Engine.Click(GameObject.Find("premium no"));
		Engine.Click(GameObject.Find("premiumSelection1"));
		Assert.True(premiumConfirm.buttonYes.activeInHierarchy);
	}

	// ---- Promo offers (0 like, 1 follow, 2 review; 3 a badge) ----

	[Fact]
	public void APromoOfferPaysOnceAndYesOpensItsPage()
	{
		GameData data = StartGame();
		// Only chapter 4's flag is unset; with this seed the badge (promo 3) reads "Very nice!".
		data.chapterCashGiven = new[] { true, true, true, false };
		Load("RBRPromo", 6, () =>
		{
			offer = new GameObject("promo offer").AddComponent<PromoOfferController>();
			offer.scrollViewCamera = new GameObject("scroll camera");
			offer.promoOfferGameObject = Child(offer.gameObject, "offer window");
			offer.promoIcon = Sprite("offer icon", offer.promoOfferGameObject);
			offer.promoLabel = Label("offer label", offer.promoOfferGameObject);
			Child(offer.promoOfferGameObject, "promo yes").AddComponent<ButtonPromoYes>();
			Child(offer.promoOfferGameObject, "promo no").AddComponent<ButtonPromoNo>();
			for (int n = 0; n < 4; n++)
			{
				ButtonPromo b = new GameObject("promo" + n).AddComponent<ButtonPromo>();
				b.promoNum = n;
				b.promoFrame = Sprite("frame", b.gameObject);
				b.promoShine = Child(b.gameObject, "shine");
				b.promoLabel = Label("label", b.gameObject);
			}
		});
		Engine.Step();
		ButtonPromo like = GameObject.Find("promo0").GetComponent<ButtonPromo>();
		Assert.Equal("Like us on Facebook", Text(like.promoLabel));
		Assert.Equal("Very nice!", Text(GameObject.Find("promo3").GetComponent<ButtonPromo>().promoLabel));

		// The like offer pays 3 diamonds as soon as it opens, before Yes is pressed.
		Engine.Click(like.gameObject);
		Assert.True(offer.promoOfferGameObject.activeInHierarchy);
		Assert.False(offer.scrollViewCamera.activeInHierarchy);
		Assert.Equal(3, data.cash);
		Assert.Equal("icon_like", SpriteName(offer.promoIcon));
		Assert.Equal("Thanks for liking us!", Text(offer.promoLabel));
		Engine.Click(GameObject.Find("promo yes"));
		// Yes opens two pages in order, after which the entry shows a thank-you label and a small
		// frame.
		Assert.Equal(new[] { "fb://page/000000000000000", "https://www.facebook.com/ExampleStudioGames" }, Application.openedURLs);
		Assert.False(offer.promoOfferGameObject.activeInHierarchy);
		Assert.True(offer.scrollViewCamera.activeInHierarchy);
		Assert.Equal("Thank you!", Text(like.promoLabel));
		Assert.Equal("shop_frame_small", SpriteName(like.promoFrame));

		// Opened again it pays nothing; No opens no page.
		Engine.Click(like.gameObject);
		Engine.Click(GameObject.Find("promo no"));
		Assert.Equal(3, data.cash);
		Assert.Equal(2, Application.openedURLs.Count);
		// The review offer (promo 2) opens a store page as the third URL.
		Engine.Click(GameObject.Find("promo2"));
		Engine.Click(GameObject.Find("promo yes"));
		Assert.Equal("market://details?id=com.example.cutekill", Application.openedURLs[2]);
	}
}
