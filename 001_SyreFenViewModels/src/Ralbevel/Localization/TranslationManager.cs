using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Ralbevel.Localization
{
    /// <summary>
    /// Translates resource keys into the current language. The texts live in Translations.resx
    /// (English) and in satellite assemblies of further languages beside the program.
    /// </summary>
    public class TranslationManager
    {
        static readonly TranslationManager instance = new TranslationManager();

        public static TranslationManager Instance
        {
            get { return instance; }
        }

        readonly ResourceManager resources = new ResourceManager("Ralbevel.Localization.Translations", typeof(TranslationManager).Assembly);
        CultureInfo currentLanguage = CultureInfo.CurrentCulture;
        List<CultureInfo> languages;

        public event EventHandler LanguageChanged;

        public CultureInfo CurrentLanguage
        {
            get { return currentLanguage; }
            set
            {
                if (value == null || value.Equals(currentLanguage))
                    return;
                currentLanguage = value;
                EventHandler handler = LanguageChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// English, the language of the built-in texts, and every language whose satellite
        /// assembly lies in a culture folder of the program.
        /// </summary>
        public IList<CultureInfo> Languages
        {
            get
            {
                if (languages == null)
                {
                    languages = new List<CultureInfo> { CultureInfo.GetCultureInfo("en-US") };
                    Assembly assembly = typeof(TranslationManager).Assembly;
                    string satellite = assembly.GetName().Name + ".resources.dll";
                    string baseFolder = Path.GetDirectoryName(assembly.Location);
                    foreach (string folder in Directory.GetDirectories(baseFolder))
                    {
                        if (!File.Exists(Path.Combine(folder, satellite)))
                            continue;
                        try
                        {
                            languages.Add(CultureInfo.CreateSpecificCulture(Path.GetFileName(folder)));
                        }
                        catch (CultureNotFoundException)
                        {
                        }
                    }
                }
                return languages;
            }
        }

        public object Translate(string key)
        {
            return GetString(key);
        }

        /// <summary>
        /// The text of the key in the current language; a key without text is returned as it is.
        /// </summary>
        public string GetString(string key)
        {
            if (String.IsNullOrEmpty(key))
                return key;
            return resources.GetString(key, CurrentLanguage) ?? key;
        }
    }
}
