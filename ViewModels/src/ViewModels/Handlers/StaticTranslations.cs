/*
 * Translates keys on demand and caches the results, with a single shared instance. Because the
 * class is a DynamicObject, any member read such as Instance.Save is routed to Translate with the
 * member name as the key, so bindings can use words as property names. Translations come lazily
 * from the main window view model's Translation source. RaiseAllProperties empties the cache and
 * raises PropertyChanged for each former key, so every bound member is read, and translated,
 * again.
 */
using Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using ViewModel.Messenger;
using ViewModels.Localisations;
using ViewModels.Messages;

namespace ViewModels.Handlers
{
    public class StaticTranslations : DynamicObject, INotifyPropertyChanged
    {
      
        /// <summary>
        /// Each constructor call overwrites this field, so the most recently created instance is
        /// the one that Instance returns.
        /// </summary>
        private static StaticTranslations _instance;

        /// <summary>
        /// Cache from key to raw translation; the first-letter case fix is applied on every read,
        /// not stored.
        /// </summary>
        private readonly IDictionary<string, string> PropertyBag = new Dictionary<string, string>();

        private ViewModels.MainWindowViewModel _mainWindowViewModel;

        public StaticTranslations()
        {
            _instance = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public static StaticTranslations Instance
        {
            get {
                if (_instance == null)
                {
                    _instance = new StaticTranslations();
                }
                return _instance;
            }
        }

        private MainWindowViewModel MainWindowViewModel
        {
            get
            {
                if (_mainWindowViewModel == null)
                {
                    // Resolved on first use through a new ViewModelLocator and then reused for
                    // every later translation.
                    _mainWindowViewModel = new ViewModels.Locator.ViewModelLocator().MainWindowViewModel;
                }
                return _mainWindowViewModel;
            }
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // A dynamic member read succeeds only when the translation is not null; otherwise the
            // binder reports the member as missing.
            result = Translate(binder.Name);
            return result != null;
        }
        public string Translate(string toTranslate)
        {
            // On a cache miss the translation is computed once and stored under the key; hits skip
            // the lookup. Either way, the first letter is then matched to the key's case.
            string translation = toTranslate;
            if (PropertyBag.ContainsKey(toTranslate))
            {
                translation = PropertyBag[toTranslate];
            }
            else
            {
                translation = TranslateSubString(toTranslate);
                PropertyBag[toTranslate] = translation;
            }
            translation = FirstLetterToUpperOrLower(toTranslate, translation);
            return translation;
        }
        /// <summary>
        /// Only the first character is adjusted, with invariant casing: key "save" and translation
        /// "Speichern" give "speichern", key "Save" and "speichern" give "Speichern". When the
        /// first character of either string is not a cased letter, such as a digit, the translation
        /// comes back unchanged.
        /// </summary>
        private string FirstLetterToUpperOrLower(string beforeTranslate, string afterTranslate)
        {
            string translation = afterTranslate;
            try
            {
                if (beforeTranslate != null
                    && beforeTranslate.Length > 0
                    && translation != null
                    && translation.Length > 0)
                {
                    if (char.IsUpper(beforeTranslate.First())
                        && char.IsLower(translation.First()))
                    {
                        var values = translation.ToCharArray();
                        values[0] = Char.ToUpperInvariant(values[0]);
                        translation = new string(values);
                    }
                    else if (char.IsLower(beforeTranslate.First())
                        && char.IsUpper(translation.First()))
                    {
                        var values = translation.ToCharArray();
                        values[0] = Char.ToLowerInvariant(values[0]);
                        translation = new string(values);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
            return translation;
        }
        /// <summary>
        /// Text with no marker is translated as a whole. Otherwise each pair of "|#DM#|" markers
        /// encloses one part to translate: "Call |#DM#|failed|#DM#| now" looks up "failed" and puts
        /// its translation in place of the marked segment. Once no markers are left, the mixed
        /// string is returned without a further whole-text lookup.
        /// </summary>
        private string TranslateSubString(string input)
        {
            if (input == null) return input;
            var keySymbol = "|#DM#|";

            while (input.Contains(keySymbol))
            {
                var skey = input.IndexOf(keySymbol);
                var nextskey = input.IndexOf(keySymbol, skey + keySymbol.Length);
                var substring = input.Substring(skey, (nextskey + keySymbol.Length) - skey);
                var translatable = input.Substring(skey + keySymbol.Length, nextskey - (skey + keySymbol.Length));
                string translated = MainWindowViewModel.Translation.GetText(translatable);
                // Replace swaps every occurrence of the same marked segment at once, so a repeated
                // segment is looked up only once.
                input = input.Replace(substring, translated);
                if (!input.Contains(keySymbol))
                    return input;
            }
            return MainWindowViewModel.Translation.GetText(input);
        }
        public void RaiseAllProperties()
        {
            // The cache is iterated over a copy because entries are removed inside the loop. Each
            // entry is removed before its event is raised, so a binding that reads the member
            // again gets a fresh translation instead of the old cached one.
            foreach (var item in PropertyBag.ToList())
            {
                var prop = item.Key;
                PropertyBag.Remove(item);
                RaisePropertyChanged(prop);
            }
        }
        
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
