/*
 * Runs the Map, Loading and Hospital scenes through Play and checks level states, printed popups,
 * scenes, sounds and pages, and the scale and position of the pinch-zoom content. Saved progress
 * lives in Play's data folder, so Restart starts the host again with the save kept, which is how
 * the tests check what is shown only once. Progress is edited through the project-wide container's
 * game state and saved before that restart.
 */
using System.Linq;
using _Main.Scripts.GameState;
using DoozyUI;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zenject;

namespace Tests
{
    // Jobs 10-15: the map and saved progress, choosing a level, loading, pinch, the hospital and the links.
    public class MapTests
    {
        private static Level.LevelCompleteState State(Play play, int level) =>
            play.Find<LevelFacade>("Level " + level).LevelInfo.CompleteState;

        /// <summary>
        /// Its local scale is the map's zoom and its local position where the map is centred.
        /// </summary>
        private static Transform Content(Play play) => play.Find<Misc.Zoom.PinchZoom>().transform;

        // Saves progress with the given states for levels 1-3, then starts the game again.
        private static void Progress(Play play, params Level.LevelCompleteState[] states)
        {
            // States are written to the first levels in order, so passing two states leaves level
            // 3 as it was.
            var gameState = ProjectContext.Instance.Container.Resolve<GameStateManager>().CurrentGameState.Value;
            for (var i = 0; i < states.Length; i++) gameState.Levels[i].CompleteState = states[i];
            ProjectContext.Instance.Container.Resolve<GameStateManager>().Save();
            // Restart does not load a scene by itself; the caller follows it with a "scene Map"
            // command.
            play.Restart();
        }

        [Fact]
        public void FirstPlayPartsTheCloudsWelcomesThenFocusesPulsesAndZoomsOnTheFirstOpenLevel()
        {
            using var play = new Play("scene Map");
            Assert.Equal(new[] {Level.LevelCompleteState.Available, Level.LevelCompleteState.Locked, Level.LevelCompleteState.Locked},
                new[] {1, 2, 3}.Select(level => State(play, level)));
            // After 1.1 seconds no UIElement is left, the welcome popup is printed with its two
            // buttons, and the map is zoomed out to 0.7.
            play.Do("wait 1.1");
            Assert.Equal(0, play.Count<UIElement>());
            Assert.Contains("[popup] WelcomeToHeartlandPopup [Back, Close]", play.Printed());
            Assert.Equal(0.7f, Content(play).localScale.x, 2);

            play.Do("click Back", "wait 1.5");
            // 1.5 seconds after the popup closes, the open level's circle is scaled away from 1
            // while locked level 2 stays at 1; two seconds later the map is centred on (300, 0) at
            // full scale.
            var circle = play.Find<Image>("Level 1").transform.localScale.x;
            Assert.NotEqual(1f, circle);
            Assert.Equal(1f, play.Find<Image>("Level 2").transform.localScale.x);
            play.Do("wait 2");
            Assert.Equal(new Vector3(300, 0), Content(play).localPosition);
            Assert.Equal(1f, Content(play).localScale.x, 2);

            // The restart keeps the save, so the welcome popup is not shown again while the focus
            // still goes to level 1.
            play.Restart();
            play.Do("scene Map", "wait 4");
            Assert.DoesNotContain("[popup] WelcomeToHeartlandPopup", play.Printed());
            Assert.Equal(new Vector3(300, 0), Content(play).localPosition);
        }

        [Fact]
        public void TheFocusGoesToTheFirstLevelStillOpen()
        {
            using var play = new Play("scene Map");
            Progress(play, Level.LevelCompleteState.Completed, Level.LevelCompleteState.Available);
            play.Do("scene Map", "wait 4");
            Assert.Equal(Level.LevelCompleteState.Completed, State(play, 1));
            // With level 1 completed and level 2 open, the focus moves to (0, -200) instead of
            // (300, 0).
            Assert.Equal(new Vector3(0, -200), Content(play).localPosition);
        }

        [Fact]
        public void TheFinishPopupShowsOnceAllLevelsAreCompleted()
        {
            using var play = new Play("scene Map");
            var gameStateManager = ProjectContext.Instance.Container.Resolve<GameStateManager>();
            gameStateManager.CurrentGameState.Value.Levels.ForEach(level => level.CompleteState = Level.LevelCompleteState.Completed);
            gameStateManager.Save();
            play.Do("scene Map", "wait 1.1");   // back on the map, as after the last level is won
            // Exactly one printed line announces the finish popup; after a restart with the same
            // save it is not shown again.
            Assert.Single(play.Printed().Split('\n'), line => line.StartsWith("[popup] FinishGameHeartlandPopup"));
            play.Restart();
            play.Do("scene Map", "wait 1.1");
            Assert.DoesNotContain("FinishGameHeartlandPopup", play.Printed());
        }

        [Fact]
        public void AnOpenLevelStartsThroughTheLoadingScreenAndALockedOneSaysSo()
        {
            using var play = new Play("scene Map", "wait 1.1", "click Back", "click Level 2");
            // A locked level's popup gives its name and description; an open one offers Start,
            // which prints the Loading scene after 2.1 seconds and Level1 three seconds later.
            Assert.Contains("[popup] LockedLevelPopup: Level 2: Cigar storm - Cigars take more than one punch. [Later, Close]", play.Printed());
            play.Do("click Later", "click Level 1");
            Assert.Contains("[popup] UnlockedLevelPopup: Level 1: The first smoke", play.Printed());
            play.Do("click Start", "wait 2.1");
            Assert.Contains("[scene] Loading", play.Printed());
            play.Do("wait 3");
            Assert.Contains("[scene] Level1", play.Printed());
        }

        [Fact]
        public void TheLoadingScreenGoesToTheMapWhenNoLevelIsChosen()
        {
            using var play = new Play("scene Loading", "wait 3.1");
            Assert.Contains("[fade] to Map\n[scene] Map", play.Printed());
        }

        [Fact]
        public void PinchingZoomsTheMapBetweenItsScalesWithScrollingOff()
        {
            // From scale 1, one pinch in goes to 0.7; pinch out steps it up, and three steps end
            // held at 1.
            using var play = new Play("scene Map", "wait 4", "pinch in");
            Assert.Equal(0.7f, Content(play).localScale.x, 2);
            play.Do("pinch out");
            Assert.InRange(Content(play).localScale.x, 0.8f, 0.9f);
            play.Do("pinch out", "pinch out");
            Assert.Equal(1f, Content(play).localScale.x, 2);

            // Two touches turn the scroll rect off within a frame; lifting them turns it on again.
            Input.SetTouches(new Touch {position = new Vector2(100, 100)}, new Touch {position = new Vector2(200, 200)});
            play.Do("wait 0.02");
            Assert.False(play.Find<ScrollRect>().enabled);
            Input.SetTouches();
            play.Do("wait 0.02");
            Assert.True(play.Find<ScrollRect>().enabled);
        }

        [Fact]
        public void TheHospitalPlaysTheAmbulanceWhileOpen()
        {
            using var play = new Play("scene Hospital");
            // The ambulance sound starts with the hospital scene and is stopped when the Map scene
            // replaces it.
            Assert.Contains("[sound] Ambulance", play.Printed());
            play.Do("scene Map");
            Assert.Contains("[sound stopped] Ambulance", play.Printed());
        }

        [Fact]
        public void TheLinksOpenTheirPages()
        {
            using var play = new Play("scene Map", "wait 1.1", "click Back", "click Studio", "click Heart recovery");
            var printed = play.Printed();
            Assert.Contains("[url] http://studio.example", printed);
            Assert.Contains("[url] http://heart-recovery.example", printed);
        }
    }
}
