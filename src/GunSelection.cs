/*
 * Drives a weapon shop screen where one weapon panel is shown at a time and purchases are paid
 * from a cached copy of the saved balance, with each purchase recorded in PlayerPrefs. Start hides
 * every popup, caches the balance in TempCash, and sets each weapon's lock, unlock and buy buttons
 * from its saved flag. Update repeats the cash label and button refresh every frame, so the screen
 * follows PlayerPrefs. A purchase either shows a low-balance popup and hides the panel, or
 * subtracts the price, saves the new balance and flags, and shows a confirmation popup. Matching
 * OK handlers close those popups.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Inspector-assigned objects fall into groups: seven weapon panels, a buy, unlock and lock
/// button for each weapon, and purchase and low-balance popups for the six weapons that can be
/// bought.
/// </summary>
public class GunSelection : MonoBehaviour {

    /// <summary>
    /// These are the content panels, one per weapon; each tab method below leaves exactly one of
    /// these seven active.
    /// </summary>
    public GameObject M1911Panel;
    public GameObject ShootGunPanel;
    public GameObject M4GunPanel;
    public GameObject SniperPanel;
    public GameObject Ak47Panel;
    public GameObject M5Panel;
    public GameObject GrenadePanel;

    /// <summary>
    /// Each weapon has a trio of buy, unlock and lock buttons. When the saved flag is 1, only the
    /// unlock button shows; when it is 0, the lock and buy buttons show.
    /// </summary>
    public GameObject M1911BuyButton;
    public GameObject ShootGunBuyButton;
    public GameObject M4BuyButton;
    public GameObject GrenadeBuyButton;
    public GameObject SniperBuyButton;
    public GameObject AK47BuyButton;
    public GameObject M5BuyButton;

    public GameObject M1911UnlockButton;
    public GameObject ShootGunUnlockButton;
    public GameObject M4UnlockButton;
    public GameObject GrenadeUnlockButton;
    public GameObject SniperUnlockButton;
    public GameObject AK47UnlockButton;
    public GameObject M5UnlockButton;

    public GameObject M1911lockButton;
    public GameObject ShootGunlockButton;
    public GameObject M4lockButton;
    public GameObject GrenadelockButton;
    public GameObject SniperlockButton;
    public GameObject AK47lockButton;
    public GameObject M5lockButton;

	public GameObject WarningPanel;
    /// <summary>
    /// These confirmation popups are shown after a successful purchase and hidden by the handlers
    /// in the buy buttons region.
    /// </summary>
    public GameObject m4Purchase;
    public GameObject m5Purchase;
    public GameObject shotPurchase;
    public GameObject grenadePurchase;
    public GameObject ak47Purchase;
    public GameObject sniperPurchase;

    /// <summary>
    /// These low-balance popups are shown when TempCash is below a weapon's price; the failed
    /// purchase also hides that weapon's panel.
    /// </summary>
    public GameObject m4Low;
    public GameObject m5Low;
    public GameObject shotLow;
    public GameObject ak47Low;
    public GameObject sniperLow;
    public GameObject grenadelow;

    public Text totalCash;
    /// <summary>
    /// Working copy of the balance, filled once in Start from the "Money" key and reduced by each
    /// purchase. Update does not re-read it, so only reloading the scene resynchronises it with the
    /// saved value.
    /// </summary>
    private int TempCash;
    /// <summary>
    /// These are static, so their values persist across scene loads and are shared by every
    /// instance. Each holds the number its purchase writes under the weapon key (2 to 7) and stays
    /// at the default of 0 until then.
    /// </summary>
    public static int ShootGun;
    public static int M4Gun;
    public static int Grenade;
    public static int Sniper;
    public static int AK47;
    public static int M5;
    public static int M1911 = 0;

    /// <summary>
    /// A purchase sets the matching field to 1 and writes it as that weapon's unlock flag.
    /// </summary>
    public static int M1911Prefrence;
    public static int ShootGunPrefrence;
    public static int M4GunPrefrence;
    public static int GrenadePrefrence;
    public static int SniperPrefrence;
    public static int AK47Prefrence;
    public static int M5Prefrence;

    /// <summary>
    /// Puts the screen in a known state: the M1911 panel open and every other panel and popup
    /// hidden. It then reads the balance and each unlock flag.
    /// </summary>
    void Start()
    {
        AdsManager.Instance.HideAdmobLargeBannerAtBottomLeft();
        AdsManager.Instance.HideAdmobLargeBannerAtBottomRight();

        // Sets time to normal speed, because a scale of 0 left over from elsewhere would freeze
        // time-scaled behaviour on this screen.
        Time.timeScale = 1;

        M1911Panel.SetActive(true);
        ShootGunPanel.SetActive(false);
        M4GunPanel.SetActive(false);			
        GrenadePanel.SetActive(false);
        SniperPanel.SetActive(false);			
        Ak47Panel.SetActive(false);				
        M5Panel.SetActive(false);

        m4Purchase.SetActive(false);
        m5Purchase.SetActive(false);
        shotPurchase.SetActive(false);
        grenadePurchase.SetActive(false);
        ak47Purchase.SetActive(false);
        sniperPurchase.SetActive(false);

        m4Low.SetActive(false);
        m5Low.SetActive(false);
        shotLow.SetActive(false);
        ak47Low.SetActive(false);
        sniperLow.SetActive(false);
        grenadelow.SetActive(false);

        Time.timeScale = 1;

        // GetInt returns 0 when "Money" was never saved, so the label shows "0". TempCash is then
        // parsed back from this text; for example, a saved 4200 becomes "4200" and then 4200.
        totalCash.text = "" + PlayerPrefs.GetInt("Money");
        TempCash = int.Parse(totalCash.text);
        print(TempCash);

        // Each flag is tested for 1 (unlocked) and 0 (locked) separately, so any other stored
        // value matches neither branch and leaves that trio as laid out in the scene. The
        // "shootGun" key holds 2 only for a moment inside a shotgun purchase.
        if (PlayerPrefs.GetInt("shootGun") == 1)
        {
            ShootGunlockButton.SetActive(false);
            ShootGunUnlockButton.SetActive(true);
            ShootGunBuyButton.SetActive(false);       
        }
        if (PlayerPrefs.GetInt("shootGun") == 0)
        {
            ShootGunlockButton.SetActive(true);
            ShootGunUnlockButton.SetActive(false);
            ShootGunBuyButton.SetActive(true);    
        }

        if (PlayerPrefs.GetInt("m4GunPrefs") == 1)
        {
            M4lockButton.SetActive(false);
            M4UnlockButton.SetActive(true);
            M4BuyButton.SetActive(false);       
        }
        if (PlayerPrefs.GetInt("m4GunPrefs") == 0)
        {
            M4lockButton.SetActive(true);
            M4UnlockButton.SetActive(false);
            M4BuyButton.SetActive(true);       
        }

        if (PlayerPrefs.GetInt("grenadePrfs") == 1)
        {
            GrenadelockButton.SetActive(false);
            GrenadeUnlockButton.SetActive(true);
            GrenadeBuyButton.SetActive(false);        
        }
        if (PlayerPrefs.GetInt("grenadePrfs") == 0)
        {
            GrenadelockButton.SetActive(true);
            GrenadeUnlockButton.SetActive(false);
            GrenadeBuyButton.SetActive(true);        
        }

        if (PlayerPrefs.GetInt("sniperPrefs") == 1)
        {
            SniperlockButton.SetActive(false);
            SniperUnlockButton.SetActive(true);
            SniperBuyButton.SetActive(false);       
        }
        if (PlayerPrefs.GetInt("sniperPrefs") == 0)
        {
            SniperlockButton.SetActive(true);
            SniperUnlockButton.SetActive(false);
            SniperBuyButton.SetActive(true);      
        }

        if (PlayerPrefs.GetInt("ak47Gun") == 1)
        {
            AK47lockButton.SetActive(false);
            AK47UnlockButton.SetActive(true);
            AK47BuyButton.SetActive(false);       
        }
        if (PlayerPrefs.GetInt("ak47Gun") == 0)
        {
            AK47lockButton.SetActive(true);
            AK47UnlockButton.SetActive(false);
            AK47BuyButton.SetActive(true);        
        }
 
        if (PlayerPrefs.GetInt("m5GunPrefs") == 1)
        {
            M5lockButton.SetActive(false);
            M5UnlockButton.SetActive(true);
            M5BuyButton.SetActive(false);        
        }
        if (PlayerPrefs.GetInt("m5GunPrefs") == 0)
        {
            M5lockButton.SetActive(true);
            M5UnlockButton.SetActive(false);
            M5BuyButton.SetActive(true);        
        }
    }

    /// <summary>
    /// Reapplies the cash label and every button trio from PlayerPrefs each frame, so a purchase
    /// shows here even if its OK handler is never pressed. The label can change while TempCash does
    /// not.
    /// </summary>
    void Update()
    {
        // Banners are hidden every frame, not just in Start, so any banner shown later is hidden
        // again within a frame.
        AdsManager.Instance.HideAdmobLargeBannerAtBottomLeft();
        AdsManager.Instance.HideAdmobLargeBannerAtBottomRight();

        // Reads the saved key rather than TempCash; after a purchase both hold the same amount
        // because the reduced balance is saved at once.
        totalCash.text = "" + PlayerPrefs.GetInt("Money");

        if (PlayerPrefs.GetInt("shootGun") == 1)
        {
            ShootGunlockButton.SetActive(false);
            ShootGunUnlockButton.SetActive(true);
            ShootGunBuyButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt("shootGun") == 0)
        {
            ShootGunlockButton.SetActive(true);
            ShootGunUnlockButton.SetActive(false);
            ShootGunBuyButton.SetActive(true);
        }

        if (PlayerPrefs.GetInt("m4GunPrefs") == 1)
        {
            M4lockButton.SetActive(false);
            M4UnlockButton.SetActive(true);
            M4BuyButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt("m4GunPrefs") == 0)
        {
            M4lockButton.SetActive(true);
            M4UnlockButton.SetActive(false);
            M4BuyButton.SetActive(true);
        }

        if (PlayerPrefs.GetInt("grenadePrfs") == 1)
        {
            GrenadelockButton.SetActive(false);
            GrenadeUnlockButton.SetActive(true);
            GrenadeBuyButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt("grenadePrfs") == 0)
        {
            GrenadelockButton.SetActive(true);
            GrenadeUnlockButton.SetActive(false);
            GrenadeBuyButton.SetActive(true);
        }

        if (PlayerPrefs.GetInt("sniperPrefs") == 1)
        {
            SniperlockButton.SetActive(false);
            SniperUnlockButton.SetActive(true);
            SniperBuyButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt("sniperPrefs") == 0)
        {
            SniperlockButton.SetActive(true);
            SniperUnlockButton.SetActive(false);
            SniperBuyButton.SetActive(true);
        }

        if (PlayerPrefs.GetInt("ak47Gun") == 1)
        {
            AK47lockButton.SetActive(false);
            AK47UnlockButton.SetActive(true);
            AK47BuyButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt("ak47Gun") == 0)
        {
            AK47lockButton.SetActive(true);
            AK47UnlockButton.SetActive(false);
            AK47BuyButton.SetActive(true);
        }

        if (PlayerPrefs.GetInt("m5GunPrefs") == 1)
        {
            M5lockButton.SetActive(false);
            M5UnlockButton.SetActive(true);
            M5BuyButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt("m5GunPrefs") == 0)
        {
            M5lockButton.SetActive(true);
            M5UnlockButton.SetActive(false);
            M5BuyButton.SetActive(true);
        }
    }

    /// <summary>
    /// Each of the seven tab handlers activates its own panel and deactivates the other six, so
    /// after any tab press exactly one panel is visible.
    /// </summary>
    public void M1911Button()
    {
        M1911Panel.SetActive(true);
        ShootGunPanel.SetActive(false);
		M4GunPanel.SetActive(false);
        GrenadePanel.SetActive(false);
		SniperPanel.SetActive(false);
		Ak47Panel.SetActive(false);
		M5Panel.SetActive(false);
    }

    public void ShootGunButton()
    {
        M1911Panel.SetActive(false);
        ShootGunPanel.SetActive(true);
		M4GunPanel.SetActive(false);
        GrenadePanel.SetActive(false);
		SniperPanel.SetActive(false);
		Ak47Panel.SetActive(false);
		M5Panel.SetActive(false);
    }

    public void M4GunButton()
    {
        M1911Panel.SetActive(false);
        ShootGunPanel.SetActive(false);
		M4GunPanel.SetActive(true);
        GrenadePanel.SetActive(false);
		SniperPanel.SetActive(false);
		Ak47Panel.SetActive(false);
		M5Panel.SetActive(false);
    }

    public void GrenadeButton()
    {
        M1911Panel.SetActive(false);
        ShootGunPanel.SetActive(false);
		M4GunPanel.SetActive(false);
        GrenadePanel.SetActive(true);
		SniperPanel.SetActive(false);
		Ak47Panel.SetActive(false);
		M5Panel.SetActive(false);
    }

    public void SniperButton()
    {
        M1911Panel.SetActive(false);
        ShootGunPanel.SetActive(false);
		M4GunPanel.SetActive(false);
        GrenadePanel.SetActive(false);
		SniperPanel.SetActive(true);
		Ak47Panel.SetActive(false);
		M5Panel.SetActive(false);
    }

    public void Ak47Button()
    {
        M1911Panel.SetActive(false);
        ShootGunPanel.SetActive(false);
		M4GunPanel.SetActive(false);
        GrenadePanel.SetActive(false);
		SniperPanel.SetActive(false);
		Ak47Panel.SetActive(true);
		M5Panel.SetActive(false);
    }

    public void M5Button()
    {
        M1911Panel.SetActive(false);
        ShootGunPanel.SetActive(false);
		M4GunPanel.SetActive(false);
        GrenadePanel.SetActive(false);
		SniperPanel.SetActive(false);
		Ak47Panel.SetActive(false);
		M5Panel.SetActive(true);
    }
    #region Shootgun
    /// <summary>
    /// The price is 2500. The two ifs test opposite conditions on TempCash, so exactly one runs,
    /// and the first branch leaves TempCash unchanged for the second test. For example, 3000 leaves
    /// 500 saved under "Money", while 2499 shows the low popup instead; exactly 2500 buys.
    /// </summary>
    public void ShootGunPurchaseButton()
    {
        if (TempCash < 2500)
        {
            // Hiding the panel leaves the popup on its own; OKShotLow reverses both steps.
            shotLow.SetActive(true);
            ShootGunPanel.SetActive(false);
        }

        if (TempCash >= 2500)
        {
            // Only TempCash is reduced here; the label picks up the new amount from the saved key
            // on the next Update.
            TempCash = TempCash - 2500;
            ShootGun = 2;
            PlayerPrefs.SetInt("shootGun", ShootGun);
            PlayerPrefs.Save();

            // GameController.Cash is set to the reduced balance before saving, so that static and
            // the "Money" key agree after the purchase.
            GameController.Cash = TempCash;
            print(GameController.Cash);

            PlayerPrefs.SetInt("Money", GameController.Cash);
            PlayerPrefs.Save();

            // The trio is switched at once rather than on the next frame of Update.
            ShootGunlockButton.SetActive(false);
            ShootGunUnlockButton.SetActive(true);
            ShootGunBuyButton.SetActive(false);

            // "shootGun" is both the weapon-number key written above and the unlock flag, so this
            // write leaves it at 1. It is saved at once, as the balance was.
            ShootGunPrefrence = 1;
            PlayerPrefs.SetInt("shootGun", ShootGunPrefrence);
            PlayerPrefs.Save();
            // The confirmation popup stays open until OkShoot hides it; the shotgun panel stays
            // visible beneath it.
            shotPurchase.SetActive(true);
        }
    }
    #endregion

    #region M4Gun
    /// <summary>
    /// The price is 1500. The method stores 3 under "m4Gun" and the unlock flag under "m4GunPrefs",
    /// which is the key Start and Update read. With exactly 1500 the purchase goes through and
    /// leaves 0.
    /// </summary>
    public void M4PurchaseButton()
    {
        if (TempCash < 1500)
        {
            m4Low.SetActive(true);
            M4GunPanel.SetActive(false);
        }

        if (TempCash >= 1500)
        {

            TempCash = TempCash - 1500;
            M4Gun = 3;
            // Each write is saved straight away, so the keys reach storage in order: weapon
            // number, then balance, then flag.
            PlayerPrefs.SetInt("m4Gun", M4Gun);
            PlayerPrefs.Save();

            GameController.Cash = TempCash;
            PlayerPrefs.SetInt("Money", GameController.Cash);
            PlayerPrefs.Save();

            M4lockButton.SetActive(false);
            M4UnlockButton.SetActive(true);
            M4BuyButton.SetActive(false);

            M4GunPrefrence = 1;
            PlayerPrefs.SetInt("m4GunPrefs", M4GunPrefrence);
            PlayerPrefs.Save();

            m4Purchase.SetActive(true);
        }
    }
    #endregion

    #region Grenade
    /// <summary>
    /// The price is 2000. The method stores 4 under "grenade" and the flag under "grenadePrfs", the
    /// spelling Start and Update read, so all three places must change together if the key is
    /// renamed.
    /// </summary>
    public void GrenadePurchaseButton()
    {
        if (TempCash < 2000)
        {
            grenadelow.SetActive(true);
            GrenadePanel.SetActive(false);
        }

        if (TempCash >= 2000)
        {
            TempCash = TempCash - 2000;
            Grenade = 4;
            PlayerPrefs.SetInt("grenade", Grenade);
            PlayerPrefs.Save();

            GameController.Cash = TempCash;
            PlayerPrefs.SetInt("Money", GameController.Cash);
            PlayerPrefs.Save();

            GrenadelockButton.SetActive(false);
            GrenadeUnlockButton.SetActive(true);
            GrenadeBuyButton.SetActive(false);

            GrenadePrefrence = 1;
            PlayerPrefs.SetInt("grenadePrfs", GrenadePrefrence);
            PlayerPrefs.Save();

            grenadePurchase.SetActive(true);
        }
    }
    #endregion	

    #region Sniper
    /// <summary>
    /// The price is 5000, the highest here. The method stores 5 under "sniper" and the flag under
    /// "sniperPrefs"; for example, 4999 shows sniperLow and hides SniperPanel.
    /// </summary>
    public void SniperPurchaseButton()
    {
        if (TempCash < 5000)
        {
            sniperLow.SetActive(true);
            SniperPanel.SetActive(false);
        }

        if (TempCash >= 5000)
        {
            TempCash = TempCash - 5000;
            Sniper = 5;
            PlayerPrefs.SetInt("sniper", Sniper);
            PlayerPrefs.Save();

            GameController.Cash = TempCash;
            PlayerPrefs.SetInt("Money", GameController.Cash);
            PlayerPrefs.Save();

            SniperlockButton.SetActive(false);
            SniperUnlockButton.SetActive(true);
            SniperBuyButton.SetActive(false);

            SniperPrefrence = 1;
            PlayerPrefs.SetInt("sniperPrefs", SniperPrefrence);
            PlayerPrefs.Save();

            sniperPurchase.SetActive(true);
        }
    }
    #endregion

    #region AK47
    /// <summary>
    /// The price is 3500. The method stores 6 under "ak47", while the flag goes to a separate key,
    /// "ak47Gun", which is the one the buttons are driven by.
    /// </summary>
    public void AK47PurchaseButton()
    {
        if (TempCash < 3500)
        {
            ak47Low.SetActive(true);
            Ak47Panel.SetActive(false);
        }

        if (TempCash >= 3500)
        {

            TempCash = TempCash - 3500;
            AK47 = 6;
            PlayerPrefs.SetInt("ak47", AK47);
            PlayerPrefs.Save();

            GameController.Cash = TempCash;
            PlayerPrefs.SetInt("Money", GameController.Cash);
            PlayerPrefs.Save();

            AK47lockButton.SetActive(false);
            AK47UnlockButton.SetActive(true);
            AK47BuyButton.SetActive(false);

            AK47Prefrence = 1;
            PlayerPrefs.SetInt("ak47Gun", AK47Prefrence);
            PlayerPrefs.Save();

            ak47Purchase.SetActive(true);
        }
    }
    #endregion

    #region M5
    /// <summary>
    /// The price is 2000, the same as the grenade. The method stores 7 under "m5Gun" and the flag
    /// under "m5GunPrefs"; for example, 2500 leaves 500.
    /// </summary>
    public void M5PurchaseButton()
    {
        if (TempCash < 2000)
        {
            m5Low.SetActive(true);
            M5Panel.SetActive(false);
        }

        if (TempCash >= 2000)
        {
            TempCash = TempCash - 2000;
            M5 = 7;
            PlayerPrefs.SetInt("m5Gun", M5);
            PlayerPrefs.Save();

            GameController.Cash = TempCash;
            PlayerPrefs.SetInt("Money", GameController.Cash);
            PlayerPrefs.Save();

            M5lockButton.SetActive(false);
            M5UnlockButton.SetActive(true);
            M5BuyButton.SetActive(false);

            M5Prefrence = 1;
            PlayerPrefs.SetInt("m5GunPrefs", M5Prefrence);
            PlayerPrefs.Save();

            m5Purchase.SetActive(true);
        }
    }
    #endregion

    #region Low Balance
    /// <summary>
    /// Each low-balance handler closes its popup and shows again the weapon panel that the failed
    /// purchase hid.
    /// </summary>
    public void OKM4Low()
    {
        m4Low.SetActive(false);
        M4GunPanel.SetActive(true);
    }
    public void OKM5Low()
    {
        m5Low.SetActive(false);
        M5Panel.SetActive(true);
    }
    public void OKShotLow()
    {
        shotLow.SetActive(false);
        ShootGunPanel.SetActive(true);
    }

    public void OKSniperLow()
    {
        sniperLow.SetActive(false);
        SniperPanel.SetActive(true);
    }

    public void OKAk47Low()
    {
        ak47Low.SetActive(false);
        Ak47Panel.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Reloads the current scene, which runs Start again and so re-reads TempCash from the saved
    /// "Money".
    /// </summary>
    public void OkButton()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
    #region buy buttons
    /// <summary>
    /// Each confirmation handler sets its trio to the unlocked state, the same state Update
    /// enforces, then hides its popup; the weapon panel is left as it was.
    /// </summary>
    public void OkM4()
    {
        M4lockButton.SetActive(false);
        M4UnlockButton.SetActive(true);
        M4BuyButton.SetActive(false);

        m4Purchase.SetActive(false);
    }

    public void OKM5()
    {
        M5lockButton.SetActive(false);
        M5UnlockButton.SetActive(true);
        M5BuyButton.SetActive(false);

        m5Purchase.SetActive(false);
    }

    public void OkShoot()
    {
        ShootGunlockButton.SetActive(false);
        ShootGunUnlockButton.SetActive(true);
        ShootGunBuyButton.SetActive(false);

        shotPurchase.SetActive(false);
    }

    public void OKSniper()
    {
        SniperlockButton.SetActive(false);
        SniperUnlockButton.SetActive(true);
        SniperBuyButton.SetActive(false);

        sniperPurchase.SetActive(false);
    }

    public void OKAK()
    {
        AK47lockButton.SetActive(false);
        AK47UnlockButton.SetActive(true);
        AK47BuyButton.SetActive(false);

        ak47Purchase.SetActive(false);
    }

    public void OkGrenades()
    {
        GrenadelockButton.SetActive(false);
        GrenadeUnlockButton.SetActive(true);
        GrenadeBuyButton.SetActive(false);

        grenadePurchase.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Loads build index 1, then requests the back-press ad with the same setting the other screens
    /// pass.
    /// </summary>
    public void BackButton()
    {
        Application.LoadLevel(1);
        AdsManager.Instance.ShowBackPressAds(AdsTypeAndDefaultSetting.LevelSelectionBack);
    }
}
