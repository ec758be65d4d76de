/*
 * Drives BuyNowViewModel with hand-written licence XML: each test builds a feed, loads it into a
 * fresh model through its OnLoadData hook, then reads the shown fields. Prices are read after
 * switching the shared TranslationManager language, so one loaded model is checked in several
 * currencies. That language is global state, so the class joins a collection that xUnit runs one
 * test at a time and restores the starting language after each test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ralbevel.Localization;
using SyreFen.ViewModels;
using Xunit;

namespace SimplyGoodPictures.Tests
{
    /// <summary>
    /// Licence data as BuyNowViewModel reads it from a feed; the price follows the currency of
    /// the current language.
    /// </summary>
    [Collection("TranslationManager")]
    public class BuyNowViewModelTests : IDisposable
    {
        readonly CultureInfo language = TranslationManager.Instance.CurrentLanguage;

        public void Dispose()
        {
            // Puts back the language read when this test's instance was built, so the next test
            // starts from it.
            TranslationManager.Instance.CurrentLanguage = language;
        }

        static BuyNowViewModel Load(string xml)
        {
            // The shared instance exists first, so the new one loads only on request.
            Assert.NotNull(BuyNowViewModel.Instance);
            // A new model, not the shared Instance, gets the feed, so tests do not see one
            // another's data.
            var viewModel = new BuyNowViewModel();
            viewModel.OnLoadData = () => xml;
            viewModel.LoadData();
            return viewModel;
        }

        /// <summary>
        /// Wraps one overview licence, and any sections given after LICENSES_OVERVIEW, in the
        /// LICENSE_INFO root; Feed("") gives an empty overview licence.
        /// </summary>
        static string Feed(string overview, string next = "")
        {
            return "<LICENSE_INFO><LICENSES_OVERVIEW><LICENSE>" + overview + "</LICENSE></LICENSES_OVERVIEW>" + next + "</LICENSE_INFO>";
        }

        static string Price(BuyNowViewModel viewModel, string culture)
        {
            // The price is chosen when read, so the language must be set before reading Price.
            TranslationManager.Instance.CurrentLanguage = new CultureInfo(culture);
            return viewModel.Price;
        }

        [Fact]
        public void OverviewPricesAreChosenByTheLanguagesCurrencyWithTheEuroAsFallback()
        {
            var viewModel = Load(Feed(
                "<LICENSE_PRICE_EUR>49.99</LICENSE_PRICE_EUR><LICENSE_PRICE_USD>$59.99</LICENSE_PRICE_USD>" +
                "<LICENSE_PRICE_XYZ>10</LICENSE_PRICE_XYZ><LICENSE_BUY_URL>https://shop.example.com/buy</LICENSE_BUY_URL>"));

            // The dollar text already carries its sign and comes back as written; ja-JP has no
            // price of its own here and falls back to the euro, and the XYZ price is never chosen.
            Assert.Equal("$59.99", Price(viewModel, "en-US"));
            Assert.Equal("49.99 €", Price(viewModel, "de-DE"));
            Assert.Equal("49.99 €", Price(viewModel, "ja-JP"));
            // Without an offer the original price is the same text as the price, so no discount is
            // shown.
            Assert.Equal(viewModel.Price, viewModel.OriginalPrice);
            Assert.False(viewModel.DiscountAvailable);
            Assert.Equal("https://shop.example.com/buy", viewModel.BuyLink);
        }

        [Fact]
        public void AnOfferTakesPrecedenceOverTheRegularPrice()
        {
            var viewModel = Load(Feed(
                "<LICENSE_PRICE_EUR>49.99</LICENSE_PRICE_EUR><LICENSE_PRICE_USD>59.99</LICENSE_PRICE_USD>",
                "<LICENSES_OFFER><LICENSE><LICENSE_PRICE_EUR>29.99</LICENSE_PRICE_EUR>" +
                "<LICENSE_BUY_URL>https://shop.example.com/offer</LICENSE_BUY_URL></LICENSE></LICENSES_OFFER>"));

            Assert.True(viewModel.DiscountAvailable);
            Assert.Equal("29.99 €", Price(viewModel, "de-DE"));
            Assert.Equal("49.99 €", viewModel.OriginalPrice);
            // The offer has no dollar price, so its euro price is shown in dollar countries too.
            Assert.Equal("29.99 €", Price(viewModel, "en-US"));
            // OriginalPrice follows the current currency too, and a bare dollar number gets " $"
            // appended, unlike the signed "$59.99" of the first test.
            Assert.Equal("59.99 $", viewModel.OriginalPrice);
            Assert.Equal("https://shop.example.com/offer", viewModel.BuyLink);
        }

        [Fact]
        public void ATeaserNamesItsLicenceByIdAndBringsItsPricesAndInfoLink()
        {
            var viewModel = Load(Feed("",
                "<LICENSES_TEASER><LICENSE><ID>7</ID><NAME>Teaser</NAME><CURRENCY>USD</CURRENCY>" +
                "<LICENSE_PRICE_USD>19.99</LICENSE_PRICE_USD><LICENSE_INFO_URL>https://example.com/info</LICENSE_INFO_URL>" +
                "</LICENSE></LICENSES_TEASER>"));

            Assert.Equal("7", viewModel.Id);
            // With an ID the name comes from the translation key ending in that ID, not from the
            // NAME text.
            Assert.Equal(TranslationManager.Instance.GetString("IDS_TXT_T0_LICENSE_NAME_7"), viewModel.Name);
            Assert.Equal("19.99 $", Price(viewModel, "en-US"));
            Assert.True(viewModel.InfoExists);
            Assert.False(viewModel.Bought);
        }

        [Fact]
        public void AFeedWithAMissingOrBlankPartKeepsWhatWasRead()
        {
            // A blank feed loads nothing.
            var blank = Load("  ");
            // Nothing was parsed, so price and link keep their default null.
            Assert.Null(Price(blank, "de-DE"));
            Assert.Null(blank.BuyLink);

            // A teaser without ID stops at the licence name; what was read stays.
            var noId = Load(Feed("",
                "<LICENSES_TEASER><LICENSE><NAME>Teaser</NAME><LICENSE_INFO_URL>https://example.com/info</LICENSE_INFO_URL>" +
                "</LICENSE></LICENSES_TEASER>"));
            Assert.Equal("Teaser", noId.Name);
            Assert.Equal("https://example.com/info", noId.InfoLink);

            // A currency given twice stops the overview; the prices before it stay.
            var twice = Load(Feed(
                "<LICENSE_PRICE_EUR>49.99</LICENSE_PRICE_EUR><LICENSE_PRICE_EUR>39.99</LICENSE_PRICE_EUR>" +
                "<LICENSE_BUY_URL>https://shop.example.com/buy</LICENSE_BUY_URL>"));
            Assert.Equal("49.99 €", Price(twice, "de-DE"));
            // The buy URL follows the repeated currency, so it is never reached.
            Assert.Null(twice.BuyLink);
        }

        [Fact]
        public void AChangeOfLanguageMakesThePriceBeReadAgain()
        {
            var changed = new List<string>();
            BuyNowViewModel.Instance.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // Picks a language different from the saved one so the set is a real change.
            TranslationManager.Instance.CurrentLanguage = new CultureInfo(language.Name == "fr-FR" ? "en-GB" : "fr-FR");

            // Only the shared Instance is watched, so the notice comes from the language change,
            // not from a load.
            Assert.Contains("Price", changed);
        }
    }
}
