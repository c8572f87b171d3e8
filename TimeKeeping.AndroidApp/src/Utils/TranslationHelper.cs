/*
 * Loads translation tables for Romanian, English and Russian from JSON files embedded in the
 * assembly, and answers lookups by language name and key. All loading happens once, in the
 * constructor. After that, a lookup searches only the in-memory lists. It returns an empty string
 * when either the language or the key is not found.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace TimeKeeping.AndroidApp.Utils
{
    public class TranslationHelper
    {
        /// <summary>
        /// Holds one entry per language, in load order. A lookup takes the first entry whose name
        /// equals the requested language.
        /// </summary>
        private readonly List<LanguageAndTranslations> languagesAndTranslations;
        public TranslationHelper()
        {
            languagesAndTranslations = new List<LanguageAndTranslations>();
            var assembly = typeof(TranslationHelper).GetTypeInfo().Assembly;
            var resourceNames = assembly.GetManifestResourceNames();

            LanguageAndTranslations romanian = new LanguageAndTranslations();
            romanian.language = "Romanian";
            // Single throws unless exactly one embedded resource name ends with this suffix,
            // compared case-insensitively, so a missing or duplicated file makes construction
            // fail.
            var resourceName = resourceNames.Single(r => r.EndsWith("RomanianTranslation.json", StringComparison.OrdinalIgnoreCase));
            var streamReader = new StreamReader(assembly.GetManifestResourceStream(resourceName));
            var translationsJson = streamReader.ReadToEnd();
            streamReader.Dispose();
            // The JSON must be an array of objects with key and translation fields, matching
            // TranslationModel.
            romanian.translationModel = JsonConvert.DeserializeObject<List<TranslationModel>>(translationsJson);
            languagesAndTranslations.Add(romanian);

            LanguageAndTranslations english = new LanguageAndTranslations();
            english.language = "English";
            resourceName = resourceNames.Single(r => r.EndsWith("EnglishTranslation.json", StringComparison.OrdinalIgnoreCase));
            streamReader = new StreamReader(assembly.GetManifestResourceStream(resourceName));
            translationsJson = streamReader.ReadToEnd();
            streamReader.Dispose();
            english.translationModel = JsonConvert.DeserializeObject<List<TranslationModel>>(translationsJson);
            languagesAndTranslations.Add(english);

            LanguageAndTranslations russian = new LanguageAndTranslations();
            russian.language = "Russian";
            resourceName = resourceNames.Single(r => r.EndsWith("RussianTranslation.json", StringComparison.OrdinalIgnoreCase));
            streamReader = new StreamReader(assembly.GetManifestResourceStream(resourceName));
            translationsJson = streamReader.ReadToEnd();
            streamReader.Dispose();
            russian.translationModel = JsonConvert.DeserializeObject<List<TranslationModel>>(translationsJson);
            languagesAndTranslations.Add(russian);
        }

        public string GetTranslationForKeyForSelectedLanguage(string translationKey, string selectedLanguage)
        {
            // Language names are compared with ==, which is case-sensitive: "english" finds
            // nothing, while "English" matches.
            LanguageAndTranslations languageAndTranslations = languagesAndTranslations.Where(l => l.language == selectedLanguage).FirstOrDefault();
            if (languageAndTranslations != null)
            {
                // FirstOrDefault gives null for an unknown key, which gets the empty string too.
                TranslationModel translationModel = languageAndTranslations.translationModel.Where(k => k.key == translationKey).FirstOrDefault();
                return translationModel != null ? translationModel.translation : "";
            }
            // An unknown language returns the same empty string as an unknown key, so a caller
            // cannot tell the two cases apart.
            return "";
        }
    }
}
