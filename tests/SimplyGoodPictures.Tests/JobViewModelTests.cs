/*
 * Drives a JobViewModel joined to an IP2ImagesViewModel and reads the job text back from
 * images.CurrentXmlProfile after each property change or command, so no rebuild call is made by
 * hand. The geometry test instead calls BuildTransformString and BuildXmlString directly. xUnit
 * builds a new instance for each test, so every test starts from a fresh pair with rotate and
 * optimize switched on.
 */
using System.Windows;
using DrameDor.ViewModels;
using IP2ViewModel;
using Xunit;

namespace SimplyGoodPictures.Tests
{
    /// <summary>
    /// The job text the engine gets: the job view model, joined to the images view model as the
    /// main view model joins them, rebuilds it into CurrentXmlProfile on every change.
    /// </summary>
    public class JobViewModelTests
    {
        /// <summary>
        /// Created as a field initializer, so it already exists when the constructor passes it to
        /// the job.
        /// </summary>
        readonly IP2ImagesViewModel images = new IP2ImagesViewModel(new DependencyObject(), false);
        readonly JobViewModel job;

        public JobViewModelTests()
        {
            job = new JobViewModel(images);
            job.RotateIsEnabled = true;
            job.OptimizeIsEnabled = true;
        }

        /// <summary>
        /// Manual values are divided by 100. With optimize 40 and colour 150 the text reads 0.4 in
        /// the second optimize place and autocolor 1.5, while 130 gives 1.3 in the first place.
        /// With both auto flags set, the same values are ignored.
        /// </summary>
        [Theory]
        [InlineData(false, false, 40, 150, "\noptimize 1 0.4\nautocolor 1.5")]
        [InlineData(false, false, 130, 80, "\noptimize 1.3 1\nautocolor 0.8")]
        [InlineData(true, true, 40, 150, "\noptimize 1 1\nautocolor auto")]
        public void OptimizeAndColour_FollowAutoOrManualValues(bool autoOptimize, bool autoColor, int optimizeValue, int colorValue, string expected)
        {
            job.AutoOptimizeIsEnabled = autoOptimize;
            job.AutoColorIsEnabled = autoColor;
            job.OptimizeValue = optimizeValue;
            job.ColorValue = colorValue;

            Assert.Equal(expected, images.CurrentXmlProfile);
        }

        [Fact]
        public void RotateCommands_TurnByQuarters_AndWrap()
        {
            job.AutoOptimizeIsEnabled = true;
            job.AutoColorIsEnabled = true;

            // Each left turn adds 90. Three turns give 270 and a fourth wraps to 0, where the
            // rotate line disappears. One right turn from 0 wraps back to 270.
            job.RotateLeftCommand.Execute(null);
            Assert.Equal("\noptimize 1 1\nautocolor auto\nrotate 90", images.CurrentXmlProfile);
            job.RotateLeftCommand.Execute(null);
            job.RotateLeftCommand.Execute(null);
            Assert.Equal(270, job.RotateValue);
            job.RotateLeftCommand.Execute(null);
            Assert.Equal(0, job.RotateValue);
            Assert.DoesNotContain("rotate", images.CurrentXmlProfile);

            job.RotateRightCommand.Execute(null);
            Assert.Equal(270, job.RotateValue);
            Assert.EndsWith("\nrotate 270", images.CurrentXmlProfile);
        }

        [Fact]
        public void Cut_IsWritten_AndDroppedWithItsAreaWhenDisabled()
        {
            job.SetCut(10, 20, 300, 200);
            Assert.EndsWith("\ncut 10 20 300 200", images.CurrentXmlProfile);

            // Switching cutting off removes the cut line and also resets the area, as CutWidth 0
            // shows.
            job.CutIsEnabled = false;
            Assert.DoesNotContain("cut", images.CurrentXmlProfile);
            Assert.Equal(0, job.CutWidth);
        }

        /// <summary>
        /// The geometry for the original leaves out the colour steps; its transform text writes
        /// the rotation first, even when it is 0.
        /// </summary>
        [Fact]
        public void GeometryJobs_HoldOnlyCutAndRotation()
        {
            job.SetCut(1, 2, 3, 4);
            Assert.Equal("\nrotate 0\ncut 1 2 3 4", job.BuildTransformString());

            job.RotateValue = 90;
            Assert.Equal("\ncut 1 2 3 4\nrotate 90", job.BuildXmlString(true));
            Assert.StartsWith("\noptimize", job.BuildXmlString(false));
        }
    }
}
