/*
 * Plays the intro and match scenes through scripted lines and checks the device-facing behaviour:
 * avatars and pictures, sound, the settings spin, scene buttons, sharing, store links, the back
 * key, exit, the promotion and the intro's animations. Device outcomes are read from Device.Lines,
 * the log of toasts, opened links, shares, picker results and quits. Screens are judged open or
 * shut by their active flag and anchored position, through Obj and At. Pictures for the gallery
 * and camera are written to the data folder before the game starts. The promotion link reaches the
 * game through an environment variable that each test that sets it clears again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 4-7, 9, 10 and 23-28: pictures, sound, settings, scene buttons, sharing, links,
/// the back key, exit, promotion and the small behaviours.</summary>
public class DeviceJobTests : GameTest
{
    /// <summary>
    /// The device's offline toast line; the share, store and exit tests compare against it.
    /// </summary>
    const string Toast = "toast: Check Your Internet Connection!";

    // ---- helpers ---------------------------------------------------------------------------

    /// <summary>The scene's object of that name, active or not (null when gone).</summary>
    static GameObject Obj(string name) => Engine.SceneObjects.FirstOrDefault(o => o.name == name);

    /// <summary>
    /// Throws when the object is gone, since Obj then gives null.
    /// </summary>
    static Vector2 At(string name) => Obj(name).GetComponent<RectTransform>().anchoredPosition;

    /// <summary>A picture on the device, w x h, pixel (x, row from the top) = (40 + 60x, 40 + 60row, 200).</summary>
    string Picture(string file, int w, int h)
    {
        // The file goes under DataDir/DCIM, and the folder is made first, since File.Create does
        // not create folders.
        string path = Path.Combine(DataDir, "DCIM", file);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        var rgb = new byte[w * h * 3];
        for (int r = 0; r < h; r++)
            for (int x = 0; x < w; x++)
            {
                int i = (r * w + x) * 3;
                // Red rises with the column and green with the row: in a 3 x 2 picture, pixel (2,
                // row 1) is (160, 100, 200). The values stay within a byte only while w and h are
                // at most 4.
                rgb[i] = (byte)(40 + 60 * x); rgb[i + 1] = (byte)(40 + 60 * r); rgb[i + 2] = 200;
            }
        using var stream = File.Create(path);
        var writer = new StbImageWriteSharp.ImageWriter();
        // The extension picks the format: PNG for ".png", otherwise JPEG at quality 90, whose
        // lossy colours the tests never compare.
        if (file.EndsWith(".png")) writer.WritePng(rgb, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream);
        else writer.WriteJpg(rgb, w, h, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, 90);
        return path;
    }

    /// <summary>The intro's overlays that are open, in GameManager.Update's order of the back key.</summary>
    static string Open()
    {
        // Names are appended in the back key's order, so the first one listed is the overlay the
        // next back should close; an empty string means none is open.
        var open = new List<string>();
        if (Obj("AvatarSelect").activeSelf) open.Add("avatar");
        // The picture screen counts as open only when it is slid to x = 0; off screen it sits at
        // -3600.
        if (At("SelectPictureScreen").x == 0) open.Add("pictures");
        if (Obj("GamePromotion").activeSelf) open.Add("promotion");
        if (At("DailyRewards").y == 0) open.Add("daily");
        // The name and exit popups must be both active and at 0,0, because an active popup can
        // still be moved off screen.
        if (Obj("EnterName").activeSelf && At("EnterName").Equals(Vector2.zero)) open.Add("name");
        if (Obj("ExitPopUp").activeSelf && At("ExitPopUp").Equals(Vector2.zero)) open.Add("exit");
        return string.Join(" ", open);
    }

    // ---- Job 4: avatar -------------------------------------------------------------------

    [Fact]
    public void ChoosingAnAvatarLightsItStoresItShowsItAndSlidesTheMenuIn()
    {
        StartGame();
        Run(Register);
        // Until a picture is chosen, the main menu's Play button waits off screen at x = -1200.
        Assert.Equal(-1200f, At("PlayBtn").x);

        Run("click AvatarOptionSelected", "wait 0.5", "click Avatar3");
        var frames = Enumerable.Range(0, 15).Select(i => Obj("Avatar" + i).transform.GetChild(0).GetComponent<Image>().color).ToList();
        Assert.Equal(Color.white, frames[3]);
        // Only the chosen frame is white; all 14 others are dimmed to grey 120/255.
        Assert.All(frames.Where((c, i) => i != 3), c => Assert.Equal(new Color(120f / 255f, 120f / 255f, 120f / 255f, 1f), c));

        Run("click AvatarSelected", "wait 1");
        Assert.Equal(3, PlayerPrefs.GetInt("P_SELECTED_AVATAR"));
        // Assert.Same requires the very sprite object from the avatar list, not a copy.
        Assert.Same(GameManager._obj._avatarSprite[3], Obj("ShowSelectPicture").GetComponent<Image>().sprite);
        Assert.Contains("Canvas/Profile/AvatarAction: Change Picture\n", Example.GameHost.Show());
        Assert.Equal(-3600f, At("SelectPictureScreen").x);
        Assert.False(Obj("AvatarSelect").activeSelf);
        Assert.Equal(0f, At("PlayBtn").x);
        Assert.Empty(Engine.Reports);
    }

    // ---- Jobs 5 and 6: gallery and camera ---------------------------------------------------

    [Theory]
    [InlineData("Gallery", "holiday.png")]
    [InlineData("Camera", "snap.jpg")]
    public void APickedPictureIsPreviewedTurnedKeptAndACancelledPickChangesNothing(string source, string file)
    {
        string picked = Picture(file, 3, 2);
        StartGame();
        Run(Register);
        // The pick is queued before the picker button is pressed, so the device picker answers
        // with this file.
        Run("pick " + picked, $"click {source}OptionSelected", "wait 0.5");
        var preview = Obj(source + "Select").transform.FindChild("ImagePreview").GetComponent<Image>();
        Texture2D texture = GameManager._obj._imageTexture;
        Assert.Equal((3, 2), (texture.width, texture.height));
        Assert.Same(texture, preview.sprite.texture);
        // The game keeps the picked file's name without its extension; it also names the saved
        // copy below.
        Assert.Equal(Path.GetFileNameWithoutExtension(file), GameManager._obj._imagePath);

        Run($"click {source}Select/RotateImageLeft", "wait 0.1");
        // UnityEngine.Object's == also reports a destroyed object as null. Assert.Null would check
        // the reference, which is still set.
        Assert.True(texture == null);   // the picked texture is destroyed
        texture = GameManager._obj._imageTexture;
        // Turning left swaps the sides: 3 x 2 becomes 2 x 3, on a new texture that the preview
        // also shows.
        Assert.Equal((2, 3), (texture.width, texture.height));
        Assert.Same(texture, preview.sprite.texture);

        Run($"click {source}ImageSelected", "wait 1");
        string name = Path.GetFileNameWithoutExtension(file);
        // The kept picture is written as DataDir/<name>.png in its turned 2 x 3 size.
        var saved = StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes(Path.Combine(DataDir, name + ".png")));
        Assert.Equal((2, 3), (saved.Width, saved.Height));
        Assert.Equal(name, PlayerPrefs.GetString("IMAGE_PATH"));
        var shown = Obj("ShowSelectPicture").GetComponent<Image>().sprite;
        Assert.Equal((2, 3), (shown.texture.width, shown.texture.height));
        Assert.Contains("Canvas/Profile/AvatarAction: Change Picture\n", Example.GameHost.Show());
        Assert.Equal(-3600f, At("SelectPictureScreen").x);

        Run("click ShowSelectPicture", "wait 0.5", $"click {source}OptionSelected", "wait 0.5");
        // No new pick is queued, so the picker reports a cancel, and the texture, the shown sprite
        // and the stored path must all stay as they were.
        Assert.Contains("cancelled", Device.Lines.Last());
        Assert.Same(texture, GameManager._obj._imageTexture);
        Assert.Same(shown, Obj("ShowSelectPicture").GetComponent<Image>().sprite);
        Assert.Equal(name, PlayerPrefs.GetString("IMAGE_PATH"));
        Assert.Empty(Engine.Reports);
    }

    // ---- Job 7: the picture screens' back buttons and the back key ----------------------------

    [Fact]
    public void BackClosesTheChildScreenThenThePictureScreenExceptForAFirstTimePlayer()
    {
        StartGame();
        Run(Register);
        // A first-time player gets no back button on the picture screen.
        Assert.False(Obj("PictureScreenBack").activeSelf);
        Run("click AvatarOptionSelected", "wait 0.5", "back", "wait 0.5");
        Assert.False(Obj("AvatarSelect").activeSelf);
        Assert.Equal(0f, At("SelectOption").x);
        // For a first-time player, back closes the child screen but leaves the picture screen at x
        // = 0.
        Run("back", "wait 0.5");
        Assert.Equal(0f, At("SelectPictureScreen").x);

        // Once a picture is kept, the picture screen's back closes it (x = -3600) as well.
        Run(KeepAvatar);
        Run("click ShowSelectPicture", "wait 0.5", "click GalleryOptionSelected", "wait 0.5", "click GalleryScreenBack", "wait 0.5");
        Assert.False(Obj("GallerySelect").activeSelf);
        Assert.Equal(0f, At("SelectOption").x);
        Run("click CameraOptionSelected", "wait 0.5", "back", "wait 0.5");
        Assert.False(Obj("CameraSelect").activeSelf);
        Run("back", "wait 0.5");
        Assert.Equal(-3600f, At("SelectPictureScreen").x);

        Run("click ShowSelectPicture", "wait 0.5", "click AvatarOptionSelected", "wait 0.5", "click AvatarScreenBack", "wait 0.5");
        Assert.False(Obj("AvatarSelect").activeSelf);
        Run("click PictureScreenBack", "wait 0.5");
        Assert.Equal(-3600f, At("SelectPictureScreen").x);
        Assert.Empty(Engine.Reports);
    }

    // ---- Job 9: sound ------------------------------------------------------------------------

    [Fact]
    public void TheSoundButtonMutesAndUnmutesEverySourceAndSwapsItsIcons()
    {
        StartGame();
        var button = Obj("SoundOnOff").transform;
        var sources = SoundManager._obj.gameSFX;

        Run("click SoundOnOff");
        // The pref reads 1 after the first press, which mutes every source, and 0 after the
        // second.
        Assert.Equal(1, PlayerPrefs.GetInt("musicOn"));
        // The button's first child shows while sound is on and its second while muted.
        Assert.Equal((false, true), (button.GetChild(0).gameObject.activeSelf, button.GetChild(1).gameObject.activeSelf));
        Assert.All(sources, s => Assert.True(s.mute));

        Run("click SoundOnOff");
        Assert.Equal(0, PlayerPrefs.GetInt("musicOn"));
        Assert.Equal((true, false), (button.GetChild(0).gameObject.activeSelf, button.GetChild(1).gameObject.activeSelf));
        Assert.All(sources, s => Assert.False(s.mute));
    }

    // ---- Job 10: the settings button spin -----------------------------------------------------

    [Fact]
    public void TheSettingsButtonSpinsTo180Degrees()
    {
        StartGame();
        var gear = Obj("BtnClicked").transform;
        Run("click BtnClicked", "wait 0.3");
        // After 0.3 s the gear is still turning, strictly between its start and its end.
        Assert.InRange(gear.localEulerAngles.z, 1f, 179f);
        Run("wait 1");
        // The precision of 1 compares the angles rounded to one decimal place.
        Assert.Equal(180f, gear.localEulerAngles.z, 1);
        // A 180-degree turn about z gives a quaternion whose z part is near 1; the sign rules out
        // a turn the other way, which gives near -1.
        Assert.True(gear.rotation.z > 0.9f);
    }

    // ---- Job 23: replay, main menu, skip and back buttons -------------------------------------

    public static IEnumerable<object[]> SceneButtons()
    {
        // Routes are '|'-joined lines, split again by the test, and most end paused so the button
        // is pressed from the pause menu.
        const string Cwc = "click PlayBtn|click OnCWCSelected|click SelectTeam:IND|click PlayGame:1|wait 1|click pauseBtn|wait 1";
        yield return new object[] { Cwc, "click Replay", "CWCTeamSelection" };
        yield return new object[] { "click PlayBtn|click OnIPLSelected|click SelectTeam:MI|click PlayGame:3|wait 1|click pauseBtn|wait 1", "click Replay", "IPLTeamSelection" };
        yield return new object[] { "click PlayBtn|click OnChallengeSelected|wait 1|click OnChallengePlay|wait 1|click pauseBtn|wait 1", "click Replay", "ChallengeModePlay" };
        yield return new object[] { "click PlayBtn|click OnKnockoutSelected|wait 1|click OnInstructionContinue|wait 1|click pauseBtn|wait 1", "click Replay", "KnockoutModePlay" };
        yield return new object[] { "click PlayBtn|click OnPracticeSelected|wait 1|click OnInstructionContinue|wait 1|click pauseBtn|wait 1", "click Replay", "PracticeModePlay" };
        yield return new object[] { Cwc, "click MainMenu", "IntroScene" };
        // From the challenge screen itself, before any match.
        yield return new object[] { "click PlayBtn|click OnChallengeSelected|wait 1", "click ModeSelectionFromGamePlay", "ModeSelection" };
        yield return new object[] { "click PlayBtn|click OnCWCSelected", "click CupSelectionBack", "ModeSelection" };
    }

    [Theory]
    [MemberData(nameof(SceneButtons))]
    public void ASceneButtonLoadsTheSceneItsHandlerNames(string route, string button, string scene)
    {
        StartGame();
        Run(Register);
        Run(route.Split('|'));
        // Kept so the test can show the scene was loaded anew rather than the old Canvas kept.
        var before = Obj("Canvas");

        Run(button, "wait 1");
        Assert.Equal(scene, Scene);
        // A fresh load destroys the old scene's objects, and a destroyed object compares equal to
        // null.
        Assert.True(before == null, "the scene was loaded anew");
        // The route paused the match, and the new scene must still run at normal speed.
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Reports);
    }

    [Theory]
    [InlineData("click OnSkipClicked")]
    [InlineData("back")]
    public void SkipOrBackOnTheSaveMeScreenGoesToTheResult(string leave)
    {
        StartGame();
        Run(Register);
        // 15 seconds is long enough for the one-wicket match to end on the save-me screen.
        Run("click PlayBtn", "click OnCWCSelected", "click SelectTeam:IND", "click PlayGame:1", "wait 15");
        Run(leave, "wait 1");
        Assert.Equal("GameOverScene", Scene);
        // The next match's back key pauses it again.
        Run("click MainMenu", "wait 1", "click PlayBtn", "click OnChallengeSelected", "wait 1", "click OnChallengePlay", "wait 1", "back");
        Assert.True(GameManager._obj.b_isGamePaused);
    }

    // ---- Job 24: share -----------------------------------------------------------------------

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ShareSendsAScreenshotToTheShareSheet_OfflineAToast(bool offline)
    {
        StartGame();
        if (offline) Run("net off");
        string screenshot = Path.Combine(DataDir, "myImage.png");

        Run("click AllShare", "wait 0.3");
        // At 0.3 s the screenshot is not written yet; 0.2 s later it is.
        Assert.False(File.Exists(screenshot));
        Run("wait 0.2");
        var share = Device.Lines.Where(l => l.StartsWith("share: ")).ToList();
        if (offline)
        {
            Assert.Contains(Toast, Device.Lines);
            Assert.Empty(share);
            Assert.False(File.Exists(screenshot));
            return;
        }
        var png = StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes(screenshot));
        // The screenshot covers the whole screen.
        Assert.Equal((Screen.width, Screen.height), (png.Width, png.Height));
        // The message holds the two characters \ and n rather than line breaks, and the file path
        // follows " | ".
        Assert.Equal("share: Be ready to be Amazed.\\nInstall this smash hit cricket game and get scoring!\\nhttp://supercricket.example | " + screenshot, Assert.Single(share));
    }

    // ---- Job 25: rate the app, more games ------------------------------------------------------

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RateAndMoreGamesOpenTheStore_OfflineAToast(bool offline)
    {
        StartGame();
        if (offline) Run("net off");
        Run("click RateMyApp", "click ShowMoreGames");
        var opened = Device.Lines.Where(l => l.StartsWith("open url: ")).ToList();
        if (offline)
        {
            Assert.Empty(opened);
            // Each of the two buttons gives its own toast, and no store link is opened.
            Assert.Equal(2, Device.Lines.Count(l => l == Toast));
        }
        else Assert.Equal(new[] { "open url: market://details?id=com.example.supercricket", "open url: market://search?q=pub:Sample+Studio" }, opened);
    }

    // ---- Job 26: the back key in every scene; exit ----------------------------------------------

    public static IEnumerable<object[]> BackRoutes()
    {
        yield return new object[] { "click PlayBtn", "IntroScene" };
        yield return new object[] { "click PlayBtn|click OnCWCSelected", "ModeSelection" };
        yield return new object[] { "click PlayBtn|click OnCWCSelected|click SelectTeam:IND", "CWCTeamSelection" };
        yield return new object[] { "click PlayBtn|click OnIPLSelected|click SelectTeam:MI", "IPLTeamSelection" };
        // In a match the back key pauses instead of leaving; the label then ends in " paused".
        yield return new object[] { "click PlayBtn|click OnCWCSelected|click SelectTeam:IND|click PlayGame:10|wait 1", "IND paused" };
        yield return new object[] { "click PlayBtn|click OnChallengeSelected|wait 1", "ModeSelection" };
        yield return new object[] { "click PlayBtn|click OnKnockoutSelected|wait 1", "ModeSelection" };
        // From the result scene the back key goes to the intro.
        yield return new object[] { "click PlayBtn|click OnCWCSelected|click SelectTeam:IND|click PlayGame:1|wait 15|click OnSkipClicked|wait 1", "IntroScene" };
    }

    [Theory]
    [MemberData(nameof(BackRoutes))]
    public void TheBackKeyLeavesEachSceneAsGameManagerOrders(string route, string after)
    {
        StartGame();
        Run(Register);
        Run(route.Split('|'));
        Run("back", "wait 1");
        // Scene name plus " paused" when the match was paused, so one string covers both outcomes.
        Assert.Equal(after, Scene + (GameManager._obj.b_isGamePaused ? " paused" : ""));
        Assert.Empty(Engine.Reports);
    }

    [Fact]
    public void BackInTheIntroShowsTheExitPopup_NoHidesItYesQuits()
    {
        StartGame(); // a new player: the enter-name screen is up, with no back step of its own
        Run("back", "wait 0.5");
        // Back opens the exit popup over the name screen, which stays open below it.
        Assert.Equal("name exit", Open());
        // Compared to three decimal places: the message sits centred on x in world space.
        Assert.Equal(0f, Obj("ExitMessage").transform.position.x, 3);

        Run("click noBtn", "wait 0.5");
        Assert.Equal("name", Open());
        Assert.False(GameManager._obj.b_isExitPopUpOn);
        Assert.False(Device.QuitRequested);

        // This time back reopens the popup, and yes asks the device to quit.
        Run("back", "wait 0.5", "click yesBtn");
        Assert.True(Device.QuitRequested);
        Assert.Equal("quit", Device.Lines.Last());
    }

    // ---- Job 27: promotion ----------------------------------------------------------------------

    [Fact]
    public void ThePromotionOpensItsLinkOnYesAndHidesOnYesNoOrBack()
    {
        const string Link = "market://details?id=com.example.othergame";
        // The game reads the link from this variable when it starts; the finally clears it so no
        // other test sees a promotion.
        Environment.SetEnvironmentVariable("GAME_PROMOTION_LINK", Link);
        try
        {
            foreach (string answer in new[] { "click PromotionYesClicked", "click PromotionNoClicked", "back" })
            {
                // Each answer starts a fresh game, because every answer hides the promotion.
                StartGame();
                Run("wait 0.5");
                // A new player also has the name screen open below the promotion.
                Assert.Equal("promotion name", Open());
                Assert.True(GameManager._obj._isPromoPopup);

                Run(answer, "wait 0.5");
                Assert.False(Obj("GamePromotion").activeSelf);
                Assert.False(GameManager._obj._isPromoPopup);
                // Only the yes answer opens the link.
                Assert.Equal(answer.Contains("Yes"), Device.Lines.Contains("open url: " + Link));
            }
        }
        finally { Environment.SetEnvironmentVariable("GAME_PROMOTION_LINK", null); }
    }

    // ---- Job 28: the small behaviours -----------------------------------------------------------

    [Fact]
    public void TheIntroBackgroundClearsItsEffectTurnsFlashesAndKnowsTheScreenCorner()
    {
        StartGame();
        // At a 16:9 screen with an orthographic size of 5, the visible half-width is 5 × 16/9 ≈
        // 8.889 and the half-height 5, the corner the game keeps.
        Assert.Equal(16f / 9f * 5f, GameManager._obj.SCREEN_SIZE.x, 3);
        Assert.Equal(5f, GameManager._obj.SCREEN_SIZE.y, 3);
        Run("wait 3.1");
        Assert.NotNull(Obj("LogoSparkle"));
        Run("wait 0.2");
        // The sparkle is present at 3.1 s and destroyed by 3.3 s.
        Assert.Null(Obj("LogoSparkle"));
        var rays = Obj("LogoRays").transform;
        float turned = rays.localEulerAngles.z;
        Run("wait 1");
        Assert.Equal(30f, rays.localEulerAngles.z - turned, 2); // 30 degrees a second

        var flash = Obj("CameraFlash").transform;
        var places = new HashSet<Vector3>();
        // 40 samples every 0.25 s span 10 s. Each must stay on screen and in the band from 1.5 to
        // 4.5 in height.
        for (int i = 0; i < 40; i++)
        {
            Run("wait 0.25");
            Assert.InRange(flash.position.x, -8f, 8f);
            Assert.InRange(flash.position.y, 1.5f, 4.5f);
            places.Add(flash.position);
        }
        // Jumps every 1 to 3 s give roughly 4 to 11 distinct places over 10 s.
        Assert.InRange(places.Count, 4, 11); // a jump every 1 to 3 s over 10 s
    }

    [Fact]
    public void TheSlideShowSlidesEachPictureInKeepsItFiveSecondsAndSlidesItOut()
    {
        StartGame();
        var slide = Obj("Slide");
        (float x, string sprite) Now() => (slide.transform.position.x, slide.GetComponent<SpriteRenderer>().sprite.name);

        Run("wait 0.25");
        var first = Now();
        // At 0.25 s the first slide is still coming in from the right.
        Assert.InRange(first.x, 0.5f, 4.5f);
        Run("wait 0.5");
        // By 0.75 s it rests at x = 0, and it is still there at 5.25 s.
        Assert.Equal((0f, first.sprite), Now());
        Run("wait 4.5");
        Assert.Equal((0f, first.sprite), Now());
        Run("wait 0.5");
        // At 5.75 s the same slide is on its way out.
        Assert.InRange(Now().x, 0.5f, 2.5f);
        Assert.Equal(first.sprite, Now().sprite);
        Run("wait 0.5");
        var second = Now();
        // At 6.25 s the next picture is coming in, and by 7.25 s it rests at 0.
        Assert.NotEqual(first.sprite, second.sprite);
        Assert.InRange(second.x, 0.5f, 2.9f);
        Run("wait 1");
        Assert.Equal((0f, second.sprite), Now());
    }

    [Fact]
    public void TheCatchingHandGoesBetweenItsPointsAndATapStopsOrRestartsIt()
    {
        StartGame();
        Run(Register);
        Run("click PlayBtn", "click OnCWCSelected", "click SelectTeam:IND", "click PlayGame:10");
        var hand = Obj("CatchingHand").transform;
        var ys = new List<float>();
        for (int i = 0; i < 42; i++) // the first ball comes at 5.7 s and sends the hand off again
        {
            Run("wait 0.1");
            // The hand keeps to a narrow column near the right edge while it moves.
            Assert.InRange(hand.position.x, 5.88f, 6.4f);
            ys.Add(hand.position.y);
        }
        // Its lowest and highest samples must reach the two points it moves between.
        Assert.InRange(ys.Min(), -3.5f, -3.3f);
        Assert.InRange(ys.Max(), 3.8f, 4f);

        // The first tap stops the hand, and it must not move for 0.8 s; the second tap sets it
        // going again.
        Run("tap", "wait 0.1");
        Vector3 stopped = hand.position;
        Run("wait 0.8");
        Assert.Equal(stopped, hand.position);
        Run("tap", "wait 0.2");
        Assert.NotEqual(stopped, hand.position);
    }

    // ---- rules ----------------------------------------------------------------------------------

    [Theory]
    [InlineData("Avatar0", 0, "Set Picture")]
    public void TheAvatarIndexIsReadFromTheButtonsName(string button, int index, string action)
    {
        StartGame();
        Run(Register);
        Run("click AvatarOptionSelected", "wait 0.5", "click " + button, "click AvatarSelected", "wait 1");
        Assert.Equal(index, PlayerPrefs.GetInt("P_SELECTED_AVATAR"));
        Assert.Same(GameManager._obj._avatarSprite[index], Obj("ShowSelectPicture").GetComponent<Image>().sprite);
        Assert.Contains("Canvas/Profile/AvatarAction: " + action + "\n", Example.GameHost.Show());
    }

    [Fact]
    public void TheBackKeyClosesTheIntrosOverlaysInGameManagersOrder()
    {
        Environment.SetEnvironmentVariable("GAME_PROMOTION_LINK", "market://details?id=com.example.othergame");
        // The link is needed only while the game starts, so it is cleared straight after.
        try { StartGame(); }
        finally { Environment.SetEnvironmentVariable("GAME_PROMOTION_LINK", null); }
        Run(Register);
        Run(KeepAvatar);
        // After a picture is kept, only the promotion and the daily rewards remain open, in the
        // back key's order.
        Assert.Equal("promotion daily", Open());
        Run("back", "wait 0.5"); // the kept picture's screen has gone: the promotion is next
        Assert.Equal("daily", Open());

        // Opens the name editor, then the picture screen and its avatar child, so four overlays
        // are open at once.
        Run("click EditName", "click ShowSelectPicture", "wait 0.5", "click AvatarOptionSelected", "wait 0.5");
        Assert.Equal("avatar pictures daily name", Open());
        // Each back closes the first overlay listed. With none left, back opens the exit popup,
        // and the next back closes it again.
        foreach (string left in new[] { "pictures daily name", "daily name", "name", "", "exit", "" })
        {
            Run("back", "wait 0.5");
            Assert.Equal(left, Open());
        }
        // Closing the exit popup with back must not quit the game.
        Assert.False(Device.QuitRequested);
    }

    [Fact]
    public void TheWiggleKeepsThePlayButtonsScaleBetween1And1Point1()
    {
        StartGame();
        var play = Obj("PlayBtn").transform;
        float min = float.MaxValue, max = float.MinValue;
        for (int frame = 0; frame < 3300; frame++) // past the counter's wrap at 10π (3142 frames)
        {
            Engine.RunFrames(1);
            foreach (float s in new[] { play.localScale.x, play.localScale.y })
            {
                Assert.InRange(s, 1f, 1.1f);
                min = Math.Min(min, s);
                max = Math.Max(max, s);
            }
        }
        // Both ends of the range must actually be reached, to within 0.0001.
        Assert.True(min < 1.0001f && max > 1.0999f, $"{min} .. {max}");
    }
}
