/*
 * Builds the map, loading and hospital scenes in code and registers each by name. Loading and
 * Hospital are single objects with their manager. Map sets English level phrases and builds a
 * scrolling map whose content can be pinch-zoomed. It adds three level markers, three clouds and
 * two link buttons, then hands the scroll rect, clouds and levels to MapInstaller through a
 * SceneContext.
 */
using System.Collections.Generic;
using System.Linq;
using _Main.Scripts.GameState;
using _Main.Scripts.Hospital;
using _Main.Scripts.Map;
using DoozyUI;
using Lean.Localization;
using Misc.Zoom;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using static Example.Build;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

namespace Example
{
    // The map, loading and hospital scenes: what their scene files hold, with placeholder art.
    public static class MenuScenes
    {
        public static void Register()
        {
            SceneManager.Register("Map", MakeMap);
            SceneManager.Register("Loading", () => Go("Loading", null, typeof(LoadingManager)));
            SceneManager.Register("Hospital", () => Go("Hospital", null, typeof(HospitalSoundsManager)));
        }

        private static void MakeMap()
        {
            var phrases = new Dictionary<string, string>
            {
                {"Level1Header", "Level 1: The first smoke"}, {"Level1Message", "Punch away the cigarettes and let the oxygen in."},
                {"Level2Header", "Level 2: Cigar storm"}, {"Level2Message", "Cigars take more than one punch."},
                {"Level3Header", "Level 3: Junk food rush"}, {"Level3Message", "Everything at once. Keep the heart beating!"},
            };
            foreach (var phrase in phrases) LeanLocalization.SetTranslation("English", phrase.Key, phrase.Value);

            var canvas = Ui("Canvas", null, typeof(UICanvas));
            var map = Ui("Map", canvas.transform, typeof(ScrollRect));
            var content = Ui("Map Content", map.transform, typeof(PinchZoom));
            // Content starts at 0.7 scale. The ScrollRect and PinchZoom then reference each other
            // through their fields.
            content.transform.localScale = Vector3.one * 0.7f;
            var scrollRect = Set(map.GetComponent<ScrollRect>(), "_content", content.GetComponent<RectTransform>());
            Set(content.GetComponent<PinchZoom>(), "_scrollRect", scrollRect);

            // Ids 1 to 3 must match the Levels table, since each marker loads "Level" plus its id.
            var levels = Enumerable.Range(1, 3).Select(id => MakeLevelMarker(id, content.transform)).ToArray();
            // Clouds sit on the canvas, not on the map content, so zooming and scrolling do not
            // move them.
            var clouds = Enumerable.Range(1, 3).Select(i => Ui("Cloud " + i, canvas.transform, typeof(UIElement)).GetComponent<UIElement>()).ToArray();

            var links = Go("Links", canvas.transform, typeof(HyperLinkManager)).GetComponent<HyperLinkManager>();
            // Each link button calls its HyperLinkManager method with null when clicked.
            Ui("Studio", links.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => links.OpenEvsarex(null));
            Ui("Heart recovery", links.transform, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => links.OpenDalroNo(null));

            var scene = Context<SceneContext>(Go("SceneContext"), typeof(MapInstaller));
            Set(Installer<MapInstaller>(scene), "_settings", Data<MapInstaller.Settings>("_mapScrollRect", scrollRect, "_clouds", clouds, "_levels", levels));
        }

        private static LevelFacade MakeLevelMarker(int id, Transform map)
        {
            var marker = Ui("Level " + id, map, typeof(Button), typeof(Image));
            // Markers climb diagonally: id 1 at (-300, 0), id 2 at (0, 200), id 3 at (300, 400).
            marker.transform.localPosition = new Vector3(-300 + 300 * (id - 1), 200 * (id - 1));
            var ribbon = Ui("Ribbon", marker.transform, typeof(Image));
            var status = Ui("Status", marker.transform, typeof(Image));
            // Hex RGBA colours for the locked and available states.
            ColorUtility.TryParseHtmlString("#9E9E9EFF", out var locked);
            ColorUtility.TryParseHtmlString("#74BAFFFF", out var available);
            var context = Context<GameObjectContext>(marker, typeof(LevelInstaller));
            // Only level 1 starts Available; the others start Locked.
            var state = id == 1 ? Level.LevelCompleteState.Available : Level.LevelCompleteState.Locked;
            // Header and message phrase keys follow Level{id}Header and Level{id}Message, matching
            // the dictionary set in MakeMap.
            Set(Installer<LevelInstaller>(context),
                "_levelInfo", Data<Level>("_id", id, "_completeState", state),
                "_settings", Data<LevelInstaller.Settings>("_sceneName", "Level" + id, "_button", marker.GetComponent<Button>(),
                    "_circleRender", marker.GetComponent<Image>(), "_ribbonRenderer", ribbon.GetComponent<Image>(),
                    "_circleStatus", status.GetComponent<Image>(), "_transform", marker.transform,
                    "_lockedLevelPopupIcon", Art("Lock"), "_unlockedLevelPopupIcon", Art("Heart"),
                    "_popupHeader", Data<LeanLocalizedString>("_phraseName", "Level" + id + "Header"), "_popupMessage", Data<LeanLocalizedString>("_phraseName", "Level" + id + "Message")),
                "_colorSettings", Data<LevelStateManager.Settings>("_lockedStateColor", locked, "_availableStateColor", available,
                    "_lockSprite", Art("Lock"), "_completedSprite", Art("Tick")));
            return marker.AddComponent<LevelFacade>();
        }
    }
}
