using Tallalix.Foundation.Utility;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    public class MeasureTests
    {
        [Fact]
        public void ConvertBytesTurnsBytesIntoKilobytesAndBack()
        {
            Assert.Equal(1.5, Measure.ConvertBytes(1536L, ByteFormat.Kilobytes));
            Assert.Equal(1536, Measure.ConvertBytes(1.5, ByteFormat.Kilobytes, ByteComputeDirection.ByteFormatToBytes));
        }
    }
}
