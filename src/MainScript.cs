/*
 * Handles main menu actions: loading the play and store scenes by build index, opening store web
 * pages, and an exit confirmation that swaps MainPanel for ExitPanel before quitting.
 */
using UnityEngine;

public class MainScript : MonoBehaviour
{
    public GameObject ExitPanel;
    public GameObject MainPanel;


    void Start()
    {
        Time.timeScale = 1;
        AdsManager.Instance.HideAdmobLargeBannerAtBottomRight();

    }

    void Update()
    {

    }

    public void Play()
    {
        Application.LoadLevel(3);
    }

    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.shootergame");
    }

    public void MoreByUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");

    }

    public void Store()
    {
        Application.LoadLevel(7);
    }

    /// <summary>
    /// Exit only opens the confirmation and shows a back-press ad; the app quits only through Yes,
    /// and No restores the menu.
    /// </summary>
    public void Exit()
    {
        MainPanel.SetActive(false);
        ExitPanel.SetActive(true);
        AdsManager.Instance.ShowBackPressAds(AdsTypeAndDefaultSetting.LevelSelectionBack);

    }

    public void No()
    {
        ExitPanel.SetActive(false);
        MainPanel.SetActive(true);
    }

    public void Yes()
    {
        Application.Quit();
    }
}
