/*
 * Drives a Level1 scene through Play and checks what shows: the fist's angle, printed sounds,
 * sprite and collider flags, enemy positions and the heart's health. Enemies are found by clone
 * name, and a collision is forced by moving an enemy onto the fist or the heart and letting one
 * physics step run. Most tests first wait 1.1 seconds so the opening cigarette has spawned.
 * Private fields are set or read by name through Build and Play.Get.
 */
using System;
using System.Linq;
using CaptainStent;
using Enemy;
using Example;
using Game.Building;
using Game.Building.Heart;
using Game.Interfaces;
using Misc.Timer.Interfaces;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Jobs 1-5: Captain Stent, the enemies, punches, the heart's health and difficulty, in a level scene.
    public class LevelTests
    {
        /// <summary>
        /// Angle in degrees, from -180 to 180, of the fist's world position seen from the origin;
        /// the tests use distance from the origin as distance from the heart.
        /// </summary>
        private static float Angle(Transform fist) => (float) Math.Atan2(fist.position.y, fist.position.x) * Mathf.Rad2Deg;

        private static float Turned(Play play, Transform fist, float seconds)
        {
            var before = Angle(fist);
            play.Do("wait " + seconds);
            // Wraps the change into 0..180 in either direction, even across ±180: from 170 to -170
            // gives (-340 + 540) % 360 - 180 = 20. Adding 540 keeps the left side of % positive,
            // since a raw change lies between -360 and 360.
            return Mathf.Abs((Angle(fist) - before + 540) % 360 - 180);
        }

        /// <summary>
        /// Matches the name Unity gives a prefab copy, so "Cigarette" finds only "Cigarette(Clone)"
        /// objects.
        /// </summary>
        private static GameObject[] Enemies(Play play, string kind) =>
            Host.Visible<EnemyCollisionDetector>().Where(e => e.name == kind + "(Clone)").Select(e => e.gameObject).ToArray();

        // Moves the enemy onto the target so that they touch in the next physics step.
        private static void Touch(Play play, GameObject enemy, Transform target)
        {
            enemy.transform.position = target.position;
            play.Do("wait 0.02");
        }

        [Fact]
        public void CaptainStentCirclesTheHeartAndTurnsOnEachPress()
        {
            using var play = new Play("scene Level1");
            var stent = play.Find<CaptainStentFacade>();
            var fist = stent.transform.Find("Fist");
            Assert.True(fist.GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(35f, stent.MovementSpeed);
            // At the default speed of 35 the fist sweeps 15 to 20 degrees in half a second.
            Assert.InRange(Turned(play, fist, 0.5f), 15f, 20f);

            play.Printed();
            // Holding space for a second flips the fist and raises the speed to about 60;
            // releasing it brings it back to about 35 within another second.
            play.Do("key space down", "wait 1");
            Assert.Contains("[sound] Swoosh_1", play.Printed());
            Assert.True(fist.GetComponent<SpriteRenderer>().flipY);
            Assert.InRange(stent.MovementSpeed, 59f, 60f);
            play.Do("key space up", "wait 1");
            Assert.InRange(stent.MovementSpeed, 35f, 36f);

            // A tap counts as the next press: it plays the other swoosh and flips the fist back,
            // so the direction alternates with each press.
            play.Do("tap down");
            Assert.Contains("[sound] Swoosh_2", play.Printed());
            Assert.False(fist.GetComponent<SpriteRenderer>().flipY);
            play.Do("tap up");

            // A quick press with a shorter deceleration: the speed still settles back to the default.
            Build.Set(play.Scene.Resolve<CaptainStentSettings>(), "_deceleration", 0.25f);
            play.Do("key space down", "wait 0.1", "key space up", "wait 1.5");
            Assert.InRange(stent.MovementSpeed, 35f, 35.1f);

            // The idle state hides the fist and stops it turning, checked to one decimal place.
            stent.ChangeState((int) CaptainStentStateInstaller.CaptainStentStates.Idle);
            Assert.False(fist.GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(0f, Turned(play, fist, 0.5f), 1);
        }

        [Fact]
        public void EachEnemyManagerSpawnsItsKindAtTheEdgeFlyingAndSpinningAtTheHeart()
        {
            using var play = new Play("scene Level1", "wait 1.1");
            var cigarette = Enemies(play, "Cigarette").Single();
            Assert.InRange(cigarette.transform.position.magnitude, 8f, 9.5f);
            Assert.True(cigarette.transform.Find("Smoke").gameObject.activeSelf);
            var distance = cigarette.transform.position.magnitude;
            var rotation = cigarette.transform.rotation;
            play.Do("wait 0.5");
            // In half a second the cigarette closes about one unit on the origin, roughly two
            // units a second, while its rotation changes.
            Assert.InRange(distance - cigarette.transform.position.magnitude, 0.9f, 1.1f);
            Assert.NotEqual(rotation.z, cigarette.transform.rotation.z);

            var heart = play.Scene.Resolve<BuildingFacade>();
            // Starting every visible manager by hand, the cigarette one included, makes each other
            // kind appear exactly once within 0.1 seconds, with the food kinds picking one of
            // three sprites each.
            foreach (var manager in Host.Visible<EnemyManagerFacade>()) manager.StartSpawning(heart);
            play.Do("wait 0.1");
            foreach (var kind in new[] {"Cigar", "Junk food", "Oxygen", "Good food", "Junk food mix"})
                Assert.Single(Enemies(play, kind));
            Assert.Contains(Enemies(play, "Good food")[0].GetComponent<SpriteRenderer>().sprite.name, new[] {"Apple", "Carrot", "Broccoli"});
            Assert.Contains(Enemies(play, "Junk food mix")[0].GetComponent<SpriteRenderer>().sprite.name, new[] {"Burger", "Fries", "Doughnut"});
        }

        [Fact]
        public void PunchingExplodesCigarettesKnocksCigarsBackAndCostsTheHeartForOxygen()
        {
            using var play = new Play("scene Level1", "wait 1.1");
            // The quest timer is paused so its timeline does not move on while the waits below add
            // up to several seconds.
            play.Scene.Resolve<ITimer>().Pause();
            var fist = play.Find<CaptainStentFacade>().transform.Find("Fist");
            var heart = play.Scene.Resolve<BuildingFacade>();
            var cigarettes = play.Find<EnemyManagerFacade>("Cigarette Manager");
            var cigarette = Enemies(play, "Cigarette").Single();
            play.Printed();
            // A punched cigarette plays the punch sound, hides its sprite and shows all its
            // fragments; 2.1 seconds later it is deactivated and counted as the manager's one
            // kill.
            Touch(play, cigarette, fist);
            Assert.Contains("[sound] Punch", play.Printed());
            Assert.False(cigarette.GetComponent<SpriteRenderer>().enabled);
            Assert.All(cigarette.GetComponent<Explodable>().fragments, f => Assert.True(f.activeSelf));
            play.Do("wait 2.1");
            Assert.False(cigarette.activeSelf);
            Assert.Equal(1, cigarettes.NumberOfKills);

            play.Find<EnemyManagerFacade>("Cigar Manager").StartSpawning(heart);
            play.Do("wait 0.1");
            var cigar = Enemies(play, "Cigar").Single();
            // A cigar takes two punches: each knocks it back more than half a unit past the fist's
            // distance from the origin, and its collider is on again a second later so the next
            // touch counts; the third punch hides it.
            for (var hit = 1; hit <= 2; hit++)
            {
                Touch(play, cigar, fist);
                play.Do("wait 0.1");
                Assert.True(cigar.GetComponent<SpriteRenderer>().enabled);
                Assert.True(cigar.transform.position.magnitude > fist.position.magnitude + 0.5f);
                play.Do("wait 1");
                Assert.True(cigar.GetComponent<CircleCollider2D>().enabled);
            }
            Touch(play, cigar, fist);
            Assert.False(cigar.GetComponent<SpriteRenderer>().enabled);

            play.Find<EnemyManagerFacade>("Oxygen Manager").StartSpawning(heart);
            play.Do("wait 0.1");
            Touch(play, Enemies(play, "Oxygen").Single(), fist);
            // Punching oxygen drops the heart's health from 5 to 4.
            Assert.Equal(4, heart.Health);
        }

        [Fact]
        public void AnEnemyReachingTheHeartCostsAHeartAndOxygenIsTakenInHarmlessly()
        {
            using var play = new Play("scene Level1", "wait 1.1");
            var heart = play.Scene.Resolve<BuildingFacade>();
            var cigarette = Enemies(play, "Cigarette").Single();
            play.Printed();
            // An enemy placed on the heart plays the hit sound and is removed at once; a second
            // later the health and the count of heart icons with alpha above 0.9 both read 4, and
            // the heart keeps its fine sprite.
            Touch(play, cigarette, heart.transform);
            Assert.Contains("[sound] HeartHit", play.Printed());
            Assert.False(cigarette.activeSelf);
            play.Do("wait 1");
            Assert.Equal(4, heart.Health);
            Assert.Equal(4, Host.Visible<HeartFacade>().Count(h => h.GetComponent<CanvasGroup>().alpha > 0.9f));
            Assert.Equal("Heart fine", heart.GetComponent<SpriteRenderer>().sprite.name);

            play.Find<EnemyManagerFacade>("Oxygen Manager").StartSpawning(heart);
            play.Do("wait 0.1");
            var oxygen = Enemies(play, "Oxygen").Single();
            // Oxygen reaching the heart is removed the same way but leaves the health at 4.
            Touch(play, oxygen, heart.transform);
            Assert.False(oxygen.activeSelf);
            Assert.Equal(4, heart.Health);
        }

        [Fact]
        public void KillsShortenTheSpawnIntervalNeverBelowHalfTheStart()
        {
            using var play = new Play("scene Level1", "wait 1.1");
            var manager = play.Find<EnemyManagerFacade>("Cigarette Manager");
            // The spawner is read from a private field through the interval interface; its
            // TimeSpan follows NumberOfKills as soon as that is set.
            var spawner = (ITimeSpanManager) Play.Get(manager, "_enemySpawner");
            // Interval in seconds: 6 with no kills or one, 4 after ten, and 3 after a thousand,
            // half of the starting 6.
            Assert.Equal(6f, spawner.TimeSpan);
            manager.NumberOfKills = 1;
            Assert.Equal(6f, spawner.TimeSpan);
            manager.NumberOfKills = 10;
            Assert.Equal(4f, spawner.TimeSpan);
            manager.NumberOfKills = 1000;
            Assert.Equal(3f, spawner.TimeSpan);
        }

        [Fact]
        public void AFullPoolSpawnsNothingMore()
        {
            using var play = new Play("scene Level1", "wait 1.1");
            var heart = play.Scene.Resolve<BuildingFacade>();
            var spawner = (IEnemySpawner) Play.Get(play.Find<EnemyManagerFacade>("Cigarette Manager"), "_enemySpawner");
            // SpawnItem is found by reflection on the spawner's runtime type and called directly
            // with the heart, so no waiting is needed.
            var spawnItem = spawner.GetType().GetMethod("SpawnItem");
            // With one cigarette already out, three more spawns succeed and the fourth returns
            // null, so the pool holds four.
            for (var i = 0; i < 3; i++) Assert.NotNull(spawnItem.Invoke(spawner, new object[] {heart}));
            Assert.Null(spawnItem.Invoke(spawner, new object[] {heart}));
            Assert.Equal(4, Enemies(play, "Cigarette").Length);
        }
    }
}
