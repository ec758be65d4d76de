/*
 * Checks TranslationManager.Instance. Switching the language raises LanguageChanged once and
 * changes lookups, and the open and save picture filters carry the expected extensions and entry
 * layout.
 */
using System.Globalization;
using System.Linq;
using Ralbevel.Localization;
using Xunit;

namespace SimplyGoodPictures.Tests
{
    /// <summary>
    /// The manager is one shared instance. xUnit does not run tests of the same collection in
    /// parallel, so this language switch cannot race another test in it.
    /// </summary>
    [Collection("TranslationManager")]
    public class LocalizationTests
    {
        [Fact]
        public void ChangingTheLanguageTranslatesIntoItAndFallsBackToEnglishForTheRest()
        {
            TranslationManager manager = TranslationManager.Instance;
            CultureInfo before = manager.CurrentLanguage;
            int changes = 0;
            System.EventHandler changed = (sender, e) => changes++;
            manager.LanguageChanged += changed;
            try
            {
                manager.CurrentLanguage = new CultureInfo("en-US");
                string english = manager.GetString("IDS_MSG_T0_ERROR_UNKNOWN");
                CultureInfo german = manager.Languages.Single(language => language.TwoLetterISOLanguageName == "de");
                // Counting starts here so that only the switch to German is checked. The finally
                // block unhooks the handler and restores the earlier language, so later tests see
                // the manager as it was.
                changes = 0;
                manager.CurrentLanguage = german;

                Assert.NotEqual(english, manager.GetString("IDS_MSG_T0_ERROR_UNKNOWN"));
                // The application name comes back in its English form, and a key with no
                // translation at all returns the key itself.
                Assert.Equal("Simply Good Pictures", manager.GetString("IDS_DLG_T0_APPLICATION_NAME"));
                Assert.Equal("IDS_NO_SUCH_KEY", manager.GetString("IDS_NO_SUCH_KEY"));
                Assert.Equal(1, changes);
            }
            finally
            {
                manager.LanguageChanged -= changed;
                manager.CurrentLanguage = before;
            }
        }

        [Fact]
        public void PictureFiltersHoldTheExtensionsAndTheFormatOrderOfTheSettings()
        {
            // Drag and drop accepts a file whose lower-case extension the open filter contains.
            string open = TranslationManager.Instance.Translate("IDS_DLG_T0_OPEN_PICTURE_FILTER").ToString();
            foreach (string extension in new[] { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".wdp", ".dng", ".cr2", ".nef" })
                Assert.Contains(extension, open);

            // Setting Format n selects save filter entry n; quality applies to entries 1 and 5.
            string[] save = TranslationManager.Instance.Translate("IDS_DLG_T0_SAVE_PICTURE_FILTER").ToString().Split('|');
            // Six pairs of description and pattern make twelve parts, so the pattern for entry n
            // sits at index 2n+1: entry 1 at index 3 and entry 5 at index 11.
            Assert.Equal(12, save.Length);
            Assert.Equal("*.jpg", save[2 * 1 + 1]);
            Assert.Equal("*.wdp", save[2 * 5 + 1]);
        }
    }
}
