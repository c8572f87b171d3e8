/*
 * Pairs one language value with its list of translation entries.
 */
using System.Collections.Generic;

namespace TimeKeeping.AndroidApp.Utils
{
    internal class LanguageAndTranslations
    {
        public string language { get; set; }
        public List<TranslationModel> translationModel { get; set; }
    }
}
