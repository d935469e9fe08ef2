/*
 * Tests the sound, tutorial, one-shot slide, achievement and edit-mode managers by invoking their
 * EventManager topics the way their callers do. Tests that need the whole game open a GameSession,
 * register, enter a save slot, drive it with Run scripts and read its save files. The other tests
 * build a small scene through Scene, which resets the engine, registers the build action as scene
 * 0, boots it and runs one frame before any topic is invoked. Topics that return a Coroutine are
 * awaited through a Caller, whose done flag the tests check after advancing time. Dispose resets
 * the engine, so no object outlives its test.
 */
using System;
using System.Collections;
using System.IO;
using Host;
using Package.EventManager;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The managers of issue 8 (sound, abstract tutorial, one-shot slides, achievements, edit-mode
    /// driver), through the topics their callers invoke: in the running game where a user reaches
    /// the caller quickly, else in a small scene of the real manager and its repo.
    /// </summary>
    public class ManagerTests : IDisposable
    {
        /// <summary>
        /// Waits for a coroutine that a topic returned, as the callers' coroutines yield on it.
        /// </summary>
        public class Caller : MonoBehaviour
        {
            /// <summary>
            /// Whether the last coroutine awaited has ended.
            /// </summary>
            public bool done;

            /// <summary>
            /// Yields on the coroutine in a coroutine of this object.
            /// </summary>
            public void Await(Coroutine _coroutine)
            {
                // Cleared before the new wait starts, so a flag left true by an earlier await
                // cannot make this one look finished.
                done = false;
                // Await returns at once; the waiting happens in this object's own coroutine while
                // the test advances frames with Program.Run.
                StartCoroutine(AwaitCO(_coroutine));
            }

            IEnumerator AwaitCO(Coroutine _coroutine)
            {
                // Yielding on a Coroutine resumes only after that coroutine has finished, so done
                // turns true in the frame the awaited one ends.
                yield return _coroutine;
                done = true;
            }
        }

        /// <summary>
        /// A scene of build index 0 made by the build action, booted and run to its first frame.
        /// </summary>
        internal static void Scene(Action _build)
        {
            // Reset comes first so objects and scenes of an earlier test are gone; the build
            // action runs when scene 0 is booted.
            Engine.Reset();
            Engine.RegisterScene(0, "Test", _build);
            Engine.Boot(0);
            // One frame runs before the test continues, so the built objects have been through
            // their first frame when topics are invoked.
            Engine.Frame();
        }

        /// <summary>
        /// Every object of the small scenes destroyed.
        /// </summary>
        public void Dispose()
        {
            Engine.Reset();
        }

        [Fact]
        public void InnAudioButtonMutesAndUnmutesMusicAndEffects()
        {
            using (GameSession game = new GameSession())
            {
                // The music and effect sources are fetched only after the session has entered a
                // slot.
                game.Register();
                game.EnterSlot();
                // These function topics hand back the sound manager's own AudioSource objects, so
                // the asserts below see the mute state the button changes.
                AudioSource music = EventManager.Invoke<AudioSource>(SoundManagerTopics.GetMusicSourceRequest);
                AudioSource effect = EventManager.Invoke<AudioSource>(SoundManagerTopics.GetEffectSourceRequest);
                Assert.False(music.mute || effect.mute);

                game.Run("click Canvas/AudioButton");
                Assert.True(music.mute && effect.mute);
                // The PlayerStats file's last field follows each click, so the mute choice is
                // saved right away rather than only read from the sources.
                Assert.EndsWith("\"soundEnabled\":false}", game.SaveFile(PlayerDataFileName.PlayerStats.ToString()));

                // A second click restores both sources and writes soundEnabled as true again.
                game.Run("click Canvas/AudioButton");
                Assert.False(music.mute || effect.mute);
                Assert.EndsWith("\"soundEnabled\":true}", game.SaveFile(PlayerDataFileName.PlayerStats.ToString()));
            }
        }

        [Fact]
        public void MusicRequestStopsTheRunningFadeOutAndPlaysIntroThenLoop()
        {
            using (GameSession game = new GameSession())
            {
                game.Register();
                game.EnterSlot();
                AudioSource music = EventManager.Invoke<AudioSource>(SoundManagerTopics.GetMusicSourceRequest);
                // The ferryman intro faded its ambience in.
                Assert.True(music.isPlaying && music.loop && music.volume == 1f);
                Assert.Equal("TutorialAmbience", music.clip.name);

                // The boss room: the music fades out and the boss intro starts before the fade ends.
                // The intro placeholder gets the length of a real clip.
                SoundRepo repo = Engine.Find("DoNotDestroy/SoundManager").GetComponent<SoundRepo>();
                // A length of 2 s makes the timing below work: the intro is requested at about 0.3
                // s, still plays 1 s later, and 2.5 s after the request the loop clip has taken
                // over.
                typeof(AudioClip).GetProperty("length").SetValue(Array.Find(repo.music.clips, _clip => _clip.name == "DungeonGame_Boss_Intro"), 2f);
                EventManager.Invoke<Coroutine>(SoundManagerTopics.FadeOutMusicRequest);
                // After 0.3 s the volume is strictly between 0.01 and 0.99, so the fade-out is
                // still running when the intro is requested.
                game.Run("wait 0.3");
                Assert.InRange(music.volume, 0.01f, 0.99f);
                EventManager.Invoke<Coroutine, AudioClipName, AudioClipName>(SoundManagerTopics.PlayIntroAndLoopRequest, AudioClipName.DungeonGame_Boss_Intro, AudioClipName.DungeonGame_Boss_Loop);
                Assert.Equal("DungeonGame_Boss_Intro", music.clip.name);
                // The intro is not looped, so it ends after its length and the manager moves on to
                // the loop clip.
                Assert.False(music.loop);
                game.Run("wait 1");
                // Full volume a second after the request shows the running fade no longer lowers
                // the music.
                Assert.True(music.isPlaying && music.volume == 1f);

                game.Run("wait 1.5");
                // 2.5 s have passed since the request, more than the 2 s intro length.
                Assert.Equal("DungeonGame_Boss_Loop", music.clip.name);
                Assert.True(music.isPlaying && music.loop && music.volume == 1f);
            }
        }

        [Fact]
        public void GoldChangesSaveMoneyBronzeOnceBesideTheOtherAchievements()
        {
            using (GameSession game = new GameSession())
            {
                game.Register();
                game.EnterSlot();
                PlayerEconomy economy = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);
                // Raising the gold makes the achievements file hold exactly one item.
                economy.CurrentGold += 10;
                Assert.Equal("{\"Items\":[16]}", game.SaveFile(PlayerDataFileName.Achievements.ToString()));

                // Taking the gold back adds nothing, so that item is saved only once; the next
                // achievement is appended after it.
                economy.CurrentGold -= 10;
                EventManager.Invoke<AchievementName>(AchievementTopics.SetAchievement, AchievementName.DeathBronze);
                Assert.Equal("{\"Items\":[16,19]}", game.SaveFile(PlayerDataFileName.Achievements.ToString()));
                // GetAchievement answers from the same set that was saved: true for the
                // achievement just set, false for one never set.
                Assert.True(EventManager.Invoke<bool, AchievementName>(AchievementTopics.GetAchievement, AchievementName.DeathBronze));
                Assert.False(EventManager.Invoke<bool, AchievementName>(AchievementTopics.GetAchievement, AchievementName.Boss1));
            }
        }

        [Fact]
        public void AbstractTutorialFadesInTypesEachLineAndFadesOut()
        {
            // Both are assigned inside the build action, which runs during Scene, so they are set
            // before the first assert.
            Repo_Tutorial repo = null;
            Caller caller = null;
            Scene(() =>
            {
                GameObject tutorial = new GameObject("Tutorial");
                repo = tutorial.AddComponent<Repo_Tutorial>();
                tutorial.AddComponent<Manager_Tutorial>();
                caller = new GameObject("Caller").AddComponent<Caller>();
            });
            // The tutorial canvas starts fully transparent.
            Assert.Equal(0f, repo.globalCanvasGroup.alpha);

            // As ManagerInn_Tutorials: fade in, then each line awaited, then fade out.
            EventManager.Invoke(Topic.ClearTextAbstractTutorial);
            caller.Await(EventManager.Invoke<Coroutine>(Topic.FadeInAbstractTutorial));
            Program.Run("wait 0.6");
            Assert.True(caller.done);
            Assert.Equal(1f, repo.globalCanvasGroup.alpha);

            // After 0.1 s the shown text is a proper prefix of the line, so it is typed out over
            // time rather than set at once.
            caller.Await(EventManager.Invoke<Coroutine, string>(Topic.WriteTextAbstractTutorial, "Welcome, traveller."));
            Program.Run("wait 0.1");
            Assert.False(caller.done);
            Assert.StartsWith(repo.textComponent.text, "Welcome, traveller.");
            Assert.NotEqual("Welcome, traveller.", repo.textComponent.text);
            // By 1.1 s the whole line is shown and the write coroutine has ended.
            Program.Run("wait 1");
            Assert.True(caller.done);
            Assert.Equal("Welcome, traveller.", repo.textComponent.text);

            // The next line replaces the text rather than appending to it.
            caller.Await(EventManager.Invoke<Coroutine, string>(Topic.WriteTextAbstractTutorial, "Talk to the innkeeper."));
            Program.Run("wait 1");
            Assert.True(caller.done);
            Assert.Equal("Talk to the innkeeper.", repo.textComponent.text);

            // Fading out brings the canvas back to alpha 0 within 0.6 s.
            caller.Await(EventManager.Invoke<Coroutine>(Topic.FadeOutAbstractTutorial));
            Program.Run("wait 0.6");
            Assert.True(caller.done);
            Assert.Equal(0f, repo.globalCanvasGroup.alpha);
        }

        [Fact]
        public void OneShotSlidesShowOneSlidePerClickThenHide()
        {
            Repo_LoopSlidesOneShot repo = null;
            Caller caller = null;
            Scene(() =>
            {
                GameObject slides = new GameObject("Slides");
                repo = slides.AddComponent<Repo_LoopSlidesOneShot>();
                ManagerLoopSlidesOneShot manager = slides.AddComponent<ManagerLoopSlidesOneShot>();
                // The manager's topic name ends with its candidate scene, so it answers the
                // PlaySlidesLoopRequest plus DungeonGame topic invoked below.
                manager.candidateScene = CandidateScene.DungeonGame;
                // Three slides, so the third click ends the loop.
                manager.slides = new Sprite[3];
                caller = new GameObject("Caller").AddComponent<Caller>();
            });
            Assert.Equal(0f, repo.globalCanvasGroup.alpha);

            // As ManagerDungeonGameAdventure on the first visit: the run goes on when the slides end.
            caller.Await(EventManager.Invoke<Coroutine>(LoopSlidesOneShot_Topics.PlaySlidesLoopRequest + CandidateScene.DungeonGame.ToString()));
            Program.Run("wait 1");
            // Once shown, the slides are opaque and block raycasts.
            Assert.True(repo.globalCanvasGroup.alpha == 1f && repo.globalCanvasGroup.blocksRaycasts);

            // Two clicks leave one slide, so the loop is still running and the canvas stays up.
            Program.Run("click");
            Program.Run("click");
            Program.Run("wait 1");
            Assert.False(caller.done);
            Assert.Equal(1f, repo.globalCanvasGroup.alpha);

            // The third click passes the last slide: the caller's wait ends, the canvas hides and
            // stops blocking raycasts.
            Program.Run("click");
            Program.Run("wait 1");
            Assert.True(caller.done);
            Assert.True(repo.globalCanvasGroup.alpha == 0f && !repo.globalCanvasGroup.blocksRaycasts);
        }

        [Fact]
        public void EnabledEditModeToolRunsOutsidePlayModeOnly()
        {
            ManagerDungeonGameCardEffects cardEffects = null;
            Scene(() =>
            {
                GameObject go = new GameObject("CardEffects");
                go.AddComponent<RepoDungeonGameCardEffects>();
                cardEffects = go.AddComponent<ManagerDungeonGameCardEffects>();
                // Both effects start as Shield, so any rewrite by the edit-mode tool shows up.
                cardEffects.cardEffects = new[] { new CardEffect { primaryStatInvolved = PrimaryStat.Shield }, new CardEffect { primaryStatInvolved = PrimaryStat.Shield } };
                // Turns the edit-mode tool's enable field on.
                Scenes.Set(go.AddComponent<ManagerEditModeDungeonGameCardEffects>(), "enable", true);
            });
            // In play mode a frame leaves the effects untouched.
            Engine.Frame();
            Assert.Equal(PrimaryStat.Shield, cardEffects.cardEffects[0].primaryStatInvolved);

            // With the engine in edit mode the enabled tool runs on the next frame and sets
            // effects 0 and 1 to stats (PrimaryStat)0 and (PrimaryStat)1.
            Engine.EditMode = true;
            Engine.Frame();
            Assert.Equal((PrimaryStat)0, cardEffects.cardEffects[0].primaryStatInvolved);
            Assert.Equal((PrimaryStat)1, cardEffects.cardEffects[1].primaryStatInvolved);
        }
    }
}
