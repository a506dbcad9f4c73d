/*
 * Level picker where each button records its choice in the static sceneCounter and loads the
 * matching scene, build indices 4 to 6 for choices 1 to 3.
 */
using UnityEngine;

public class SceneSelection : MonoBehaviour
{
    /// <summary>
    /// Static, so the value survives the scene load that follows it; it stays 0 until a choice is
    /// made.
    /// </summary>
    public static int sceneCounter = 0;

    void Start()
    {
        Time.timeScale = 1;
        AdsManager.Instance.HideAdmobLargeBannerAtBottomLeft();
        AdsManager.Instance.HideAdmobLargeBannerAtBottomRight();
    }

    void Update()
    {

    }

    public void SceneOne()
    {
        sceneCounter = 1;
        Application.LoadLevel(4);
    }

    public void SceneTwo()
    {
        sceneCounter = 2;
        Application.LoadLevel(5);
    }

    public void SceneThree()
    {
        sceneCounter = 3;
        Application.LoadLevel(6);
    }

    public void Back()
    {
        Application.LoadLevel(1);
        AdsManager.Instance.ShowBackPressAds(AdsTypeAndDefaultSetting.LevelSelectionBack);
    }
}
