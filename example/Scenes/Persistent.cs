using System.Linq;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>GameManager, SoundManager and ThirdParties: IntroScene holds them, and the first
        /// copies live on across scenes (their Awake destroys later ones).</summary>
        static void Persistent()
        {
            Kit.Add<GameManager>(Kit.Obj("GameManager"), gm =>
            {
                gm.CWC_GameBG = Kit.Art("CWC_GameBG");
                gm.IPL_GameBG = Kit.Art("IPL_GameBG");
                gm.CHALLENGE_GameBG = Kit.Art("CHALLENGE_GameBG");
                gm.KNOCKOUT_GameBG = Kit.Art("KNOCKOUT_GameBG");
                gm.PRACTICE_GameBG = Kit.Art("PRACTICE_GameBG");
                // Avatar i of the picture screen (AvatarScript reads the saved index 0-14).
                gm._avatarSprite = Enumerable.Range(0, 15).Select(i => Kit.Art("Avatar" + i)).ToList();
                gm._trophySprite = Enumerable.Range(1, 5).Select(i => Kit.Art("Trophy" + i)).ToList();
            });
            var sound = Kit.Obj("SoundManager");
            Kit.Add<SoundManager>(sound, sm =>
            {
                sm.gameMusicClips = new[] { new AudioClip { name = "IntroMusic" }, new AudioClip { name = "ChallengeMusic" } };
                sm.gameSFX = Enumerable.Range(0, 11).Select(i =>
                {
                    var source = Kit.Obj("SFX" + i, sound).AddComponent<AudioSource>();
                    source.clip = new AudioClip { name = "Clip" + i };
                    return source;
                }).ToArray();
            });
            // GAME_PROMOTION_LINK: the promotion link of its config (IntroScenePlay shows the promotion when set).
            Kit.Add<ThirdParties>(Kit.Obj("ThirdParties"), t => t.gamePromotionLink = System.Environment.GetEnvironmentVariable("GAME_PROMOTION_LINK") ?? "");
        }
    }
}
