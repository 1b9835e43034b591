using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    [Collection("Board")]
    public class LinkTests
    {
        [Fact]
        public void LinkSettingsReadBack()
        {
            Board.Run(hw =>
            {
                hw.IsRec = true;
                Assert.True(hw.IsRec);
                Assert.Equal(0x40UL, HgRealHw.U2Read(0xB3) & 0x40);

                hw.IsRec = false;
                Assert.False(hw.IsRec);
            });
        }

        [Fact]
        public void SfpSettingsReadBack()
        {
            Board.Run(hw =>
            {
                hw.Sfp1Rate = RateOption.Reduced;
                hw.Sfp1Enable = false;
                hw.Sfp2Rate = RateOption.Reduced;
                hw.Sfp2Enable = true;

                Assert.Equal(RateOption.Reduced, hw.Sfp1Rate);
                Assert.False(hw.Sfp1Enable);
                Assert.Equal(0x600UL, HgRealHw.U2Read(0xA3) & 0x600);
                Assert.Equal(RateOption.Reduced, hw.Sfp2Rate);
                Assert.True(hw.Sfp2Enable);
                Assert.Equal(0x400UL, HgRealHw.U2Read(0xA5) & 0x600);
            });
        }
    }
}
