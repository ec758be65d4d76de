using SyreFen.ViewModels;
using Xunit;

namespace SimplyGoodPictures.Tests
{
    /// <summary>
    /// The buy and info commands are available only for a web address (no command is executed:
    /// it would open the browser).
    /// </summary>
    public class LicenseViewModelTests
    {
        [Theory]
        [InlineData(null, false)]
        [InlineData("www.shop.example.com/buy?lang=[TwoLetterISOLanguageName]", true)]
        [InlineData("https://shop.example.com/buy", true)]
        [InlineData("ftp://shop.example.com/buy", false)]
        public void BuyAndInfoAreAvailableOnlyForAWebAddress(string link, bool available)
        {
            var viewModel = new LicenseViewModel(1, true);
            var buy = viewModel.BuyCommand;
            var info = viewModel.InfoCommand;

            viewModel.BuyLink = link;
            Assert.Equal(available, buy.CanExecute(null));
            Assert.False(info.CanExecute(null));

            viewModel.InfoLink = link;
            Assert.Equal(available, info.CanExecute(null));
            Assert.Equal(available, viewModel.InfoExists);
        }
    }
}
