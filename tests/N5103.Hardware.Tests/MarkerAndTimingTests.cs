/*
 * Checks marker and trigger-timing settings on a real board, both through the hardware object's
 * properties and through raw register reads with HgRealHw.U2Read. Each test fixes the link SFP and
 * rate first, then sets markers or triggers. The timing tests write the counter registers directly
 * with U2Write before asking for the computed result, so the expected figures can be traced by
 * hand. The Board collection makes xUnit run these tests one at a time with the other board tests.
 */
using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    [Collection("Board")]
    public class MarkerAndTimingTests
    {
        [Fact]
        public void MarkerDelayWhoseOffsetWrapsReadsBackAsSet()
        {
            Board.Run(hw =>
            {
                // Every test sets the link SFP and rate before anything else, and the expected
                // register values below are those for SFP1 at 614.4.
                hw.LinkSfp = SfpModuleOption.SFP1;
                hw.LinkRate = Rate.R614_4;
                hw.MarkerSelect1 = MarkerEventType.RXSync;
                hw.MarkerPolarity1 = PolarityType.Negative;
                hw.MarkerMode1 = MarkerModeType.On;
                hw.MarkerSelect2 = MarkerEventType.RXSync;
                hw.MarkerPolarity2 = PolarityType.Positive;
                hw.MarkerMode2 = MarkerModeType.Off;

                hw.MarkerDelay1 = 100;
                hw.MarkerDelay2 = 100;

                // Both properties report 100 as set, while register 0xAD holds the wrapped value
                // 32 checked next.
                Assert.Equal(100u, hw.MarkerDelay1);
                Assert.Equal(100u, hw.MarkerDelay2);
                // (100 + offset 8125) mod (maximum 8192 + 1) is what the board is given
                Assert.Equal(32UL, HgRealHw.U2Read(0xAD));
                Assert.Equal(0x34UL, HgRealHw.U2Read(0xAB) & 0x3F);
                Assert.Equal(0x04UL, HgRealHw.U2Read(0xB8) & 0x3F);
                // Polarity and mode were set before the delays and still read back afterwards, so
                // writing a delay leaves them unchanged.
                Assert.Equal(PolarityType.Negative, hw.MarkerPolarity1);
                Assert.Equal(MarkerModeType.Off, hw.MarkerMode2);
            });
        }

        [Fact]
        public void MarkerDelayRules()
        {
            Board.Run(hw =>
            {
                hw.LinkSfp = SfpModuleOption.SFP1;
                hw.LinkRate = Rate.R614_4;

                // within the maximum and without wrapping
                hw.MarkerSelect1 = MarkerEventType.TXSync;
                hw.MarkerDelay1 = 100;
                Assert.Equal(100u, hw.MarkerDelay1);

                // above the maximum: clamped to it, less the offset
                hw.MarkerDelay1 = 9000;
                Assert.Equal(8192u - 26, hw.MarkerDelay1);

                // marker types above ULNodeBFrame take the table entry one lower; long delays use the MSB register
                hw.MarkerSelect2 = MarkerEventType.RFPulseDetect;
                // Unlike marker 1's 9000 above, this much larger value is not clamped and reads
                // back whole for RFPulseDetect.
                hw.MarkerDelay2 = 0x123456;
                Assert.Equal(0x123456u, hw.MarkerDelay2);
                Assert.Equal(0x345BUL, HgRealHw.U2Read(0xBA));
                Assert.Equal(0x8012UL, HgRealHw.U2Read(0xB9));
            });
        }

        [Fact]
        public void TimingResultIsCountPlusPhaseTermPlusTriggerPairCorrection()
        {
            Board.Run(hw =>
            {
                hw.LinkSfp = SfpModuleOption.SFP1;
                hw.LinkRate = Rate.R614_4;
                hw.TriggerMode = true;
                hw.StartTriggerSource = TriggerSource.TXSync;
                hw.StartTriggerPolarity = PolarityType.Negative;
                hw.StartTriggerDelay = 0x12345;
                hw.StopTriggerSource = TriggerSource.RXSync;
                hw.StopTriggerPolarity = PolarityType.Positive;
                hw.StopTriggerDelay = 0;
                hw.SetTimingMeasurementClock(SfpModuleOption.SFP1, Rate.R614_4);
                // Writing 3 to 0xEB before starting and 0 before stopping is what turns
                // IsTimingMeasurementCompleted from false to true in this test.
                HgRealHw.U2Write(0xEB, 0x3);
                hw.StartTimingMeasurement();
                Assert.False(hw.IsTimingMeasurementCompleted());

                // The 10 ns period count 0x11234 is formed from 0xE8 = 0x01 above 0xE9 = 0x1234.
                HgRealHw.U2Write(0xE9, 0x1234);
                HgRealHw.U2Write(0xE8, 0x01);
                // The phase terms are nibble sums of the upper bytes: 0x35 in 0xE6 gives 3 + 5 and
                // 0x12 in 0xE7 gives 1 + 2, so 8 - 3 = 5 steps.
                HgRealHw.U2Write(0xE6, 0x3500);
                HgRealHw.U2Write(0xE7, 0x1200);
                HgRealHw.U2Write(0xEB, 0x0);
                hw.StopTimingMeasurement();
                Assert.True(hw.IsTimingMeasurementCompleted());

                // 0x11234 periods of 10 ns, (3 + 5) - (1 + 2) phase steps of 10/32 ns, TXSync to RXSync correction
                double expected = 0x11234 * 10e-9 + 5 * 10e-9 / 32 - 816.54e-9;
                Assert.Equal(expected, hw.GetTimingMeasurementResult(), 12);
                Assert.Equal(0x12345u, hw.StartTriggerDelay);
                // Only the low 16 bits of the 0x12345 start delay, 0x2345, sit in 0xE3, yet the
                // property above still returns the full value.
                Assert.Equal(0x2345UL, HgRealHw.U2Read(0xE3));
                Assert.Equal(0u, hw.StopTriggerDelay);
                Assert.Equal(0x0783UL, HgRealHw.U2Read(0xE0));
                Assert.True(hw.TriggerMode);
            });
        }

        [Fact]
        public void TimingClockChoosesWhichPhaseCountersCount()
        {
            Board.Run(hw =>
            {
                hw.LinkSfp = SfpModuleOption.SFP1;
                hw.LinkRate = Rate.R1228_8;
                hw.StartTriggerSource = TriggerSource.ExtTrigger1;
                hw.StopTriggerSource = TriggerSource.RFPulseDetector;
                // The count registers are zeroed so that the result is the phase term plus the
                // pair correction alone.
                HgRealHw.U2Write(0xE9, 0);
                HgRealHw.U2Write(0xE8, 0);
                // 0xE6 = 0x0021 has 2 + 1 = 3 in its low byte and 0 in its high byte; 0xE7 =
                // 0x4400 has 4 + 4 = 8 in its high byte and 0 in its low byte. The low counters
                // therefore give 3 - 0 and the high ones 0 - 8.
                HgRealHw.U2Write(0xE6, 0x0021);
                HgRealHw.U2Write(0xE7, 0x4400);
                // This differs from the TXSync to RXSync figure in the previous test, so the
                // correction depends on the start and stop trigger pair.
                double correction = 54.48e-9;

                // a high-speed SFP above 614.4 counts with the low phase counters
                hw.SetTimingMeasurementClock(SfpModuleOption.SFP1, Rate.R1228_8);
                Assert.Equal(3 * 10e-9 / 32 + correction, hw.GetTimingMeasurementResult(), 12);

                // a standard SFP at 1228.8 counts with the high ones
                hw.SetTimingMeasurementClock(SfpModuleOption.Standard_SFP, Rate.R1228_8);
                Assert.Equal(-8 * 10e-9 / 32 + correction, hw.GetTimingMeasurementResult(), 12);
            });
        }
    }
}
