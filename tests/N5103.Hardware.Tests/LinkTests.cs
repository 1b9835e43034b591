/*
 * Checks HgRealHw's CPRI link, SFP, SERDES and clock settings against the U2 registers they write,
 * and the decoding LinkStatus applies to raw status registers. Most tests write raw values with
 * U2Write, call LinkStatus, then read the decoded properties. All tests run one at a time in the
 * Board collection.
 */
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
                hw.LinkRate = Rate.R1228_8;
                hw.LinkSfp = SfpModuleOption.SFP2;
                hw.LinkRxWidth = 0x21;
                hw.RxStartPosition = 0x15;
                hw.HdlcMaxRate = HdlcRate.R960kbps;
                hw.LinkReset = true;
                hw.RequestReResetDL = true;
                hw.SdiAlarmDL = false;
                hw.RaiAlarmDL = true;
                HgRealHw.U2Write(0x2F, 0xBEEF);
                HgRealHw.U2Write(0x71, 0x3C5);

                Assert.True(hw.IsRec);
                // IsRec shows up as bit 0x40 of register 0xB3, and R1228_8 makes register 0x55
                // read 1.
                Assert.Equal(0x40UL, HgRealHw.U2Read(0xB3) & 0x40);
                Assert.Equal(Rate.R1228_8, hw.LinkRate);
                Assert.Equal(1UL, HgRealHw.U2Read(0x55));
                Assert.Equal(SfpModuleOption.SFP2, hw.LinkSfp);
                // Register 0xA2 keeps the rx width 0x21 in its high byte and the start position
                // 0x15 in its low byte, so its low 14 bits read 0x2115.
                Assert.Equal(0x2115UL, HgRealHw.U2Read(0xA2) & 0x3FFF);
                Assert.Equal(HdlcRate.R960kbps, hw.HdlcMaxRate);
                Assert.True(hw.LinkReset);
                // After the downlink flags set above, the low three bits of 0xCC must read 3.
                Assert.Equal(0x3UL, HgRealHw.U2Read(0xCC) & 0x7);
                // Both Begin/End pairs return registers 0x2F and 0x71 exactly as written with
                // U2Write.
                Assert.Equal(0xBEEFUL, hw.EndStatus(hw.BeginStatus()));
                Assert.Equal(0x3C5UL, hw.EndBerDataAvail(hw.BeginBerDataAvail()));

                hw.IsRec = false;
                hw.LinkReset = false;
                Assert.False(hw.IsRec);
                Assert.False(hw.LinkReset);
            });
        }

        [Fact]
        public void LinkStatusDecodesStateAlarmsAndFrameNumbers()
        {
            Board.Run(hw =>
            {
                HgRealHw.U2Write(0xB2, (15 << 3) | 1);
                HgRealHw.U2Write(0xCE, 0x1D);
                HgRealHw.U2Write(0xC6, 5);
                HgRealHw.U2Write(0x3A, 0x0000000100000000);
                HgRealHw.U2Write(0xB4, 0xF9AB);
                HgRealHw.U2Write(0xB5, 0x123);
                HgRealHw.U2Write(0xB6, 0x4567);
                hw.InitializeBoard();
                hw.LinkStatus();

                Assert.Equal(LinkSetupState.ActiveMode, hw.LinkState);
                Assert.True(hw.IsReferenceClockLocked);
                Assert.True(hw.RequestReResetUL);
                Assert.False(hw.RaiAlarm);
                Assert.True(hw.SdiAlarmUL);
                Assert.True(hw.LosAlarm);
                Assert.True(hw.LofAlarm);
                // HDLC code 5 in 0xC6 decodes to R3840kbps, while code 6, written later, decodes
                // to Invalid.
                Assert.Equal(HdlcRate.R3840kbps, hw.HdlcCurrentRate);
                Assert.True(hw.OverflowError);
                // The tx BFN keeps only the low bits of 0xB4, so 0xF9AB gives 0x1AB; register 0xB6
                // = 0x4567 splits into tx HFN 0x45 from its high byte and rx HFN 0x67 from its low
                // byte.
                Assert.Equal(0x1ABu, hw.LinkTxBfn);
                Assert.Equal(0x123u, hw.LinkRxBfn);
                Assert.Equal(0x45, hw.LinkTxHfn);
                Assert.Equal(0x67, hw.LinkRxHfn);

                // Rewriting 0xB2, 0xC6 and 0x3A and calling LinkStatus again shows the decoded
                // state follows the new raw values.
                HgRealHw.U2Write(0xB2, 2 << 3);
                HgRealHw.U2Write(0xC6, 6);
                HgRealHw.U2Write(0x3A, 0);
                hw.LinkStatus();

                Assert.Equal(LinkSetupState.ProtocolSetup, hw.LinkState);
                Assert.False(hw.IsReferenceClockLocked);
                Assert.Equal(HdlcRate.Invalid, hw.HdlcCurrentRate);
                Assert.False(hw.OverflowError);
            });
        }

        [Fact]
        public void StatusRegistersSetAfterOpenReadBackTheirNewValues()
        {
            Board.Run(hw =>
            {
                HgRealHw.U2Write(0xB5, 1000);
                HgRealHw.U2Write(0xB6, 0x8C21);
                HgRealHw.U2Write(0xB1, 0x49);
                HgRealHw.U2Write(0xBF, 0x2468);
                HgRealHw.U2Write(0x6A, 0x0000000200000001);
                HgRealHw.U2Write(0x6C, 0x0000000400000003);
                HgRealHw.U2Write(0x6F, 0x0000000600000005);
                HgRealHw.U2Write(0x70, 0x0000000800000007);
                // Every register here is written after Board.Run opened the board, and LinkStatus
                // must report these new values.
                hw.LinkStatus();

                Assert.Equal(1000u, hw.LinkRxBfn);
                // 0xB6 = 0x8C21 splits into tx HFN 0x8C = 140 and rx HFN 0x21 = 33.
                Assert.Equal(140, hw.LinkTxHfn);
                Assert.Equal(33, hw.LinkRxHfn);
                // Serdes1Status is 0xB1 shifted right by two: 0x49 gives 0x12.
                Assert.Equal(0x12, hw.Serdes1Status);
                Assert.Equal(0x2468u, hw.Serdes1MdioRead);
                // Each 64-bit demod register holds two values, low word first: 0x6A gives read
                // address 1 and write address 2, 0x6C input then output frame counts, 0x6F DLL
                // reference then gain, 0x70 tau fraction then integer.
                Assert.Equal(new uint[] { 1, 2 }, new[] { hw.DemodInputReadAddr, hw.DemodInputWriteAddr });
                Assert.Equal(new[] { 3, 4 }, new[] { hw.DemodNumFramesReadyInput, hw.DemodNumFramesReadyOutput });
                Assert.Equal(new uint[] { 5, 6 }, new[] { hw.DemodDllRefIn, hw.DemodDllGain });
                Assert.Equal(new uint[] { 7, 8 }, new[] { hw.DemodDllTauFrac, hw.DemodDllTauInt });
            });
        }

        [Fact]
        public void SfpSettingsReadBackAndStatusBitsDecode()
        {
            Board.Run(hw =>
            {
                hw.Sfp1Address = 0x50;
                hw.Sfp1Rate = RateOption.Reduced;
                hw.Sfp1Enable = false;
                hw.Sfp2Address = 0x51;
                hw.Sfp2Rate = RateOption.Reduced;
                hw.Sfp2Enable = true;
                HgRealHw.U2Write(0xA4, 0x1A5);
                HgRealHw.U2Write(0xA6, 0x03C);
                HgRealHw.U2Write(0xB2, (1 << 9) | (1 << 11) | (1 << 12));
                hw.LinkStatus();

                Assert.Equal(0x50u, hw.Sfp1Address);
                Assert.Equal(RateOption.Reduced, hw.Sfp1Rate);
                Assert.False(hw.Sfp1Enable);
                // The low seven bits of 0xA3 and 0xA5 hold the addresses 0x50 and 0x51; bit 10 is
                // set in both with Reduced rate, and bit 9 is set for the disabled SFP1 but clear
                // for the enabled SFP2, giving 0x650 and 0x451.
                Assert.Equal(0x650UL, HgRealHw.U2Read(0xA3) & 0x67F);
                Assert.Equal(RateOption.Reduced, hw.Sfp2Rate);
                Assert.True(hw.Sfp2Enable);
                Assert.Equal(0x451UL, HgRealHw.U2Read(0xA5) & 0x67F);
                // SfpData keeps the low byte of 0xA4 or 0xA6, so 0x1A5 gives 0xA5.
                Assert.Equal(0xA5, hw.Sfp1Data);
                Assert.Equal(0x3C, hw.Sfp2Data);
                // Bits 9, 11 and 12 of 0xB2 yield exactly three true flags: SFP1 LOS, SFP2 present
                // and SFP2 tx fault.
                Assert.False(hw.Sfp1Present);
                Assert.True(hw.Sfp1Los);
                Assert.False(hw.Sfp1TxFault);
                Assert.True(hw.Sfp2Present);
                Assert.False(hw.Sfp2Los);
                Assert.True(hw.Sfp2TxFault);
            });
        }

        [Fact]
        public void ClockSetupWritesThePllDividersComputedFromReferenceAndRate()
        {
            Board.Run(hw =>
            {
                // Register 202 is expected to hold 0x3E80 = 16000, which is the N of 2000 shifted
                // left by three bits.
                hw.ClockSetup(Rate.R614_4, SerdesType.PM8358, ReferenceFrequencyOption.MHz1_2288, InternalExternalType.Internal, InternalExternalType.Internal);

                // main N = 614.4 MHz x R 4 / 1.2288 MHz
                Assert.Equal(2000UL, HgRealHw.U2Read(169));
                // ADF N of 2000 split into its bit fields
                Assert.Equal(0x3E80UL, HgRealHw.U2Read(202));
                // main PLL on, reset released, B divider 3, A divider 2 (30.72 MHz SERDES clock), internal reference
                Assert.Equal(0xB0EUL, HgRealHw.U2Read(170));
                Assert.Equal(ReferenceFrequencyOption.MHz1_2288, hw.ReferenceFrequency);
                Assert.Equal(InternalExternalType.Internal, hw.ReferenceClockSource);

                // These property sets rewrite registers 169 and 170 without another ClockSetup
                // call: with a 10 MHz reference, N becomes 3072 and register 170 becomes 0x1B02.
                hw.ReferenceFrequency = ReferenceFrequencyOption.MHz10_0000;
                hw.ReferenceClockSource = InternalExternalType.External;
                hw.ReferenceFrequencySource = InternalExternalType.External;

                Assert.Equal(3072UL, HgRealHw.U2Read(169));
                Assert.Equal(0x1B02UL, HgRealHw.U2Read(170));
                Assert.Equal(ReferenceFrequencyOption.MHz10_0000, hw.ReferenceFrequency);
                Assert.Equal(InternalExternalType.External, hw.ReferenceClockSource);
                Assert.Equal(InternalExternalType.External, hw.ReferenceFrequencySource);
            });
        }

        [Fact]
        public void SerdesClockDividerFollowsLinkRateAndSerdesType()
        {
            Board.Run(hw =>
            {
                hw.ClockSetup(Rate.R1228_8, SerdesType.PM8358, ReferenceFrequencyOption.MHz10_0000, InternalExternalType.Internal, InternalExternalType.Internal);
                // Bits 10-11 of register 170 vary with rate and SERDES type: 2 for R614_4 with
                // PM8358 (from 0xB0E), 1 for R1228_8 with PM8358 and for R614_4 with PM8351, and 0
                // for R2457_6.
                Assert.Equal(1UL, (HgRealHw.U2Read(170) >> 10) & 3);

                hw.ClockSetup(Rate.R2457_6, SerdesType.PM8358, ReferenceFrequencyOption.MHz10_0000, InternalExternalType.Internal, InternalExternalType.Internal);
                Assert.Equal(0UL, (HgRealHw.U2Read(170) >> 10) & 3);

                hw.ClockSetup(Rate.R614_4, SerdesType.PM8351, ReferenceFrequencyOption.MHz10_0000, InternalExternalType.Internal, InternalExternalType.Internal);
                Assert.Equal(1UL, (HgRealHw.U2Read(170) >> 10) & 3);
            });
        }

        [Fact]
        public void SerdesSettingsReadBackAndStatusDecodes()
        {
            Board.Run(hw =>
            {
                // 0xA7 is cleared first so the 0x47D expected later does not depend on earlier
                // writes; 0x5E in 0xB1 decodes to Serdes1Status 0x17, which is 0x5E shifted right
                // by two.
                HgRealHw.U2Write(0xA7, 0);
                HgRealHw.U2Write(0xB1, 0x5E);
                hw.InitializeBoard();
                hw.Serdes1Loopback = true;
                hw.AmplitudeControl = 2;
                hw.Serdes1DspEqualization = true;
                hw.Serdes1DspPreEmp = false;
                hw.Serdes1State = true;
                hw.Serdes1MdioControl = 0x15;
                hw.Serdes1MdioWrite = 0xABCD;
                hw.Serdes1MdioAddress = 0xD002;
                hw.Serdes2Control = 0x10;
                hw.Serdes2State = true;
                hw.Serdes2Loopback = true;
                hw.LinkStatus();

                Assert.Equal(0x47DUL, HgRealHw.U2Read(0xA7));
                Assert.Equal(2, hw.AmplitudeControl);
                Assert.True(hw.Serdes1DspEqualization);
                Assert.False(hw.Serdes1DspPreEmp);
                Assert.Equal(0x15u, hw.Serdes1MdioControl);
                Assert.Equal(0xABCDu, hw.Serdes1MdioWrite);
                Assert.Equal(0xD002u, hw.Serdes1MdioAddress);
                // 0xA8 reads 0x38: the 0x10 written as Serdes2Control plus two more set bits, 0x08
                // and 0x20, once Serdes2State and Serdes2Loopback are true.
                Assert.Equal(0x38UL, HgRealHw.U2Read(0xA8));
                Assert.True(hw.Serdes2State);
                Assert.True(hw.Serdes2Loopback);
                Assert.Equal(0x17, hw.Serdes1Status);
                Assert.False(hw.Serdes2LOS);
            });
        }
    }
}
