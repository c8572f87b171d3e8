/*
 * One key-to-text pair read from an embedded translation JSON file.
 */
namespace TimeKeeping.AndroidApp.Utils
{
    public class TranslationModel
    {
        public string key { get; set; }
        public string translation { get; set; }

    }
}
