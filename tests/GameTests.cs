using UnityEngine;
using Xunit;

// The stand-in engine is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, driven through the example's game scene with the host's calls, as its commands do.
/// </summary>
public class GameTests
{
    static GameObject Load()
    {
        PlayerPrefs.DeleteAll();
        Host.Register(GameScene.Level, GameScene.Build);
        Application.LoadLevel(GameScene.Level);
        Host.Run(0.1f);
        return GameObject.Find("F1");
    }

    static void Button(string obj, string method) => GameObject.Find(obj).SendMessage(method);

    [Fact]
    public void StartGameRunsTheRoundAndShowsHelpOnTheFirstPlayOnly()
    {
        Load();
        Assert.Equal(0, Time.timeScale);
        Button("GameManager", "StartGame");
        Host.Run(0.2f);
        var ui = UIManager.Instance;
        Assert.Equal(1, Time.timeScale);
        Assert.True(ui.hud.activeSelf && ui.help.activeSelf);
        Assert.False(XPBannerAds.Instance.bannerShown);
        Assert.True(XPBannerAds.Instance.interstitialLoaded);

        Button("GameManager", "ReloadGame");
        Button("GameManager", "StartGame");
        Host.Run(0.2f);
        Assert.True(UIManager.Instance.hud.activeSelf);
        Assert.False(UIManager.Instance.help.activeSelf);
    }
}
