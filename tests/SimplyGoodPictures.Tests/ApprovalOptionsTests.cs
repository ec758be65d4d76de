/*
 * Checks that 7 is ApprovalOptions.Everything and shares a bit with each of Frame, Bitmap and
 * Thumbnail, while None shares none.
 */
using LORRONIX.ImageProcessor2;
using Xunit;

namespace SimplyGoodPictures.Tests
{
    public class ApprovalOptionsTests
    {
        // The loader approves with Everything (7); the wrapper tests each result by its bit.
        [Theory]
        [InlineData(ApprovalOptions.Frame)]
        [InlineData(ApprovalOptions.Bitmap)]
        [InlineData(ApprovalOptions.Thumbnail)]
        public void SevenIsEverythingAndApprovesEachResult_NoneApprovesNothing(ApprovalOptions result)
        {
            Assert.Equal(ApprovalOptions.Everything, (ApprovalOptions)7);
            Assert.NotEqual(ApprovalOptions.None, (ApprovalOptions)7 & result);
            // None has no bits set, so masking any result with it gives None.
            Assert.Equal(ApprovalOptions.None, ApprovalOptions.None & result);
        }
    }
}
