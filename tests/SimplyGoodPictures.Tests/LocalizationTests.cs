using Ralbevel.Localization;
using Xunit;

namespace SimplyGoodPictures.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void PictureFiltersHoldTheExtensionsAndTheFormatOrderOfTheSettings()
        {
            // Drag and drop accepts a file whose lower-case extension the open filter contains.
            string open = TranslationManager.Instance.Translate("IDS_DLG_T0_OPEN_PICTURE_FILTER").ToString();
            foreach (string extension in new[] { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".wdp", ".dng", ".cr2", ".nef" })
                Assert.Contains(extension, open);

            // Setting Format n selects save filter entry n; quality applies to entries 1 and 5.
            string[] save = TranslationManager.Instance.Translate("IDS_DLG_T0_SAVE_PICTURE_FILTER").ToString().Split('|');
            Assert.Equal(12, save.Length);
            Assert.Equal("*.jpg", save[2 * 1 + 1]);
            Assert.Equal("*.wdp", save[2 * 5 + 1]);
        }
    }
}
