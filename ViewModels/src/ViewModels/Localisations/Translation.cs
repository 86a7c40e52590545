using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace ViewModels.Localisations
{
    /// <summary>The UI texts of one language, read from Translations.json.</summary>
    public class Translation
    {
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public Translation(string language)
        {
            var languages = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Translations.json")));
            if (language != null && languages.TryGetValue(language, out var found))
                foreach (var text in found)
                    texts[text.Key] = text.Value;
        }

        /// <summary>The text in the current language, or the text itself where there is no translation.</summary>
        public string GetText(string text)
        {
            return text != null && texts.TryGetValue(text, out var translated) ? translated : text;
        }
    }
}
