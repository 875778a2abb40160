/*
 * Builds each level scene in code. Register binds a builder for every Levels entry under "Level"
 * plus its Id. When that scene loads, Make sets the English phrases, creates the camera, canvas,
 * Captain Stent and six enemy managers, then a SceneContext. That context's installers get
 * settings built from the heart, quiz, timer and quest event prefabs. Values reach installers
 * through Set and Data, which name each field as a string. The enemy id ties three things
 * together: the EnemyKinds index, the position in the managers array and a quest event's
 * EnemyType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _Main.Scripts.Enemy.CigaretteEnemy;
using _Main.Scripts.Enemy.CigaretteEnemy.ExplodableFragments;
using _Main.Scripts.Quests;
using _Main.Scripts.Quests.SubQuest;
using _Main.Scripts.Quests.SubQuest.OxygenSpawnEvent;
using _Main.Scripts.Quests.SubQuest.SpawnEvent;
using _Main.Scripts.Quiz;
using CaptainStent;
using CaptainStent.FacialExpresionsManager;
using DoozyUI;
using Effects;
using Enemy;
using Enemy.CigaretteEnemy;
using Enemy.CigaretteEnemy.Managers;
using Enemy.CigarEnemy;
using Enemy.CigarEnemy.Managers;
using Enemy.DifficultyManager;
using Enemy.GoodEnemy;
using Enemy.GoodEnemy.Managers;
using Enemy.Installers;
using Enemy.JunkFoodEnemy.Managers;
using Enemy.JunkFoodEnemy.States;
using Enemy.MultipleSpriteEnemy.Managers;
using Enemy.States;
using Game;
using Game.Building;
using Game.Building.Heart;
using Lean.Localization;
using Misc.Timer;
using Misc.Timer.EventTimer.ProgressBarEventTimer;
using Misc.Timer.ProgressBarTimer;
using Quiz.QuizQuestion.QuizManager;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using static Example.Build;

namespace Example
{
    // A level scene: what its scene file and prefabs hold, with placeholder art.
    public static class LevelScene
    {
        // The enemy managers, in the order of the ids that the quest events use.
        public static readonly string[] EnemyKinds = {"Cigarette", "Cigar", "JunkFood", "Oxygen", "GoodFood", "JunkFoodMix"};

        /// <summary>
        /// One timed quest event. Time is seconds into the quest, and EnemyType is both an index
        /// into EnemyKinds and the spawner id. A non-null Message turns it into a spawn event with
        /// a notification showing that phrase and Face.
        /// </summary>
        public class QuestEvent
        {
            public float Time;
            public int EnemyType;
            public string Message;
            public CaptainStentFace Face;
        }

        /// <summary>
        /// Id names the scene and is passed as _levelId. Duration is the quest length in seconds,
        /// and HeartHealth is the heart's starting health.
        /// </summary>
        public class Level
        {
            public int Id;
            public float Duration;
            public int HeartHealth;
            /// <summary>
            /// Multiplies every manager's base spawn interval: in level 2, cigarettes come every 6
            /// × 1.5 = 9 s.
            /// </summary>
            public float SpawnIntervalScale = 1f;
            public QuestEvent[] Events;
        }

        /// <summary>
        /// Each level's events are in rising time order and fall inside its Duration. Every
        /// EnemyType must stay within 0 to 5.
        /// </summary>
        public static readonly Level[] Levels =
        {
            new Level {Id = 1, Duration = 20, HeartHealth = 5, Events = new[]
            {
                new QuestEvent {Time = 1, EnemyType = 0},
                new QuestEvent {Time = 4, EnemyType = 3, Message = "OxygenIsComing", Face = CaptainStentFace.Happy},
                new QuestEvent {Time = 10, EnemyType = 2},
            }},
            new Level {Id = 2, Duration = 40, HeartHealth = 10, SpawnIntervalScale = 1.5f, Events = new[]
            {
                new QuestEvent {Time = 1, EnemyType = 0},
                new QuestEvent {Time = 5, EnemyType = 3, Message = "OxygenIsComing", Face = CaptainStentFace.Happy},
                new QuestEvent {Time = 10, EnemyType = 1},
                new QuestEvent {Time = 20, EnemyType = 2},
                new QuestEvent {Time = 25, EnemyType = 4},
            }},
            new Level {Id = 3, Duration = 60, HeartHealth = 10, SpawnIntervalScale = 2.5f, Events = new[]
            {
                new QuestEvent {Time = 1, EnemyType = 0},
                new QuestEvent {Time = 5, EnemyType = 3, Message = "OxygenIsComing", Face = CaptainStentFace.Happy},
                new QuestEvent {Time = 8, EnemyType = 1},
                new QuestEvent {Time = 15, EnemyType = 2},
                new QuestEvent {Time = 25, EnemyType = 4},
                new QuestEvent {Time = 35, EnemyType = 5, Message = "JunkFoodEverywhere", Face = CaptainStentFace.Angry},
            }},
        };

        /// <summary>
        /// right is a zero-based index into answers, so the first question's right answer is
        /// "Walking every day". Each question and answer text also serves as its own phrase key.
        /// </summary>
        public static readonly (string question, string[] answers, int right)[] Questions =
        {
            ("Which habit is good for your heart?", new[] {"Smoking", "Walking every day", "Eating fast food"}, 1),
            ("What does a stent do?", new[] {"Keeps an artery open", "Replaces the heart", "Cleans the lungs"}, 0),
            ("How much salt is healthy?", new[] {"As much as you like", "Only a little", "A spoonful at every meal"}, 1),
        };

        public static void Register()
        {
            foreach (var level in Levels)
                UnityEngine.SceneManagement.SceneManager.Register("Level" + level.Id, () => Make(level));
        }

        private static void Make(Level level)
        {
            var phrases = new Dictionary<string, string>
            {
                {"OxygenIsComing", "Oxygen is coming! Let it through to the heart, don't punch it."},
                {"JunkFoodEverywhere", "Junk food everywhere! Punch it away!"},
            };
            foreach (var (question, answers, _) in Questions)
            {
                // Indexer assignment lets a text that repeats across questions overwrite its entry
                // instead of throwing as Add would.
                phrases[question] = question;
                foreach (var answer in answers) phrases[answer] = answer;
            }
            // All phrases are registered under English before any localized text is built below.
            foreach (var phrase in phrases) LeanLocalization.SetTranslation("English", phrase.Key, phrase.Value);

            var camera = Go("Main Camera", null, typeof(Camera));
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(0, 0, -10);
            // An orthographic size of 8 shows 16 world units vertically.
            Set(camera.GetComponent<Camera>(), "_orthographicSize", 8f);

            var canvas = Ui("Canvas", null, typeof(UICanvas)).GetComponent<UICanvas>();
            Ui("Hearts", canvas.transform);
            Ui("Timer", canvas.transform);
            Ui("Tap Area", canvas.transform, typeof(ScreenTappedDetector));

            var captainStent = MakeCaptainStent(canvas);
            // Array position equals the id passed in, so reordering breaks the mapping from quest
            // EnemyType. The last MakeEnemy argument is starting health: cigars get 3, good food
            // and junk food mix 1, and 0 leaves an enemy without a health installer. Pool sizes
            // are 4, or 15 for the mixed-sprite kinds.
            var managers = new[]
            {
                MakeEnemyManager(0, typeof(CigaretteEnemyManagerInstaller), MakeEnemy("Cigarette", typeof(CigaretteEnemyStateInstaller), true, 0), 6f * level.SpawnIntervalScale, 4),
                MakeEnemyManager(1, typeof(CigarEnemyManagerInstaller), MakeEnemy("Cigar", typeof(CigarEnemyStateInstaller), true, 3), 7f * level.SpawnIntervalScale, 4),
                MakeEnemyManager(2, typeof(JunkFoodEnemyManagerInstaller), MakeEnemy("Junk food", typeof(JunkFoodEnemyStateInstaller), false, 0), 8f * level.SpawnIntervalScale, 4),
                MakeEnemyManager(3, typeof(GoodEnemyManagerInstaller), MakeEnemy("Oxygen", typeof(GoodEnemyStateInstaller), false, 0), 6f * level.SpawnIntervalScale, 4),
                MakeEnemyManager(4, typeof(MultipleSpriteGoodFoodEnemyManagerInstaller), MakeEnemy("Good food", typeof(CigarEnemyStateInstaller), false, 1), 5f * level.SpawnIntervalScale, 15),
                MakeEnemyManager(5, typeof(MultipleSpriteJunkFoodEnemyManagerInstaller), MakeEnemy("Junk food mix", typeof(CigarEnemyStateInstaller), false, 1), 5f * level.SpawnIntervalScale, 15),
            };

            // The installer types are listed here, and the Set calls below fill each one's fields
            // after looking it up by type.
            var scene = Context<SceneContext>(Go("SceneContext"), typeof(CaptainStentScriptableInstaller), typeof(EnemySettingsInstaller),
                typeof(FacialExpressionsSettingsInstaller), typeof(LevelSceneInstaller), typeof(DefendQuestInstaller), typeof(QuizAnswerManagerInstaller));
            Set(Installer<CaptainStentScriptableInstaller>(scene), "_captainStentSettings", Data<CaptainStentSettings>());
            Set(Installer<EnemySettingsInstaller>(scene),
                "_attackStateSettings", Data<AbstractEnemyAttackState.Settings>("_rotationSpeed", 120f, "_movementSpeed", 2f),
                "_deadStateSettings", Data<EnemyDeadState.Settings>());
            // One sprite per CaptainStentFace name in declaration order, so each face's value
            // indexes its sprite: Idle, value 0, gets "Face Idle".
            Set(Installer<FacialExpressionsSettingsInstaller>(scene), "_facialExpressionsDatabase",
                Enum.GetNames(typeof(CaptainStentFace)).Select(face => Art("Face " + face)).ToArray());
            Set(Installer<LevelSceneInstaller>(scene), "_settings", Data<LevelSceneInstaller.Settings>(
                "_levelId", level.Id, "_mainCanvas", canvas, "_building", MakeHeart(level.HeartHealth),
                "_captainStent", captainStent, "_enemyManagers", managers));
            // Every quest event becomes its own prefab, and the timer prefab hosts the event
            // marks.
            Set(Installer<DefendQuestInstaller>(scene), "_settings", Data<DefendQuestInstaller.Settings>(
                "_timerFacade", MakeTimer(), "_questDuration", level.Duration,
                "_questEvents", level.Events.Select(MakeQuestEvent).ToArray()));
        }

        /// <summary>
        /// Captain Stent is a root with Pivot and Fist children. The fist is tagged Stent and
        /// placed 2.5 units above the root with a 0.6 collider radius. Its body and renderer go to
        /// the movement settings, and the pivot goes to the stent data. The face is a separate UI
        /// prefab with its own context and is handed over as _facialExpressionsManager.
        /// </summary>
        private static CaptainStentFacade MakeCaptainStent(UICanvas canvas)
        {
            var go = Go("Captain Stent");
            var pivot = Go("Pivot", go.transform);
            var fist = Go("Fist", go.transform, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(CircleCollider2D));
            fist.tag = "Stent";
            fist.transform.localPosition = new Vector3(0, 2.5f);
            fist.GetComponent<SpriteRenderer>().sprite = Art("Fist");
            Set(fist.GetComponent<CircleCollider2D>(), "_radius", 0.6f);

            var face = Prefab(Ui("Face", null, typeof(Image)));
            Set(Installer<FacialExpressionsInstaller>(Context<GameObjectContext>(face, typeof(FacialExpressionsInstaller))),
                "_faceImage", face.GetComponent<Image>());

            var context = Context<GameObjectContext>(go, typeof(CaptainStentInstaller), typeof(CaptainStentStateInstaller));
            Set(Installer<CaptainStentInstaller>(context),
                "_settings", Data<Movement.Settings>("_rigidbody2D", fist.GetComponent<Rigidbody2D>(), "_fistSpriteRenderer", fist.GetComponent<SpriteRenderer>()),
                "_captainStentData", Data<CaptainStentData>("_rotationPivotTransform", pivot.transform),
                "_facialExpressionsManager", face);
            // The facade is added last, after both contexts are configured.
            return go.AddComponent<CaptainStentFacade>();
        }

        /// <summary>
        /// The heart exists twice: a UI prefab whose CanvasGroup the HeartFacade wraps, and a world
        /// prefab tagged Base with a 1.2 collider radius. The world prefab carries the health,
        /// building and destruction installers. The six state sprites run from broken to healthy,
        /// and the quiz goes to the destruction installer.
        /// </summary>
        private static GameObject MakeHeart(int health)
        {
            var heartUi = Prefab(Ui("Heart", null, typeof(CanvasGroup)));
            Set(Installer<HeartInstaller>(Context<GameObjectContext>(heartUi, typeof(HeartInstaller))),
                "_settings", Data<HeartInstaller.Settings>("_heartUiElement", heartUi.GetComponent<CanvasGroup>()));
            var heartFacade = heartUi.AddComponent<HeartFacade>();

            var heart = Prefab(Go("Heart", null, typeof(SpriteRenderer), typeof(CircleCollider2D)));
            heart.tag = "Base";
            Set(heart.GetComponent<CircleCollider2D>(), "_radius", 1.2f);
            var context = Context<GameObjectContext>(heart, typeof(HealthInstaller), typeof(BuildingInstaller), typeof(BuildingDestructionInstaller));
            Set(Installer<HealthInstaller>(context), "_settings", Data<HealthInstaller.Settings>("_startingHealth", health));
            Set(Installer<BuildingInstaller>(context), "_settings", Data<BuildingInstaller.Settings>(
                "_heartFacade", heartFacade, "_spriteRenderer", heart.GetComponent<SpriteRenderer>(),
                "_buildingStateSprites", new[] {"Heart broken", "Heart very weak", "Heart weak", "Heart tired", "Heart fine", "Heart healthy"}.Select(Art).ToArray()));
            Set(Installer<BuildingDestructionInstaller>(context), "_quiz", MakeQuiz());
            return heart;
        }

        /// <summary>
        /// The answer button prefab is built first because the quiz settings reference it as
        /// _answerPrefab, with Answers as its parent. Each Questions tuple becomes a Question entry
        /// whose phrase keys equal its texts and whose right index is kept.
        /// </summary>
        private static GameObject MakeQuiz()
        {
            var answer = Prefab(Ui("Answer", null, typeof(Button), typeof(Image), typeof(LeanLocalizedTextMeshPro)));
            Set(Installer<QuizAnswerInstaller>(Context<GameObjectContext>(answer, typeof(QuizAnswerInstaller))),
                "_button", answer.GetComponent<Button>(), "_display", answer.GetComponent<LeanLocalizedTextMeshPro>());
            answer.AddComponent<QuizAnswerFacade>();

            var quiz = Prefab(Ui("Quiz", null));
            var panel = Ui("Panel", quiz.transform);
            var question = Ui("Question", panel.transform, typeof(LeanLocalizedTextMeshPro));
            var answers = Ui("Answers", panel.transform);
            Set(Installer<QuizManagerInstaller>(Context<GameObjectContext>(quiz, typeof(QuizManagerInstaller))),
                "_settings", Data<QuizManagerInstaller.Settings>("_quizPanel", panel, "_questionDisplay", question.GetComponent<LeanLocalizedTextMeshPro>(),
                    "_answerPrefab", answer, "_answersParent", answers.transform,
                    "_questions", Questions.Select(q => Data<QuizManagerInstaller.Question>(
                        "_questionPhrase", q.question, "_answerPhrases", q.answers, "_rightAnswer", q.right)).ToArray()));
            return quiz;
        }

        /// <summary>
        /// The background is 600 by 40, and the bar sits beside it under the timer. Both progress
        /// and event timers measure against the background, and Event Mark is the prefab for each
        /// mark.
        /// </summary>
        private static GameObject MakeTimer()
        {
            var timer = Prefab(Ui("Timer Bar", null, typeof(TimerFacade)));
            var background = Ui("Background", timer.transform).GetComponent<RectTransform>();
            background.sizeDelta = new Vector2(600, 40);
            var bar = Ui("Bar", timer.transform).GetComponent<RectTransform>();
            var mark = Prefab(Ui("Event Mark", null));
            var context = Context<GameObjectContext>(timer, typeof(ProgressBarTimerInstaller), typeof(ProgressBarEventTimerInstaller));
            Set(Installer<ProgressBarTimerInstaller>(context), "_settings",
                Data<ProgressBarTimerInstaller.Settings>("_progressBaRectTransform", bar, "_backgroundRectTransform", background));
            Set(Installer<ProgressBarEventTimerInstaller>(context), "_rectTransform", background, "_eventGraphics", mark);
            return timer;
        }

        private static GameObject MakeQuestEvent(QuestEvent questEvent)
        {
            // The EnemyKinds lookup names the prefab and throws for an EnemyType outside 0 to 5.
            var go = Prefab(Go("Quest Event " + EnemyKinds[questEvent.EnemyType]));
            // Without a message the event only spawns, by spawner id. With one it also shows a
            // notification with Captain Stent's icon, the localized message and the face.
            if (questEvent.Message == null)
            {
                Set(Installer<SpawnEventInstaller>(Context<GameObjectContext>(go, typeof(SpawnEventInstaller))),
                    "_enemySpawnerId", questEvent.EnemyType,
                    "_settings", Data<SpawnEventInstaller.Settings>("_occuranceTime", questEvent.Time));
                return go;
            }
            Set(Installer<EnemySpawnEventWithNotificationInstaller>(Context<GameObjectContext>(go, typeof(EnemySpawnEventWithNotificationInstaller))),
                "_enemyType", questEvent.EnemyType,
                "_settings", Data<QuestEventInstaller.Settings>("_occuranceTime", questEvent.Time, "_notificationIcon", Art("Captain Stent"),
                    "_notificationMessage", Data<LeanLocalizedString>("_phraseName", questEvent.Message), "_stentFace", questEvent.Face));
            return go;
        }

        /// <summary>
        /// Each enemy prefab gets renderer, body, collider, collision detector and explosion
        /// components, a 0.4 radius and installers from a fixed list.
        /// </summary>
        private static GameObject MakeEnemy(string kind, Type stateInstaller, bool smoking, int health)
        {
            var enemy = Prefab(Go(kind, null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D),
                typeof(EnemyCollisionDetector), typeof(Explodable), typeof(ExplosionForce)));
            enemy.GetComponent<SpriteRenderer>().sprite = Art(kind);
            Set(enemy.GetComponent<CircleCollider2D>(), "_radius", 0.4f);
            var installers = new List<Type> {typeof(EnemyInstaller), stateInstaller, typeof(SmokingEnemyInstaller), typeof(ExplodableFragmentInstaller)};
            // This check and the one at the end must agree: health settings are written only when
            // the health installer was added.
            if (health > 0) installers.Add(typeof(HealthInstaller));
            var context = Context<GameObjectContext>(enemy, installers.ToArray());
            Set(Installer<EnemyInstaller>(context), "_settings", Data<EnemyInstaller.Settings>("_transform", enemy.transform,
                "_spriteRenderer", enemy.GetComponent<SpriteRenderer>(), "_rigidbody2D", enemy.GetComponent<Rigidbody2D>(),
                "_collider2D", enemy.GetComponent<CircleCollider2D>()));
            // Only smoking kinds get a Smoke child, and it is created inactive; other kinds pass a
            // null particle system.
            var smoke = smoking ? Go("Smoke", enemy.transform, typeof(ParticleSystem)) : null;
            smoke?.SetActive(false);
            Set(Installer<SmokingEnemyInstaller>(context), "_settings", Data<SmokingEnemyInstaller.Settings>("_particleSystem", smoke?.GetComponent<ParticleSystem>()));
            Set(Installer<ExplodableFragmentInstaller>(context), "_settings", Data<ExplodableFragmentInstaller.Settings>(
                "_explodable", enemy.GetComponent<Explodable>(), "_explosionForce", enemy.GetComponent<ExplosionForce>()));
            if (health > 0) Set(Installer<HealthInstaller>(context), "_settings", Data<HealthInstaller.Settings>("_startingHealth", health));
            return enemy;
        }

        /// <summary>
        /// A punch prefab named after its art, with a sound name and a Pow child as its text.
        /// </summary>
        private static GameObject Punch(string name, string sound)
        {
            var punch = Prefab(Go(name, null, typeof(SpriteRenderer), typeof(Punch)));
            punch.GetComponent<SpriteRenderer>().sprite = Art(name);
            Set(punch.GetComponent<Punch>(), "_audioClip", sound, "_text", Go("Pow", punch.transform));
            return punch;
        }

        private static EnemyManagerFacade MakeEnemyManager(int id, Type managerInstaller, GameObject enemyPrefab, float interval, int poolSize)
        {
            var go = Go(EnemyKinds[id] + " Manager");
            // Installer order matters: index 1 below is the kind-specific managerInstaller.
            var context = Context<GameObjectContext>(go, typeof(EnemyManagerInstaller), managerInstaller, typeof(IncreaseDifficultyWithKillsInstaller));
            var installer = context.Installers[1];
            // Every kind is configured with the cigarette manager's Settings type, which holds the
            // pool size, enemy prefab, two new punch prefabs and the base interval.
            Set(installer, "_settings", Data<CigaretteEnemyManagerInstaller.Settings>("_numberOfEnemiesInPool", poolSize,
                "_enemyObject", Data<CigaretteEnemyManagerInstaller.Settings.Enemy>("_enemyPrefab", enemyPrefab,
                    "_stentPunchPrefab", Punch("Punch", "Punch"), "_buildingPunchPrefab", Punch("Heart hit", "HeartHit"),
                    "_basicSpawnInterval", interval)));
            // Ids 4 and 5, the good food and junk food mix managers, also get three sprites each.
            if (id >= 4)
                Set(installer, "_enemyImages", (id == 4 ? new[] {"Apple", "Carrot", "Broccoli"} : new[] {"Burger", "Fries", "Doughnut"}).Select(Art).ToArray());
            return go.AddComponent<EnemyManagerFacade>();
        }
    }
}
