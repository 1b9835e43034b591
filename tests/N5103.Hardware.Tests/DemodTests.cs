/*
 * Checks HgRealHw's demodulator setters against the U2 registers they fill, the 0 to 7 range check
 * on data scaling, and the decoding of the buffer-usage and pilot BER codes read from register
 * 0x71. Each test opens the board through Board.Run in the serialized Board collection.
 */
using System;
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
                hw.InitScramblingCode(new ulong[] { 0x1111, 0x2222 });
                hw.InitPilotBits(new ulong[] { 0x3333 });
                hw.DemodGpioControl = 5;
                hw.DemodSmbControl = 5;
                Assert.Equal(5UL, hw.DemodGpioControl);
                hw.DemodGpioControl = 0x8000000000000002;
                hw.DemodSmbControl = 2;
                // DemodReg103L is zeroed before the field setters, and register 0x67 is then
                // expected to hold 0xDEADBEEF as its high word and 0x0320D43E as its low word.
                hw.DemodReg103L = 0;
                hw.DemodReg103H = 0xDEADBEEF;
                hw.DemodInputSelect = DemodInput.AuxIO;
                hw.DemodChannelSelect = DemodChannel.dpcch;
                hw.DemodOsrSelect = DemodOsr.x4;
                hw.DemodInputWidth = DemodInputWidthEnum.Bits8;
                hw.DemodScrambleCodeSelect = DemodCodeSelect.Internal;
                hw.DemodPilotBitSelect = DemodCodeSelect.Downloaded;
                hw.DemodDataScaling = 5;
                hw.DemodDisableFractionalDelay = true;
                hw.DemodDisablePhaseCompensation = false;
                hw.DemodFrameAccumulationForSync = 9;
                hw.DemodExternalFrameTrigger = true;
                hw.DemodOutputBufferSize = 0x1234;
                hw.DemodOutputBufferStatusThreshold = 0xABCDE;
                hw.DemodTestMode = DemodTestSelect.OutputIntermediate;
                hw.DemodTestModeData = 0xCAFE;
                hw.AuxOutControl = PVD_Mask.Playback;
                hw.SmbControl = PVD_Mask.Capture;
                hw.StartDemod();
                hw.DemodResetErrorReport();
                hw.DemodResetPilotRawBER();
                hw.StopDemod();

                // Setting GpioControl to 5 and then to 0x8000000000000002 shows the property keeps
                // all 64 bits, top bit included, and register 0x79 must hold the same value.
                Assert.Equal(0x8000000000000002UL, hw.DemodGpioControl);
                Assert.Equal(0x8000000000000002UL, HgRealHw.U2Read(0x79));
                Assert.Equal(2UL, hw.DemodSmbControl);
                Assert.Equal(0xDEADBEEF0320D43EUL, HgRealHw.U2Read(0x67));
                Assert.Equal(DemodInputWidthEnum.Bits8, hw.DemodInputWidth);
                Assert.Equal(5, hw.DemodDataScaling);
                Assert.Equal(0xABCDEu, hw.DemodOutputBufferStatusThreshold);
                Assert.Equal(0x1234u, hw.DemodOutputBufferSize);
                // Register 0x68 packs the status threshold 0xABCDE in its high 32 bits and the
                // buffer size 0x1234 in its low 32 bits; 0x69 holds the test mode data 0xCAFE high
                // and 3 low.
                Assert.Equal(0x000ABCDE00001234UL, HgRealHw.U2Read(0x68));
                Assert.Equal(0x0000CAFE00000003UL, HgRealHw.U2Read(0x69));
                Assert.Equal(DemodTestSelect.OutputIntermediate, hw.DemodTestMode);
                Assert.Equal(0x9FFUL, HgRealHw.U2Read(0x78) & 0xFFF);
                Assert.Equal(PVD_Mask.Demod, hw.StreamOutput);
                Assert.Equal(0UL, HgRealHw.U2Read(0x64));
                Assert.Equal(0UL, HgRealHw.U2Read(0x72));
                Assert.True(HgRealHw.Session.AppSignal0FromU2);
            });
        }

        [Fact]
        public void DataScalingOutsideZeroToSevenIsRefused()
        {
            Board.Run(hw =>
            {
                hw.DemodDataScaling = 3;

                // Both 8 and -1 throw a plain Exception, and the value still reads 3, so a refused
                // set leaves the setting unchanged.
                Exception tooHigh = Assert.Throws<Exception>(() => hw.DemodDataScaling = 8);
                Assert.Equal("Demod Data Scaling is only 3 bits, but be set between 0-7", tooHigh.Message);
                Assert.Throws<Exception>(() => hw.DemodDataScaling = -1);
                Assert.Equal(3, hw.DemodDataScaling);
            });
        }

        [Fact]
        public void BufferUsageAndPilotBerCodesDecode()
        {
            Board.Run(hw =>
            {
                // input 75 %, output 100 %, pilot BER 25 %
                HgRealHw.U2Write(0x71, 3 | (7 << 3) | (0xF << 6));
                // Register 0x71 carries the input code in bits 0-2, the output code in bits 3-5
                // and the pilot BER code from bit 6: input 3 gives 75 and 1 gives 50, output 7
                // gives 100 and 0 gives 0, BER 0xF gives 25.0 and 3 gives 6.25.
                Assert.Equal(75, hw.DemodInputBufferUsagePercentage);
                Assert.Equal(100, hw.DemodOutputBufferUsagePercentage);
                Assert.Equal(25.0, hw.DemodErrorReportPilotBer);

                // input 50 %, output 0 %, pilot BER 6.25 %
                HgRealHw.U2Write(0x71, 1 | (0 << 3) | (3 << 6));
                Assert.Equal(50, hw.DemodInputBufferUsagePercentage);
                Assert.Equal(0, hw.DemodOutputBufferUsagePercentage);
                Assert.Equal(6.25, hw.DemodErrorReportPilotBer);

                // codes that mean nothing
                HgRealHw.U2Write(0x71, 2 | (4 << 3) | (2 << 6));
                // Input code 2, output code 4 and BER code 2 all decode to -1, the result for a
                // code with no defined meaning.
                Assert.Equal(-1, hw.DemodInputBufferUsagePercentage);
                Assert.Equal(-1, hw.DemodOutputBufferUsagePercentage);
                Assert.Equal(-1.0, hw.DemodErrorReportPilotBer);
            });
        }
    }
}
