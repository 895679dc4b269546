using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>The intro: the persistent managers, enter-name screen, welcome and menu, settings,
        /// picture screens (avatar, gallery, camera), daily rewards, global leaderboard and career
        /// statistics, game promotion and the exit popup.</summary>
        static void IntroScene()
        {
            Persistent();
            Kit.Add<SetViewPort>(Kit.MainCamera().gameObject);
            Kit.Add<TweenX>(Kit.Obj("TweenX"));
            IntroSlideShow();
            // Over the slides: the stadium's camera flashes, the rays turning behind the logo, and
            // the logo's opening sparkle, an effect that removes itself.
            Kit.Add<CameraFlashController>(Kit.Obj("CameraFlash"), f => { f.xRangeMin = -8f; f.xRangeMax = 8f; f.yRangeMin = 1.5f; f.yRangeMax = 4.5f; });
            Kit.Add<RotateObject>(Kit.Obj("LogoRays", null, 0, 3.2f), r => r.rotation = new Vector3(0, 0, 30));
            Kit.Add<DestroyObj>(Kit.Obj("LogoSparkle", null, 0, 3.2f));

            var canvas = Kit.Canvas();
            var bh = Kit.Add<ButtonHandler>(Kit.UI("ButtonHandler", canvas));
            Kit.Img("mainBG", canvas);
            Kit.Img("Logo", canvas, 0, 230);

            // The welcome line; ContinueGame moves WelcomeText's parent to centre the name.
            var userInfo = Kit.UI("UserInfo", canvas, 0, -240);
            var welcome = Kit.Txt("WelcomeText", userInfo, "Welcome").gameObject;
            var editButn = Kit.Btn("EditName", userInfo, null, 220).gameObject;

            // The player's picture: AvatarScript, GalleryScript and CameraScript show the choice here.
            var profile = Kit.UI("Profile", canvas, -520, 250);
            var avatarClip = Kit.Btn("ShowSelectPicture", profile, bh.ShowSelectPicture).gameObject;
            var avatarAction = Kit.Txt("AvatarAction", profile, "Set Picture", 0, -70).gameObject;

            // The menu buttons slide in (TweenButtons) once a first-time player has a picture.
            var menu = Kit.UI("MenuButtons", canvas);
            Kit.Add<TweenButtons>(menu);
            Kit.Add<ButtonWiggleEffect>(Kit.Btn("PlayBtn", menu, bh.PlayBtn, 0, -60).gameObject);
            Kit.Btn("OnDailySpin", menu, bh.OnDailySpin, -450, -60);
            Kit.Btn("ShowGlobalLeaderboard", menu, bh.ShowGlobalLeaderboard, -300, -60);
            Kit.Btn("ShowCareer", menu, bh.ShowCareer, 300, -60);
            Kit.Btn("ShowLeaderboard", menu, bh.ShowLeaderboard, 450, -60);
            Kit.Btn("ShowAchievements", menu, bh.ShowAchievements, 450, -160);

            // Settings: the gear spins (RotateScript); sound (child 0 on, child 1 muted), rate, more, share.
            var settings = Kit.UI("SettingScreen", canvas, 560, 280);
            var rotate = Kit.Add<RotateScript>(settings);
            rotate.btnSetting = Kit.Btn("BtnClicked", settings, rotate.BtnClicked).gameObject;
            var soundBtn = Kit.Btn("SoundOnOff", settings, bh.SoundOnOff, 0, -100).gameObject;
            Kit.Img("SoundOn", soundBtn);
            Kit.Img("SoundOff", soundBtn, 0, 0, false);
            // CWCTeamSelection binds the scene's sound button to the persistent SoundManager.
            Kit.Add<CWCTeamSelection>(Kit.UI("SoundBinding", canvas), c => c.soundContainer = soundBtn);
            Kit.Btn("RateMyApp", settings, bh.RateMyApp, 0, -200);
            Kit.Btn("ShowMoreGames", settings, bh.ShowMoreGames, 0, -300);
            Kit.Btn("AllShare", settings, bh.AllShare, 0, -400);

            // The game promotion: IntroScenePlay shows it when ThirdParties has a promotion link.
            var promo = Kit.Img("GamePromotion", canvas, 0, 0, false).gameObject;
            Kit.Txt("PromotionText", promo, "Try our new game!", 0, 80);
            Kit.Btn("PromotionYesClicked", promo, bh.PromotionYesClicked, -120, -80);
            Kit.Btn("PromotionNoClicked", promo, bh.PromotionNoClicked, 120, -80);
            Kit.Add<IntroScenePlay>(Kit.UI("IntroScenePlay", canvas), p => p.GamePromotion = promo);

            DailyRewardsScreen(canvas, bh);
            LeaderboardScreen(canvas, bh);
            var pictures = SelectPictureScreen(canvas, bh, avatarClip, avatarAction);

            // The enter-name screen; RegesterUserScreen shows it (0, 0) or parks it (10000, 10000).
            var enterName = Kit.Img("EnterName", canvas).gameObject;
            var reg = Kit.Add<RegesterUserScreen>(enterName, r => { r.EditButn = editButn; r.WelcomeText = welcome; });
            Kit.Links(reg, ("link_register_user", "register.php"), ("link_update_score", "update_score.php"), ("link_badwords", "badwords.php"));
            Kit.Txt("Title", enterName, "Enter Your Name", 0, 120);
            Kit.Img("NameField", enterName, 0, 30);
            Kit.Btn("ContinueGame", enterName, reg.ContinueGame, 0, -80);
            Kit.Btn("backBtn", enterName, bh.HideEditName, -300, 200, false);
            Kit.Btn("changeAvatar", enterName, bh.ShowSelectPicture, 0, -180, false);
            GameHost.NameField = reg.SetUserName;
            editButn.GetComponent<Button>().onClick.AddListener(() => { bh.EditName(); reg.EditName(); });

            // The exit popup, parked at y = 1800; TweenX slides its two children in and out.
            var exit = Kit.UI("ExitPopUp", canvas, 0, 1800, false);
            var exitMessage = Kit.Img("ExitMessage", exit, -3200);
            Kit.Txt("Text", exitMessage.gameObject, "Do you want to exit the game?");
            var exitButtons = Kit.UI("ExitButtons", exit, 3200, -120);
            Kit.Btn("yesBtn", exitButtons, bh.ExitPopClicked, -120);
            Kit.Btn("noBtn", exitButtons, bh.ExitPopClicked, 120);

            bh.EnterName = enterName;
            bh.EditButn = editButn;
            bh.WelcomeText = welcome;
            bh.SettingScreen = settings;
            bh.SelectPictureScreen = pictures;
            bh.ExitPopUp = exit;
        }

        /// <summary>Pictures that slide through the background behind the menu.</summary>
        static void IntroSlideShow()
        {
            var show = Kit.Obj("SlideShow");
            var slide = Kit.Obj("Slide", show, 5);
            Kit.Add<SpriteRenderer>(slide);
            Kit.Add<SlideShow>(show, s =>
            {
                s.currentObj = slide;
                s._sprites = Enumerable.Range(1, 3).Select(i => Kit.Art("Slide" + i)).ToArray();
            });
        }

        /// <summary>Parked at y = -1200. BtnContainer: day slots 0-4 and slot 5 (after day five), each
        /// with children 0 highlight, 1 the reward icon button, CollectBtn (text child 0),
        /// disablePatch, RunNumber, Arrow and DayTitle.</summary>
        static void DailyRewardsScreen(GameObject canvas, ButtonHandler bh)
        {
            var screen = Kit.Img("DailyRewards", canvas, 0, -1200).gameObject;
            var dr = Kit.Add<DailyRewards>(screen);
            Kit.Links(dr, ("link_daily_rewards", "daily_rewards.php"));
            ArtFields(dr);
            Kit.Txt("Title", screen, "Daily Rewards", 0, 280);
            var container = Kit.UI("BtnContainer", screen);
            for (int i = 0; i < 6; i++)
            {
                int day = i + 1;
                var slot = Kit.Img("Day" + day, container, i < 5 ? -500 + 250 * i : 0);
                Kit.Img("Highlight", slot.gameObject, 0, 0, false);
                Kit.Btn("DailyRewardCollected", slot.gameObject, bh.DailyRewardCollected, 0, 20);
                var collect = Kit.Btn("CollectBtn", slot.gameObject, bh.DailyRewardCollected, 0, -110);
                Kit.Txt("Text", collect.gameObject, "COLLECT");
                Kit.Img("disablePatch", slot.gameObject);
                Kit.Txt("RunNumber", slot.gameObject, "+" + System.Math.Min(day, 5) * 10 + " Runs", 0, -60).gameObject.SetActive(false);
                Kit.Img("Arrow", slot.gameObject, 100, 0, false);
                Kit.Txt("DayTitle", slot.gameObject, i < 5 ? "Day " + day : "Day 5+", 0, 110);
            }
            var popup = Kit.Img("NextRewardPopup", screen, 0, 180, false).gameObject;
            Kit.Img("Bubble", popup);
            Kit.Txt("Text", popup, "Next Reward");
            dr._NextRewardPopup = popup;
            Kit.Btn("OnDailyRewardsBack", screen, bh.OnDailyRewardsBack, 580, 300);
        }

        /// <summary>The global leaderboard by wickets (daily, all time) and career statistics, parked
        /// at x = 2000. buttonsParent: 5-8 the wicket tabs (1, 3, 5, 10), 10 and 11 daily and all
        /// time (image child with a text), 12 the career heading, the last the close button. With
        /// ranking (GameOverScene), a RANKING button stands under the career button.</summary>
        static void LeaderboardScreen(GameObject canvas, ButtonHandler bh, Action ranking = null)
        {
            var board = Kit.UI("Leaderboard", canvas, 2000, 0);
            var lb = Kit.Add<LeaderboardData>(board);
            Kit.Links(lb, ("link_register_user", "register.php"), ("link_update_score", "update_score.php"),
                ("link_get_leaderboard", "get_leaderboard.php"), ("link_update_personal_stats", "update_personal_stats.php"),
                ("get_personal_stats", "get_personal_stats.php"));
            ArtFields(lb);
            lb.m_leaderboard = board;
            lb.Lb_BG = Kit.Img("Lb_BG", board).gameObject;
            lb.Career_BG = Kit.Img("Career_BG", board, 0, 0, false).gameObject;

            var buttons = Kit.UI("Buttons", board);
            lb.buttonsParent = buttons.transform;
            Kit.Img("TitleBar", buttons, 0, 310);
            Kit.Txt("Title", buttons, "Global Leaderboard", 0, 310);
            Kit.Img("WicketTabs", buttons, -520, 0);
            Kit.Img("TypeTabs", buttons, 0, 250);
            Kit.Img("Divider", buttons, 0, 220);
            var wickets = new[] { 1, 3, 5, 10 }.Select((n, i) =>
            {
                var tab = Kit.Btn("SetWicketWiseLeaderboard:" + n, buttons, () => lb.SetWicketWiseLeaderboard(n), -520, 150 - 90 * i).gameObject;
                Kit.Txt("Text", tab, n + (n == 1 ? " Wicket" : " Wickets"));
                return tab;
            }).ToArray();
            Kit.Btn("ShowCareer", buttons, bh.ShowCareer, -520, -250);
            for (int type = 0; type < 2; type++)
            {
                int t = type;
                var tab = Kit.Btn("SetTypeWiseLeaderBoard:" + t, buttons, () => lb.SetTypeWiseLeaderBoard(t), t == 0 ? -120 : 120, 250);
                var inner = Kit.Img("Inner", tab.gameObject);
                Kit.Txt("Text", inner.gameObject, t == 0 ? "Daily" : "All Time");
            }
            var careerHeading = Kit.Img("CareerHeading", buttons, 0, 250, false);
            Kit.Txt("Text", careerHeading.gameObject, "Career Statistics");
            if (ranking != null) Kit.Txt("Text", Kit.Btn("ShowGameOver_LB", buttons, ranking, -520, -330).gameObject, "RANKING");
            Kit.Btn("HideLeaderboard", buttons, lb.HideLeaderboard, 580, 300);
            lb._1Wicket = wickets[0];
            lb._3Wicket = wickets[1];
            lb._5Wicket = wickets[2];
            lb._10Wicket = wickets[3];

            lb._heading = Kit.UI("Heading", board, 0, 180);
            Kit.Txt("Rank", lb._heading, "Rank", -300);
            Kit.Txt("Name", lb._heading, "Name", -100);
            Kit.Txt("Score", lb._heading, "Score", 150);
            Kit.Txt("Balls", lb._heading, "Balls", 300);

            lb._scrollView = Kit.UI("ScrollView", board);
            lb._parentLeaderboardData = Kit.UI("Content", lb._scrollView);

            lb._yourScore = Kit.Img("YourScore", board, 0, -280).gameObject;
            lb.youRank = Kit.UI("YouRank", lb._yourScore);
            Kit.Txt("Rank", lb.youRank, "-", -300);
            Kit.Txt("Name", lb.youRank, "You", -100);
            Kit.Txt("Text", Kit.Img("Score", lb.youRank, 150).gameObject, "0");
            Kit.Txt("Text", Kit.Img("Balls", lb.youRank, 300).gameObject, "0");

            // One leaderboard row: 0 background, 1 rank, 2 name, 3 score and 4 balls (text child 0).
            var strip = Kit.UI("Strip", null);
            Kit.Img("Bg", strip);
            Kit.Txt("Rank", strip, "", -300);
            Kit.Txt("Name", strip, "", -100);
            Kit.Txt("Text", Kit.Img("Score", strip, 150).gameObject, "");
            Kit.Txt("Text", Kit.Img("Balls", strip, 300).gameObject, "");
            lb.m_strip = Engine.MakePrefab(strip);

            // Career statistics: 1 the player (2 name, 3 rank); 2 batting and 3 milestones, rows
            // 1-7 each with a value box (child 1) holding the value text.
            var stats = Kit.UI("StatsRecord", board, 0, 0, false);
            lb._StatsRecord = stats;
            Kit.Txt("Title", stats, "Career Statistics", 0, 200);
            var player = Kit.UI("Player", stats, 0, 150);
            Kit.Img("Picture", player, -300);
            Kit.Img("Frame", player, -300);
            Kit.Txt("Name", player, "Name : ", 0, 20);
            Kit.Txt("Rank", player, "Global Rank : ", 0, -20);
            StatsTable(stats, "Batting", -250, "Matches", "Runs", "Balls Faced", "Outs", "Highest Score", "Strike Rate", "Average");
            StatsTable(stats, "Milestones", 250, "Hundreds", "Fifties", "Thirties", "Sixes", "Fours", "Caught Out", "Bowled Out");
        }

        static void StatsTable(GameObject stats, string name, float x, params string[] labels)
        {
            var table = Kit.UI(name, stats, x, 50);
            Kit.Txt("Title", table, name);
            for (int i = 0; i < labels.Length; i++)
            {
                var row = Kit.UI(labels[i].Replace(" ", ""), table, 0, -40 * (i + 1));
                Kit.Txt("Label", row, labels[i], -80);
                Kit.Txt("Text", Kit.Img("Value", row, 120).gameObject, "0");
            }
        }

        /// <summary>Parked at x = -3600. Children: 0 SelectOption, 1 the back button (hidden for a
        /// first-time player), AvatarSelect, GallerySelect, CameraSelect (parked at x = 1200).</summary>
        static GameObject SelectPictureScreen(GameObject canvas, ButtonHandler bh, GameObject avatarClip, GameObject avatarAction)
        {
            var screen = Kit.Img("SelectPictureScreen", canvas, -3600).gameObject;
            var options = Kit.UI("SelectOption", screen);
            Kit.Txt("Title", options, "Select Picture", 0, 200);
            Kit.Btn("AvatarOptionSelected", options, bh.AvatarOptionSelected, -300);
            Kit.Btn("GalleryOptionSelected", options, bh.GalleryOptionSelected);
            Kit.Btn("CameraOptionSelected", options, bh.CameraOptionSelected, 300);
            Kit.Btn("PictureScreenBack", screen, bh.PictureScreenBack, -580, 300);

            // Avatars: child i of the container is avatar i (the saved index), named Avatar<i>;
            // AvatarClicked reads the number after "Avatar" and lights the frame (child 0).
            var avatars = Kit.UI("AvatarSelect", screen, 1200, 0, false);
            var av = Kit.Add<AvatarScript>(avatars, a => { a._avatarClip = avatarClip; a._avatarAction = avatarAction; a._basicFrame = Kit.Art("_basicFrame"); });
            av._avatarContainer = Kit.UI("AvatarContainer", avatars);
            for (int i = 0; i < 15; i++)
            {
                var avatar = Kit.Btn("Avatar" + i, av._avatarContainer, av.AvatarClicked, -400 + 200 * (i % 5), 150 - 150 * (i / 5));
                Kit.Img("Frame", avatar.gameObject);
            }
            Kit.Btn("AvatarSelected", avatars, bh.AvatarSelected, 0, -270);
            Kit.Btn("AvatarScreenBack", avatars, bh.AvatarScreenBack, -580, 300);

            // Gallery and camera: the picker's picture in the preview, turned by the rotate buttons
            // (direct children: RotateImageLeft/Right read their parent's name).
            var gallery = Kit.UI("GallerySelect", screen, 1200, 0, false);
            var gs = Kit.Add<GalleryScript>(gallery, g => { g._avatarClip = avatarClip; g._avatarAction = avatarAction; });
            gs.imagePreview = Kit.Img("ImagePreview", gallery).gameObject;
            Kit.Btn("RotateImageLeft", gallery, bh.RotateImageLeft, -300, -270);
            Kit.Btn("RotateImageRight", gallery, bh.RotateImageRight, 300, -270);
            Kit.Btn("GalleryImageSelected", gallery, bh.GalleryImageSelected, 0, -270);
            Kit.Btn("GalleryScreenBack", gallery, bh.GalleryScreenBack, -580, 300);

            var camera = Kit.UI("CameraSelect", screen, 1200, 0, false);
            var cs = Kit.Add<CameraScript>(camera, c => { c._avatarClip = avatarClip; c._avatarAction = avatarAction; });
            cs.imagePreview = Kit.Img("ImagePreview", camera).gameObject;
            Kit.Btn("RotateImageLeft", camera, bh.RotateImageLeft, -300, -270);
            Kit.Btn("RotateImageRight", camera, bh.RotateImageRight, 300, -270);
            Kit.Btn("CameraImageSelected", camera, bh.CameraImageSelected, 0, -270);
            Kit.Btn("CameraScreenBack", camera, bh.CameraScreenBack, -580, 300);
            return screen;
        }

        /// <summary>Every public Sprite field of the script gets blank art named after the field.</summary>
        static void ArtFields(MonoBehaviour script)
        {
            foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.FieldType == typeof(Sprite)))
                f.SetValue(script, Kit.Art(f.Name));
        }
    }
}
