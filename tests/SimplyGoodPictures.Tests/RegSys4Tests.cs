/*
 * Builds RegSys4 over RefusingBralaNia, which refuses every request. The tests check that no
 * serial registers, that the application state is an expired trial and that a feature has no runs
 * left.
 */
using Ralbevel.Registration.RegSys4;
using Stubs.BralaNia;
using Xunit;

namespace SimplyGoodPictures.Tests
{
    /// <summary>
    /// RegSys4 over the licence server stand-in, which refuses everything.
    /// </summary>
    public class RegSys4Tests
    {
        readonly RegSys4 regSys4 = new RegSys4(new RefusingBralaNia());

        [Fact]
        public void ASerialKeyRefusedByTheServerDoesNotRegister()
        {
            Assert.False(regSys4.RegisterSerial("ABCDE-12345-FGHIJ"));
            Assert.False(regSys4.PreRegisterSerial("ABCDE-12345-FGHIJ", "user@example.com"));
            Assert.Equal(RegSys4.ApplicationState.AS_FREE_TRIAL_EXPIRED, regSys4.GetApplicationState());
            Assert.Equal(0, regSys4.GetFeatureRunsAvailable("SavePhoto"));
        }

        /// <summary>
        /// A state name is true when it matches the current state, and '!' negates it. A '|' holds
        /// if any side holds. A licence name such as PRO is false when that licence is not held.
        /// </summary>
        [Theory]
        [InlineData("AS_REGISTERED", false)]
        [InlineData("!AS_REGISTERED", true)]
        [InlineData("AS_REGISTERED | AS_FREE_TRIAL_EXPIRED", true)]
        [InlineData("PRO", false)]
        [InlineData("!PRO", true)]
        public void ConditionsTestTheStateOrANamedLicence(string condition, bool holds)
        {
            Assert.Equal(holds, regSys4.EvaluateCondition(condition));
        }
    }
}
