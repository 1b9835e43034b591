using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    [Collection("Board")]
    public class DemodTests
    {
        [Fact]
        public void DemodSettingsReadBack()
        {
            Board.Run(hw =>
            {
                hw.DemodGpioControl = 5;
                hw.DemodSmbControl = 5;
                Assert.Equal(5UL, hw.DemodGpioControl);
                hw.DemodGpioControl = 0x8000000000000002;
                hw.DemodSmbControl = 2;
                hw.DemodOutputBufferSize = 0x1234;
                hw.DemodOutputBufferStatusThreshold = 0xABCDE;

                Assert.Equal(0x8000000000000002UL, hw.DemodGpioControl);
                Assert.Equal(0x8000000000000002UL, HgRealHw.U2Read(0x79));
                Assert.Equal(2UL, hw.DemodSmbControl);
                Assert.Equal(0xABCDEu, hw.DemodOutputBufferStatusThreshold);
                Assert.Equal(0x1234u, hw.DemodOutputBufferSize);
                Assert.Equal(0x000ABCDE00001234UL, HgRealHw.U2Read(0x68));
            });
        }
    }
}
