using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-ins keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads its level through the example's Engine and reads what the console was told.
/// </summary>
public abstract class MenuTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets an empty writer.
    /// </summary>
    protected readonly StringWriter output = new StringWriter();

    protected MenuTest()
    {
        // Console.SetOut is process-wide, so output from earlier tests does not land in this
        // writer only because tests run one at a time.
        Console.SetOut(output);
    }

    protected Engine Load(int level)
    {
        Engine engine = new Engine(level);
        // Drops what Start printed, such as the banner hiding, so that assertions see only what
        // the clicks print.
        output.GetStringBuilder().Clear();
        return engine;
    }
}

public class MainMenuTests : MenuTest
{
    [Theory]
    [InlineData(1, "Ad: hide large banner at bottom right\n")]
    [InlineData(3, "Ad: hide large banner at bottom left\nAd: hide large banner at bottom right\n")]
    public void OpeningAMenuResetsTimeScaleAndHidesBanners(int level, string ads)
    {
        // Starts from 0 so that the 1 asserted below has to come from Start and not from the
        // default.
        Time.timeScale = 0;
        // Built without Load so that what Start prints stays in the output.
        new Engine(level);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(ads, output.ToString());
    }

    [Theory]
    [InlineData("Play", 3)]
    [InlineData("Store", 7)]
    public void MenuButtonsOpenTheirLevel(string handler, int level)
    {
        // Click ends the frame, so the level that the handler passed to LoadLevel is already
        // loaded when loadedLevel is read.
        Load(1).Click(handler);
        Assert.Equal(level, Application.loadedLevel);
    }

    [Theory]
    [InlineData("rateus", "OpenURL https://play.google.com/store/apps/details?id=com.example.shootergame")]
    [InlineData("MoreByUs", "OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio")]
    public void LinksOpenTheirPage(string handler, string opened)
    {
        Load(1).Click(handler);
        Assert.Contains(opened, output.ToString());
    }

    [Fact]
    public void ExitAsksForConfirmation()
    {
        Engine engine = Load(1);
        // quitRequested is static and Engine never resets it, so a Yes from an earlier run would
        // make the check below pass without this click.
        Application.quitRequested = false;
        engine.Click("Exit");
        Assert.False(engine.Objects["MainPanel"].activeSelf);
        Assert.True(engine.Objects["ExitPanel"].activeSelf);
        Assert.Contains("back-press ad", output.ToString());

        engine.Click("No");
        Assert.True(engine.Objects["MainPanel"].activeSelf);
        Assert.False(engine.Objects["ExitPanel"].activeSelf);
        Assert.False(Application.quitRequested);

        engine.Click("Yes");
        Assert.True(Application.quitRequested);
    }
}

public class MissionChoiceTests : MenuTest
{
    /// <summary>
    /// The counter and the level go together, with the level always three higher: SceneOne gives 1
    /// and level 4, and SceneThree gives 3 and level 6.
    /// </summary>
    [Theory]
    [InlineData("SceneOne", 1, 4)]
    [InlineData("SceneTwo", 2, 5)]
    [InlineData("SceneThree", 3, 6)]
    public void ChoosingAMissionLoadsIt(string handler, int counter, int level)
    {
        // The counter is static, so it is reset to show that the click alone set it.
        SceneSelection.sceneCounter = 0;
        Load(3).Click(handler);
        Assert.Equal(counter, SceneSelection.sceneCounter);
        Assert.Equal(level, Application.loadedLevel);
    }

    /// <summary>
    /// The main menu loads when the frame ends, so the ad asked for after LoadLevel comes first.
    /// </summary>
    [Theory]
    [InlineData(3, "Back")]
    [InlineData(7, "BackButton")]
    public void BackShowsTheAdThenOpensTheMainMenu(int level, string handler)
    {
        // The output is not cleared between the handler and the load at frame end, so the
        // back-press ad comes first. Then Start of level 1 hides the right banner.
        Load(level).Click(handler);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("Ad: show back-press ad, LevelSelectionBack\nAd: hide large banner at bottom right\n", output.ToString());
    }
}

public class WeaponShopTests : MenuTest
{
    /// <summary>
    /// Field names on the shop script. Each must exist, or the Objects lookup in Active throws.
    /// </summary>
    static readonly string[] Panels = { "M1911Panel", "ShootGunPanel", "M4GunPanel", "GrenadePanel", "SniperPanel", "Ak47Panel", "M5Panel" };
    static readonly string[] Popups = { "m4Purchase", "m5Purchase", "shotPurchase", "grenadePurchase", "ak47Purchase", "sniperPurchase",
        "m4Low", "m5Low", "shotLow", "ak47Low", "sniperLow", "grenadelow" };
    /// <summary>
    /// The unlock keys that OpenShop sets to the same value before the shop starts.
    /// </summary>
    static readonly string[] Flags = { "shootGun", "m4GunPrefs", "grenadePrfs", "sniperPrefs", "ak47Gun", "m5GunPrefs" };
    static readonly string[] Weapons = { "ShootGun", "M4", "Grenade", "Sniper", "AK47", "M5" };

    /// <summary>
    /// Weapon number key and value, unlock flag, button prefix, panel, confirmation and its OK,
    /// low-balance popup and its OK (the grenade's has none).
    /// </summary>
    record Purchase(string Handler, int Price, string NumberKey, int Number, string Flag, string Weapon,
        string Panel, string Confirmation, string Ok, string Low, string LowOk);

    static readonly Purchase[] Purchases =
    {
        new Purchase("ShootGunPurchaseButton", 2500, "shootGun", 2, "shootGun", "ShootGun", "ShootGunPanel", "shotPurchase", "OkShoot", "shotLow", "OKShotLow"),
        new Purchase("M4PurchaseButton", 1500, "m4Gun", 3, "m4GunPrefs", "M4", "M4GunPanel", "m4Purchase", "OkM4", "m4Low", "OKM4Low"),
        new Purchase("GrenadePurchaseButton", 2000, "grenade", 4, "grenadePrfs", "Grenade", "GrenadePanel", "grenadePurchase", "OkGrenades", "grenadelow", null),
        new Purchase("SniperPurchaseButton", 5000, "sniper", 5, "sniperPrefs", "Sniper", "SniperPanel", "sniperPurchase", "OKSniper", "sniperLow", "OKSniperLow"),
        new Purchase("AK47PurchaseButton", 3500, "ak47", 6, "ak47Gun", "AK47", "Ak47Panel", "ak47Purchase", "OKAK", "ak47Low", "OKAk47Low"),
        new Purchase("M5PurchaseButton", 2000, "m5Gun", 7, "m5GunPrefs", "M5", "M5Panel", "m5Purchase", "OKM5", "m5Low", "OKM5Low"),
    };

    /// <summary>
    /// One theory case for each row of Purchases, given by its handler name.
    /// </summary>
    public static TheoryData<string> PurchaseHandlers => new TheoryData<string>(Purchases.Select(p => p.Handler));

    /// <summary>
    /// PlayerPrefs is written before the Engine is built because Start reads it, as the balance
    /// text checked below shows. The values stay in memory; nothing here calls Save.
    /// </summary>
    static Engine OpenShop(int money, int flags = 0)
    {
        PlayerPrefs.SetInt("Money", money);
        foreach (string flag in Flags)
            PlayerPrefs.SetInt(flag, flags);
        return new Engine(7);
    }

    static bool Active(Engine engine, string name) => engine.Objects[name].activeSelf;

    /// <summary>
    /// Lock and buy buttons hidden and unlock button shown; ForSale asserts the opposite of all
    /// three.
    /// </summary>
    static bool Owned(Engine engine, string weapon) =>
        !Active(engine, weapon + "lockButton") && Active(engine, weapon + "UnlockButton") && !Active(engine, weapon + "BuyButton");

    static bool ForSale(Engine engine, string weapon) =>
        Active(engine, weapon + "lockButton") && !Active(engine, weapon + "UnlockButton") && Active(engine, weapon + "BuyButton");

    [Fact]
    public void OpeningShowsTheBalanceAndM1911AloneThenFollowsPlayerPrefs()
    {
        Engine engine = OpenShop(2000);
        Assert.Equal("2000", engine.Texts["totalCash"].text);
        Assert.Equal(new[] { "M1911Panel" }, Panels.Where(p => Active(engine, p)));
        Assert.DoesNotContain(Popups, p => Active(engine, p));
        Assert.All(Weapons, w => Assert.True(ForSale(engine, w)));

        // Changed after loading. The click's frame, which ends with Update, must show the new
        // balance and mark M4 as owned.
        PlayerPrefs.SetInt("Money", 700);
        PlayerPrefs.SetInt("m4GunPrefs", 1);
        engine.Click("M1911Button");
        Assert.Equal("700", engine.Texts["totalCash"].text);
        Assert.True(Owned(engine, "M4"));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void SavedUnlockFlagsSetTheButtonsAtStart(int flag, bool owned)
    {
        Engine engine = OpenShop(0, flag);
        Assert.All(Weapons, w => Assert.True(owned ? Owned(engine, w) : ForSale(engine, w)));
    }

    [Theory]
    [InlineData("M1911Button", "M1911Panel")]
    [InlineData("ShootGunButton", "ShootGunPanel")]
    [InlineData("M4GunButton", "M4GunPanel")]
    [InlineData("GrenadeButton", "GrenadePanel")]
    [InlineData("SniperButton", "SniperPanel")]
    [InlineData("Ak47Button", "Ak47Panel")]
    [InlineData("M5Button", "M5Panel")]
    public void PanelButtonShowsItsPanelAlone(string handler, string panel)
    {
        Engine engine = OpenShop(0);
        // All panels are switched on first, so the assertion shows that the handler hides every
        // other panel.
        foreach (string p in Panels)
            engine.Objects[p].SetActive(true);
        engine.Click(handler);
        Assert.Equal(new[] { panel }, Panels.Where(p => Active(engine, p)));
    }

    [Theory]
    [MemberData(nameof(PurchaseHandlers))]
    public void ExactPriceBuysAndSaves(string handler)
    {
        // Deconstructs the positional record. Discards stand for the fields that this test does
        // not use.
        var (_, price, numberKey, number, flag, weapon, _, purchase, ok, low, _) = Purchases.Single(p => p.Handler == handler);
        Engine engine = OpenShop(price);
        // Cleared so that the stored number below can only come from the purchase. For example, M4
        // at 1500 must leave Money=0, m4GunPrefs=1 and m4Gun=3.
        PlayerPrefs.SetInt(numberKey, 0);
        // -1 is not a reachable balance here, so reading 0 afterwards proves that the purchase set
        // Cash.
        GameController.Cash = -1;
        // With the file gone, finding it afterwards shows that the click itself called Save.
        File.Delete("PlayerPrefs.txt");

        engine.Click(handler);
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, PlayerPrefs.GetInt(flag));
        Assert.Equal(0, GameController.Cash);
        // Saved at once, so a game closed by the system before it quits keeps the purchase. The
        // shotgun's flag shares its key with the weapon number and overwrites it.
        string[] saved = File.ReadAllLines("PlayerPrefs.txt");
        Assert.Contains("Money=0", saved);
        Assert.Contains(flag + "=1", saved);
        if (numberKey != flag)
            Assert.Contains(numberKey + "=" + number, saved);
        Assert.Equal("0", engine.Texts["totalCash"].text);
        Assert.True(Owned(engine, weapon));
        Assert.True(Active(engine, purchase));
        Assert.False(Active(engine, low));

        // The confirmation's OK only hides the confirmation.
        engine.Click(ok);
        Assert.False(Active(engine, purchase));
    }

    [Theory]
    [MemberData(nameof(PurchaseHandlers))]
    public void OneShortOfThePriceWarnsAndSavesNothing(string handler)
    {
        var (_, price, _, _, flag, weapon, panel, purchase, _, low, lowOk) = Purchases.Single(p => p.Handler == handler);
        // One below the price, for example 4999 for the 5000 sniper, must be refused.
        Engine engine = OpenShop(price - 1);
        // Shown first so that the warning can be seen hiding it and the low popup's OK can be seen
        // bringing it back.
        engine.Objects[panel].SetActive(true);
        File.Delete("PlayerPrefs.txt");

        engine.Click(handler);
        Assert.True(Active(engine, low));
        Assert.False(Active(engine, panel));
        Assert.False(Active(engine, purchase));
        Assert.Equal(price - 1, PlayerPrefs.GetInt("Money"));
        Assert.Equal(0, PlayerPrefs.GetInt(flag));
        Assert.True(ForSale(engine, weapon));
        // No file means the refused purchase never called Save.
        Assert.False(File.Exists("PlayerPrefs.txt"));

        // The grenade's row has no OK for its low popup, so that step is skipped.
        if (lowOk != null)
        {
            engine.Click(lowOk);
            Assert.False(Active(engine, low));
            Assert.True(Active(engine, panel));
        }
    }

    [Fact]
    public void OkButtonReloadsTheShopAndRereadsTheBalance()
    {
        Engine engine = OpenShop(1000);
        engine.Click("M4PurchaseButton");
        Assert.True(Active(engine, "m4Low"));

        // The balance is raised while the m4Low popup is open. The reloaded shop must read this
        // new value at Start.
        PlayerPrefs.SetInt("Money", 1500);
        // Loading level 7 again clears and refills Objects, so the checks below read the new
        // scene's objects, on which no popup is active.
        engine.Click("OkButton");
        Assert.Equal(7, Application.loadedLevel);
        Assert.DoesNotContain(Popups, p => Active(engine, p));

        engine.Click("M4PurchaseButton");
        // Paying 1500 out of 1500 leaves 0, which shows that the reload read the raised balance.
        Assert.Equal(0, PlayerPrefs.GetInt("Money"));
    }
}
