/*
 * Covers opening the board and reading its identity on real hardware. It checks that a second open
 * is refused, that register reads from two threads stay apart, and that barcode, serial number,
 * version and time stamp come from flash, EEPROM and registers. It also checks that the built-in
 * FPGA images need no license while custom images listed in a text file do, and that EEPROM bytes
 * round-trip. Tests that change files or static fields undo those changes in finally blocks, so
 * later tests see the default state.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Agilent.BasebandStudio.N5101A;
using Agilent.BasebandStudio.N5103.Hardware;
using Xunit;

namespace N5103.Hardware.Tests
{
    [Collection("Board")]
    public class OpenAndIdentifyTests
    {
        [Fact]
        public void BoardOpensAndRefusesASecondCaller()
        {
            N5101AResource board = N5101AExplorer.Discover()[0];
            HgRealHw first = new HgRealHw();
            // Assigning CurrentN5101A is what opens the session; HasSession then reports it.
            first.CurrentN5101A = board;
            try
            {
                Assert.True(HgRealHw.HasSession);
                Assert.Equal(0x04UL, HgRealHw.U2Read(0x8686));

                // A second HgRealHw on the same board throws on assignment while the first still
                // holds it.
                Exception refused = Assert.Throws<Exception>(() => new HgRealHw().CurrentN5101A = N5101AExplorer.Discover()[0]);
                Assert.Equal("Could not acquire N5101A hardware.", refused.Message);
            }
            finally
            {
                // Disposing in finally releases the board even when an assertion fails, so later
                // board tests can open it.
                first.Dispose();
            }
        }

        [Fact]
        public void RegistersReadFromTwoThreadsAtOnceEachGiveTheirOwnValue()
        {
            Board.Run(hw =>
            {
                HgRealHw.U2Write(0xC1, 0x1111);
                HgRealHw.U2Write(0xC2, 0x2222);
                bool mixedUp = false, otherMixedUp = false;
                // Each thread reads its own register 200000 times; |= keeps any single wrong value
                // flagged until the final check.
                Thread other = new Thread(() =>
                {
                    for (int i = 0; i < 200000; i++)
                    {
                        otherMixedUp |= HgRealHw.U2Read(0xC2) != 0x2222;
                    }
                });
                other.Start();
                for (int i = 0; i < 200000; i++)
                {
                    mixedUp |= HgRealHw.U2Read(0xC1) != 0x1111;
                }
                other.Join();

                Assert.False(mixedUp || otherMixedUp);
            });
        }

        [Fact]
        public void BarcodeSerialNumberVersionAndTimeStampComeFromFlashEepromAndRegisters()
        {
            Board.Run(hw =>
            {
                HgRealHw.Session.Flash.UtilityArea.BarCode = "MY44012345";
                AtmelAT250x0A rom = new AtmelAT250x0A();
                rom.Init();
                // WriteChars stores two bytes per character, so the 11 characters of "N5103A-0042"
                // fill bytes 0 to 21 and the serial number starts right after, at 22.
                WriteChars(rom, 0, "N5103A-0042");
                WriteChars(rom, 22, "SN00000317");
                rom.Finish();
                HgRealHw.U2Write(0xC1, 0x7000A1B2);
                HgRealHw.U2Write(0xA0, 0x7412);

                string barcode, serialNum, version;
                hw.GetCpriInfo(out barcode, out serialNum, out version);

                Assert.Equal("MY44012345", hw.GetHgBarCode());
                Assert.Equal("N5103A-0042", barcode);
                Assert.Equal("SN00000317", serialNum);
                Assert.Equal("A1B2", version);
                Assert.Equal(new DateTime(2007, 4, 18), hw.CpriTimeStamp);
                Assert.True(hw.CrpiSelfTestN5103Loaded());
            });
        }

        [Fact]
        public void BuiltInImagesNeedNoLicense()
        {
            Board.Run(hw =>
            {
                bool main, cpri;
                hw.GetIntFpgaStatus(out main, out cpri);

                Assert.True(main && cpri);
                Assert.True(hw.HasCustomLicense());
            });
        }

        [Fact]
        public void CustomImagesAskForTheCustomLicenseWhichIsRefused()
        {
            string libraryFolder = Path.GetDirectoryName(typeof(HgRealHw).Assembly.Location);
            string customBits = Path.Combine("CustomFpga", "customBits.txt");
            Directory.CreateDirectory("CustomFpga");
            // The listing names one U2 image and one CPRI image, and each named file is created
            // beside the library as 16 zero bytes.
            File.WriteAllText(customBits, "customU2.bit\ncustomCpri.bit\n");
            File.WriteAllBytes(Path.Combine(libraryFolder, "customU2.bit"), new byte[16]);
            File.WriteAllBytes(Path.Combine(libraryFolder, "customCpri.bit"), new byte[16]);
            try
            {
                Board.Run(hw =>
                {
                    bool main, cpri;
                    hw.GetIntFpgaStatus(out main, out cpri);

                    Assert.False(main);
                    Assert.False(cpri);
                    Assert.False(hw.HasCustomLicense());
                });
            }
            finally
            {
                Directory.Delete("CustomFpga", true);
                File.Delete(Path.Combine(libraryFolder, "customU2.bit"));
                File.Delete(Path.Combine(libraryFolder, "customCpri.bit"));
                // These static fields outlive a test, so they are reset to null here, letting
                // later tests in the same process start without the custom names.
                typeof(HgRealHw).GetField("_imageNameU2", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                typeof(HgRealHw).GetField("_imageNameCpri", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        [Fact]
        public void EepromBytesWrittenReadBack()
        {
            Board.Run(hw =>
            {
                AtmelAT250x0A rom = new AtmelAT250x0A();
                rom.Init();
                // Address 255 is the highest a byte address can reach, so the last location is
                // covered along with two others.
                rom.Write(3, 0x5A);
                rom.Write(200, 0xC3);
                rom.Write(255, 0x01);

                Assert.Equal(0x5A, rom.Read(3));
                Assert.Equal(0xC3, rom.Read(200));
                Assert.Equal(0x01, rom.Read(255));
                rom.Finish();
            });
        }

        private static void WriteChars(AtmelAT250x0A rom, int address, string text)
        {
            for (int index = 0; index < text.Length; index++)
            {
                // The high byte goes to the even address and the low byte to the next one; the
                // byte cast makes addresses above 255 wrap.
                rom.Write((byte)(address + index * 2), (ushort)(text[index] >> 8));
                rom.Write((byte)(address + index * 2 + 1), (ushort)(text[index] & 0xFF));
            }
        }
    }
}
