/*
 * Runs Level1, once after the Map, through Play to check the quest: a 20-second timer bar with
 * marks for its events, winning, the quiz after the heart is emptied, and failing. Bar fill and
 * mark positions are fractions of a 600-unit width, so 1.1 seconds of 20 reads 0.055. Most tests
 * wait 5.5 seconds and click Close to get past the commentary popup that stops time at four
 * seconds.
 */
using System.Linq;
using _Main.Scripts.GameState;
using _Main.Scripts.Quests;
using Enemy;
using Example;
using Game.Building;
using Game.Interfaces;
using Lean.Localization;
using Misc.Timer.Interfaces;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Tests
{
    // Jobs 6-9: the quest timer and its events, winning, the quiz, failing and Again.
    public class QuestTests
    {
        private static float Filled(Play play) => play.Find<RectTransform>("Bar").sizeDelta.x / 600f;

        private static int Enemies(Play play) => Host.Visible<EnemyCollisionDetector>().Count();

        private static string Face(Play play) => play.Find<Image>("Face(Clone)").sprite.name;

        private static void Answer(Play play, params string[] answers)
        {
            // Waits 1.1 seconds after every click before the next answer or check.
            foreach (var answer in answers) play.Do("click " + answer, "wait 1.1");
        }

        [Fact]
        public void TheTimerBarFillsAndEachEventFiresOnceAtItsTime()
        {
            using var play = new Play("scene Level1");
            var marks = Host.Visible<RectTransform>().Where(r => r.name == "Event Mark(Clone)").Select(r => r.anchoredPosition.x / 600f);
            // Marks sit at 5%, 20% and 50% of the bar: 1, 4 and 10 seconds of 20.
            Assert.Equal(new[] {0.05f, 0.2f, 0.5f}, marks.OrderBy(x => x).ToArray());
            var cigarettes = (ITimeSpanManager) Play.Get(play.Find<EnemyManagerFacade>("Cigarette Manager"), "_enemySpawner");

            play.Do("wait 0.9");
            // Before the first mark the cigarette spawner's interval reads 0 and no enemy exists;
            // just after it one has spawned.
            Assert.Equal(0f, cigarettes.TimeSpan);
            Assert.Equal(0, Enemies(play));
            play.Do("wait 0.2");
            Assert.Equal(1, Enemies(play));
            Assert.InRange(Filled(play), 0.05f, 0.06f);

            play.Printed();
            play.Do("wait 3");
            Assert.Contains("[popup] StentCommentaryPopup - Oxygen is coming!", play.Printed());
            // The commentary at the 20% mark sets the time scale to 0 and shows the happy face,
            // and the bar stays put for 1.1 seconds; Close restores the scale, brings back the
            // idle face and leaves one oxygen spawned.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Face Happy", Face(play));
            var filled = Filled(play);
            play.Do("wait 1.1");
            Assert.Equal(filled, Filled(play));
            play.Do("click Close", "wait 0.1");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("Face Idle", Face(play));
            Assert.Equal(1, Host.Visible<EnemyCollisionDetector>().Count(e => e.name == "Oxygen(Clone)"));

            play.Do("wait 3.1");
            // About six seconds after the first, a second cigarette is near the edge, and no
            // further commentary has been printed.
            Assert.Equal(1, Host.Visible<EnemyCollisionDetector>().Count(e => e.name == "Cigarette(Clone)" && e.transform.position.magnitude > 8));
            Assert.DoesNotContain("StentCommentaryPopup -", play.Printed());

            // Init a second time: the timer starts over and runs at its normal speed.
            play.Scene.Resolve<ITimer>().Init(20);
            play.Do("wait 2");
            // Two seconds after the new Init the bar reads about 0.1, that is 2 of 20 seconds.
            Assert.InRange(Filled(play), 0.09f, 0.11f);
        }

        [Fact]
        public void WinningSavesTheLevelCompletedOpensTheNextAndBackGoesToTheMap()
        {
            using var play = new Play("scene Map", "wait 2", "click Back", "scene Level1", "wait 5.5", "click Close");
            var heart = play.Scene.Resolve<BuildingFacade>();
            // Ten extra hearts keep the heart from being emptied before time runs out.
            for (var i = 0; i < 10; i++) heart.AddHealth();
            play.Do("wait 16.5");
            // By 22 seconds the 20-second quest has ended with the completed popup; all enemies
            // are gone and none come back ten seconds later.
            Assert.Contains("[popup] ObjectiveCompletedPopup [Back, Close]", play.Printed());
            play.Do("wait 0.5");
            Assert.Equal(0, Enemies(play));
            play.Do("wait 10");
            Assert.Equal(0, Enemies(play));

            // A failure signal fired after the win shows no failed popup.
            play.Scene.Resolve<DefendQuest.QuestCompletionSignal>().Fire(false);
            Assert.DoesNotContain("ObjectiveFailedPopup", play.Printed());

            play.Do("click Back", "wait 1.1");
            Assert.Contains("[scene] Map", play.Printed());
            // Back returns to the map with level 1 completed; after a restart the save still says
            // so and level 2 is open.
            Assert.Equal(Level.LevelCompleteState.Completed, play.Find<LevelFacade>("Level 1").LevelInfo.CompleteState);
            play.Restart();
            play.Do("scene Map");
            Assert.Equal(Level.LevelCompleteState.Completed, play.Find<LevelFacade>("Level 1").LevelInfo.CompleteState);
            Assert.Equal(Level.LevelCompleteState.Available, play.Find<LevelFacade>("Level 2").LevelInfo.CompleteState);
        }

        [Fact]
        public void RightQuizAnswersGiveHeartsBackAndPlayGoesOn()
        {
            using var play = new Play("scene Level1", "wait 5.5", "click Close");
            var heart = play.Scene.Resolve<BuildingFacade>();
            heart.TakeDamage(heart.Health);
            // Emptying the heart brings up the quiz within 0.6 seconds with time stopped.
            play.Do("wait 0.6");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Which habit is good for your heart?", play.Find<LeanLocalizedTextMeshPro>("Question").Text);
            Answer(play, "Walking every day", "Keeps an artery open", "Only a little");
            // Three right answers give back three hearts, restart time and close the quiz; no
            // failure follows.
            Assert.Equal(3, heart.Health);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(0, play.Count<LeanLocalizedTextMeshPro>("Question"));
            play.Do("wait 2");
            Assert.DoesNotContain("ObjectiveFailedPopup", play.Printed());
        }

        [Fact]
        public void AnswersAreColouredAndReportedAndAllWrongFailsTheLevel()
        {
            using var play = new Play("scene Level1", "wait 5.5", "click Close");
            var heart = play.Scene.Resolve<BuildingFacade>();
            heart.TakeDamage(heart.Health);
            play.Do("wait 0.6", "click Smoking");
            // A wrong answer turns its button red and logs it; a right one turns green.
            Assert.Equal(Color.red, Host.Visible<Button>().Single(b => Host.Label(b) == "Smoking").image.color);
            Assert.Contains("[log] Wrong answer", play.Printed());
            play.Do("wait 1.1", "click Keeps an artery open");
            Assert.Equal(Color.green, Host.Visible<Button>().Single(b => Host.Label(b) == "Keeps an artery open").image.color);
            Assert.Contains("[log] Right answer", play.Printed());
            play.Do("wait 1.1");
            // One heart is taken before the last answer, which is wrong, and the level then fails
            // with Exit, Again and Close.
            heart.TakeDamage(1);
            Answer(play, "A spoonful at every meal");
            Assert.Contains("[popup] ObjectiveFailedPopup [Exit, Again, Close]", play.Printed());
        }

        [Fact]
        public void TheHeartDestroyedTwiceFailsAndAgainStartsTheLevelOver()
        {
            using var play = new Play("scene Level1", "wait 5.5", "click Close", "wait 4");
            var heart = play.Scene.Resolve<BuildingFacade>();
            heart.TakeDamage(heart.Health);
            play.Do("wait 0.6");
            Answer(play, "Walking every day", "Replaces the heart", "As much as you like");
            // One right answer of three leaves one heart; losing it fails at once, with no second
            // quiz, and clears the enemies.
            Assert.Equal(1, heart.Health);
            heart.TakeDamage(1);
            Assert.Contains("[popup] ObjectiveFailedPopup [Exit, Again, Close]", play.Printed());
            Assert.Equal(0, Enemies(play));

            // Again restores five hearts, restarts the bar near 0 and spawns the first cigarette
            // about a second later; emptying the heart again brings the quiz back.
            play.Do("click Again", "wait 0.6");
            Assert.Equal(5, heart.Health);
            Assert.InRange(Filled(play), 0f, 0.04f);
            play.Do("wait 0.6");
            Assert.Equal(1, Enemies(play));
            heart.TakeDamage(heart.Health);
            play.Do("wait 0.6");
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Which habit is good for your heart?", play.Find<LeanLocalizedTextMeshPro>("Question").Text);
            Answer(play, "Smoking", "Replaces the heart", "As much as you like");
            // After all wrong answers, Exit returns to the map.
            play.Do("click Exit", "wait 1.1");
            Assert.Contains("[scene] Map", play.Printed());
        }
    }
}
