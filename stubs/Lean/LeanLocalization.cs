// Small working replacement for Lean Localization (a localisation asset; no registry serves it): the
// phrases are scene data; a localized string's text is the current language's text of its phrase, or the
// phrase name where there is none.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Localization
{
    public static class LeanLocalization
    {
        private static readonly Dictionary<(string, string), string> Translations = new Dictionary<(string, string), string>();

        public static string CurrentLanguage { get; } = "English";

        public static void SetTranslation(string language, string phraseName, string text) => Translations[(language, phraseName)] = text;

        public static string GetTranslationText(string phraseName) =>
            phraseName != null && Translations.TryGetValue((CurrentLanguage, phraseName), out var text) ? text : phraseName;
    }

    [Serializable]
    public class LeanLocalizedString
    {
        [SerializeField] private string _phraseName;

        public string Text => LeanLocalization.GetTranslationText(_phraseName);
    }

    public class LeanLocalizedTextMeshPro : MonoBehaviour
    {
        [SerializeField] private string _phraseName;

        public string PhraseName { get => _phraseName; set => _phraseName = value; }

        public string Text => LeanLocalization.GetTranslationText(_phraseName);
    }
}
