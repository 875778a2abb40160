/*
 * Drives the game from text commands. Start resets the engine, seeds Unity's random generator and
 * creates a project context that survives scene loads. It also registers every level and menu
 * scene builder, so it must run before Command can load any of them. Command splits a line into
 * words and turns them into simulated keys, touches, taps, clicks or timed waits. It steps the
 * engine after each so the effect is there for the next command. Show and the pinch report read
 * the live scene through Visible and print a text snapshot.
 */
using System;
using System.Globalization;
using System.Linq;
using _Main.Scripts;
using _Main.Scripts.GameState;
using CaptainStent;
using DoozyUI;
using Enemy;
using Game.Building.Heart;
using Game.Interfaces;
using Lean.Localization;
using Misc.Zoom;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace Example
{
    // The host's part: it starts the run, plays the player's devices and shows what is on screen.
    public static class Host
    {
        public static void Start()
        {
            Engine.Reset();
            // Seed 1 gives every run the same random sequence, so one command script prints the
            // same results each time.
            UnityEngine.Random.InitState(1);
            var project = new GameObject("ProjectContext");
            UnityEngine.Object.DontDestroyOnLoad(project);
            Build.Context<ProjectContext>(project, typeof(ProjectInstaller));
            // Registers Level1 to Level3 and the Map, Loading and Hospital scenes by name for the
            // scene command.
            LevelScene.Register();
            MenuScenes.Register();
        }

        public static void Command(string line)
        {
            // RemoveEmptyEntries drops extra spaces: "  click  Play  now " gives click, Play, now,
            // and the argument becomes "Play now".
            var words = line.Trim().Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # do nothing, not even a step.
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            var argument = string.Join(" ", words.Skip(1));
            switch (words[0])
            {
                case "scene":
                    SceneManager.LoadScene(argument);
                    // Two steps follow the load, so the new scene has ticked twice before the next
                    // command runs.
                    Engine.Step();
                    Engine.Step();
                    break;
                case "wait":
                    // Invariant culture reads "1.5" as one and a half seconds whatever the
                    // machine's locale.
                    Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                // Only the exact form "key space down|up" matches; any other key line falls to
                // default. A third word other than down releases the key.
                case "key" when words.Length == 3 && words[1] == "space":
                    Input.SetKey(KeyCode.Space, words[2] == "down");
                    Engine.Step();
                    break;
                case "tap":
                    // ToList fixes the set of objects before any handler runs. Each object that
                    // implements the matching pointer interface gets one fresh event.
                    foreach (var handler in Visible<MonoBehaviour>().ToList())
                        if (words[1] == "down" && handler is IPointerDownHandler down) down.OnPointerDown(new PointerEventData());
                        else if (words[1] == "up" && handler is IPointerUpHandler up) up.OnPointerUp(new PointerEventData());
                    Engine.Step();
                    break;
                case "click":
                    // Reverse then FirstOrDefault takes the last matching button in the found
                    // order. The boolean from Click picks between the clicked message and the not
                    // interactable message.
                    var button = Visible<Button>().Reverse().FirstOrDefault(b => Label(b) == argument);
                    Engine.Print(button == null ? "[click] no visible button " + argument
                        : button.Click() ? "[click] " + argument : "[click] " + argument + " is not interactable");
                    Engine.Step();
                    break;
                case "pinch":
                    Pinch(words[1] == "out");
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Engine.Print("unknown command: " + line);
                    break;
            }
        }

        // Two touches moving apart (out) or together (in) for half a second.
        private static void Pinch(bool outwards)
        {
            for (var i = 0; i < 30; i++)
            {
                // Spread is each touch's distance from the screen centre. Going out it runs 100,
                // 110 up to 390 over the 30 steps; going in it runs 400 down to 110. The deltas
                // push the touches in opposite directions.
                var spread = outwards ? 100 + 10 * i : 400 - 10 * i;
                var delta = new Vector2(outwards ? 5 : -5, 0);
                Input.SetTouches(new Touch {position = new Vector2(Screen.width / 2f + spread, 900), deltaPosition = delta},
                    new Touch {position = new Vector2(Screen.width / 2f - spread, 900), deltaPosition = -delta});
                Engine.Step();
            }
            var scrolling = Visible<ScrollRect>().Any(s => s.enabled);
            // No arguments clears all touches, and the extra step lets the release take effect
            // before the scale is read.
            Input.SetTouches();
            Engine.Step();
            var zoom = Visible<PinchZoom>().FirstOrDefault();
            if (zoom != null)
                Engine.Print($"[pinch] map scale {zoom.transform.localScale.x.ToString("F2", CultureInfo.InvariantCulture)}, scrolling " +
                             $"{(scrolling ? "on" : "off")} while pinching, {(Visible<ScrollRect>().Any(s => s.enabled) ? "on" : "off")} after");
        }

        /// <summary>
        /// FindObjectsOfType returns only active objects of the type in loaded scenes.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<T> Visible<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>();

        /// <summary>
        /// Localized text wins; a missing component or null text falls back to the object name.
        /// </summary>
        public static string Label(Button button) => button.GetComponent<LeanLocalizedTextMeshPro>()?.Text ?? button.name;

        /// <summary>
        /// One decimal in invariant culture: 12.345 prints "12.3".
        /// </summary>
        private static string F(float value) => value.ToString("F1", CultureInfo.InvariantCulture);

        public static void Show()
        {
            Engine.Print($"scene {SceneManager.ActiveSceneName}, time {F(Time.time)} s, time scale {F(Time.timeScale)}");
            foreach (var popup in Visible<UINotification>())
                Engine.Print($"  popup {popup.name}: {popup.Title} {popup.Message} [{string.Join(", ", popup.GetComponentsInChildren<Button>().Select(b => b.name + (b.interactable ? "" : " (not yet)")))}]");

            var hearts = Visible<HeartFacade>().ToList();
            if (hearts.Count > 0)
            {
                // A heart counts as full when its CanvasGroup alpha is above 0.6.
                var full = hearts.Count(h => h.GetComponent<CanvasGroup>().alpha > 0.6f);
                var heart = Visible<SpriteRenderer>().FirstOrDefault(r => r.CompareTag("Base"));
                Engine.Print($"  hearts {full} of {hearts.Count}, heart sprite {heart?.sprite}");
            }
            // Percentages are widths relative to the sibling Background: a 150 wide bar over the
            // 600 wide background prints 25.0%. Each event mark's x position is scaled the same
            // way.
            var bar = Visible<RectTransform>().FirstOrDefault(r => r.name == "Bar");
            if (bar != null)
            {
                var background = bar.transform.parent.Find("Background") as RectTransform;
                var marks = background.GetComponentsInChildren<RectTransform>().Where(r => r != background)
                    .Select(r => F(100 * r.anchoredPosition.x / background.sizeDelta.x) + "%");
                Engine.Print($"  timer {F(100 * bar.sizeDelta.x / background.sizeDelta.x)}%, event marks at {string.Join(", ", marks)}");
            }
            var stent = Visible<CaptainStentFacade>().FirstOrDefault();
            if (stent != null)
            {
                var fist = stent.transform.Find("Fist");
                var renderer = fist.GetComponent<SpriteRenderer>();
                // The angle is measured from the world origin, so a fist at (0, 2.5) prints 90.0
                // deg.
                var angle = (float) Math.Atan2(fist.position.y, fist.position.x) * Mathf.Rad2Deg;
                var face = Visible<Image>().FirstOrDefault(i => i.name.StartsWith("Face"));
                Engine.Print($"  Captain Stent: fist {(renderer.enabled ? "shown" : "hidden")}{(renderer.flipY ? " (flipped)" : "")} at {F(angle)} deg, speed {F(stent.MovementSpeed)}, face {face?.sprite}");
            }
            foreach (var manager in Visible<EnemyManagerFacade>())
            {
                // The spawner is read from the manager's _enemySpawner member to show its current
                // interval.
                var spawner = (ITimeSpanManager) Build.Get(manager, "_enemySpawner");
                Engine.Print($"  {manager.name}: kills {manager.NumberOfKills}, spawn interval {F(spawner.TimeSpan)} s");
            }
            foreach (var enemy in Visible<EnemyCollisionDetector>())
            {
                var sprite = enemy.GetComponent<SpriteRenderer>();
                var smoke = enemy.transform.Find("Smoke");
                var velocity = enemy.GetComponent<Rigidbody2D>().velocity;
                // Below a speed of 0.1 the enemy is still. Otherwise the sign of velocity dot
                // position decides: at (3, 0) with velocity (-2, 0) the product is -6, so it is
                // flying at the heart.
                var motion = velocity.magnitude < 0.1f ? "still" : Vector2.Dot(velocity, enemy.transform.position) > 0 ? "knocked back" : "flying at the heart";
                Engine.Print($"  enemy {sprite.sprite} at {enemy.transform.position}, {(sprite.enabled ? motion : "exploded")}{(smoke != null && smoke.gameObject.activeSelf ? ", smoking" : "")}");
            }
            var question = Visible<LeanLocalizedTextMeshPro>().FirstOrDefault(t => t.name == "Question");
            if (question != null)
                Engine.Print($"  quiz: {question.Text} [{string.Join(", ", Visible<Button>().Where(b => b.name.StartsWith("Answer")).Select(b => Label(b) + " " + b.image.color))}]");
            foreach (var level in Visible<LevelFacade>())
                Engine.Print($"  level marker {level.name}: {level.LevelInfo.CompleteState}, circle scale {F(level.GetComponent<Image>().transform.localScale.x)}");
            // Every UIElement is counted, but the number is printed only in the Map scene.
            var clouds = Visible<UIElement>().Count();
            if (SceneManager.ActiveSceneName == "Map") Engine.Print($"  clouds {clouds} showing");
            var zoom = Visible<PinchZoom>().FirstOrDefault();
            if (zoom != null)
                Engine.Print($"  map scale {F(zoom.transform.localScale.x)}, at {zoom.transform.localPosition}, scrolling {(zoom.GetComponentInChildren<ScrollRect>() ?? zoom.transform.parent.GetComponent<ScrollRect>()).enabled}");
        }
    }
}
