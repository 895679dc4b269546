/*
 * A singleton that lives across scene loads: the first instance to wake sets the static i and
 * survives, and later copies destroy themselves. It holds tunable config and wraps ad, analytics,
 * Social and toast calls. The picture choosers report a file path through events subscribed in
 * Awake. The handler decodes that file into a texture on GameManager and then asks the gallery or
 * camera screen to preview it, so both objects must exist when the event fires.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.IO;

/// <summary>
/// The game's one door to the device's outside services: ads, analytics, Play Games scores and
/// achievements, toasts, connectivity, and the pictures that the album and camera return. Kept
/// across scenes like GameManager.
/// </summary>
public class ThirdParties : MonoBehaviour
{
    public static ThirdParties i;

    #region Config
    public int isBannerActiveIngame = 1;
    public int isBannerActiveOutgame = 1;
    public int is_2GB_BannerActive = 1;
    public int Ram_Size = 2048;
    public int interstitialFrequency = 3;
    public string gamePromotionLink = string.Empty;

    public int wicket1Limit = 150;
    public int wicket3Limit = 450;
    public int wicket5Limit = 750;
    public int wicket10Limit = 1500;

    public string leaderboardID_1 = "YOUR_LEADERBOARD_ID_1";
    public string leaderboardID_3 = "YOUR_LEADERBOARD_ID_3";
    public string leaderboardID_5 = "YOUR_LEADERBOARD_ID_5";
    public string leaderboardID_10 = "YOUR_LEADERBOARD_ID_10";
    public string leaderboardID_ChallengeMode = "YOUR_LEADERBOARD_ID_CHALLENGE";
    public string leaderboardID_KnockoutMode = "YOUR_LEADERBOARD_ID_KNOCKOUT";
    public string leaderboardID_PracticeMode = "YOUR_LEADERBOARD_ID_PRACTICE";
    #endregion

    public bool b_isInterstitialLoaded
    {
        get { return Ads.Interstitial.IsLoaded; }
    }

    void Awake()
    {
        // A destroyed instance tests false here, so only a live earlier copy causes this one to
        // go. The return also stops the copy from subscribing the chooser events a second time,
        // which would run each preview twice.
        if (i)
        {
            Destroy(gameObject);
            return;
        }
        i = this;
        DontDestroyOnLoad(this);

        EtceteraAndroidManager.albumChooserSucceededEvent += AlbumImageSelected;
        EtceteraAndroidManager.photoChooserSucceededEvent += CameraImageSelected;
    }

    public bool IsInternetAvailable()
    {
        // Any route other than NotReachable counts, carrier or local network alike, so a true
        // result does not prove that a server answers.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public void ShowToastMessage(string msg)
    {
        EtceteraAndroid.showToast(msg, true);
    }

    public void FlurryGALogEvent(string eventName)
    {
        Analytics.CustomEvent(eventName);
    }

    #region Ads
    public void ShowBanner()
    {
        Ads.Banner.Show();
    }

    public void HideBanner()
    {
        Ads.Banner.Hide();
    }

    public void RequestInterstitial()
    {
        Ads.Interstitial.Request();
    }

    public void ShowInterstitial()
    {
        Ads.Interstitial.Show();
    }
    #endregion

    #region Play Games
    public void ReportScoreFunc(int score, string leaderboardID)
    {
        // The callback ignores the success flag, so a failed report goes unnoticed.
        Social.ReportScore(score, leaderboardID, (bool success) => { });
    }

    public void ReportAchievements(string achievementID, string achievementName, int points)
    {
        // Progress is always reported as 100, so each call fully unlocks the achievement;
        // achievementName and points are not used.
        Social.ReportProgress(achievementID, 100.0, (bool success) => { });
    }

    public void LoadLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }

    public void LoadAchievements()
    {
        Social.ShowAchievementsUI();
    }
    #endregion

    #region Pictures
    void AlbumImageSelected(string imagePath)
    {
        LoadPicture(imagePath);
        GalleryScript._obj.PreviewImage();
    }

    void CameraImageSelected(string imagePath)
    {
        LoadPicture(imagePath);
        CameraScript._obj.PreviewImage();
    }

    void LoadPicture(string imagePath)
    {
        // LoadImage resizes the 2x2 texture to the decoded image. ReadAllBytes throws on a missing
        // file, and then the preview after this call never runs.
        Texture2D _texture = new Texture2D(2, 2);
        _texture.LoadImage(File.ReadAllBytes(imagePath));
        GameManager._obj._imageTexture = _texture;
        // Only the bare name is kept: for example, "/sdcard/DCIM/pic.jpg" gives "pic".
        GameManager._obj._imagePath = Path.GetFileNameWithoutExtension(imagePath);
    }
    #endregion
}
