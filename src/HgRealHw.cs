using Agilent.BasebandStudio.N5101A;
using System;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Reflection;

namespace Agilent.BasebandStudio.N5103.Hardware
{
    /// <summary>
    /// Every instance shares one static session and the static register maps, so opening the board
    /// through a second instance closes the first one's session, and Dispose on any instance closes
    /// it for all. Per-instance state is the rate word kept for the SERDES setup, the correction
    /// tables and the downlink controller, which exists only after CurrentN5101A has been set.
    /// </summary>
    public class HgRealHw : HgController
    {
        #region N5120 license 

        /// <summary>
        /// This is a dummy class that represents a custom N5120A option license.
        /// </summary>
        [LicenseProvider(typeof(BasebandStudio.Licensing.CustomLicenseProvider))]
        public class N5120OptionCustom
        {
            private string _f;
            /// <summary>
            /// Builds the option name from a fixed prefix and the option text passed in, here the
            /// CPRI FPGA version string.
            /// </summary>
            public N5120OptionCustom(string option)
            {
                _f = "N5120A-" + option;
            }

            /// <summary>
            /// Returns the composed option name; the object carries no other state.
            /// </summary>
            public override string ToString()
            {
                return _f;
            }
        }

        /// <summary>
        /// Returns true without any check when both custom image paths are null or empty, so the
        /// embedded images need no license. When either path is set, it builds the option from
        /// CpriVersion, which reads the CPRI FPGA, and asks LicenseManager.IsValid using the
        /// provider named in the attribute on N5120OptionCustom; a failed check returns false.
        /// Because CpriVersion touches hardware, call this only once the session is open and the
        /// CPRI FPGA is loaded.
        /// </summary>
        public bool HasCustomLicense()
        {
            bool ret = true;
            // make sure we need the license first
            if ((_imageNameU2 != null && string.Empty != _imageNameU2) || (_imageNameCpri != null && string.Empty != _imageNameCpri))
            {
                N5120OptionCustom dummyDotNetLicense = new N5120OptionCustom(CpriVersion);
                License lic;

                // The License out value is not used; only the validity result decides the return
                // value.
                if (!LicenseManager.IsValid(typeof(N5120OptionCustom), dummyDotNetLicense, out lic))
                {
                    ret = false;
                }
            }

            return ret;
        }

        #endregion
       
        #region Local Variables

        /// <summary>
        /// Link rate word set by ClockSetup as the Rate enum value times four, and written to MDIO
        /// register 0xD002 when IsRec switches a SERDES_2 link to receive; it stays 0 until
        /// ClockSetup has run.
        /// </summary>
        private ulong _d002_val;
        /// <summary>
        /// Relative path, so File.Exists and StreamReader resolve it against the process's current
        /// directory, not the assembly folder.
        /// </summary>
        private static string _customBitsFile = "CustomFpga/customBits.txt";
        ReferenceClockControl _referenceClockControl = null;
        /// <summary>
        /// Static, so the custom image paths read by the first constructor apply to every instance;
        /// null or empty means the embedded image is used and no license check is made.
        /// </summary>
        private static string _imageNameU2;
        private static string _imageNameCpri;
        /// <summary>
        /// Folder of the executing assembly, put in front of every image name read from the text
        /// files; it must be set before CustomBitFileLoad runs.
        /// </summary>
        private string _executingDirectoryName;
        /// <summary>
        /// 10 ns, the length of one count in the timing result registers, which is why
        /// GetTimingMeasurementResult returns seconds.
        /// </summary>
        private double _clockPeriod;
        /// <summary>
        /// One thirty-second of the clock period, 10e-9 / 32 = 0.3125 ns, applied to the difference
        /// of the start and stop phase counters.
        /// </summary>
        private double _phaseMultiplier;
        /// <summary>
        /// Indexed [LinkSfp][LinkRate][marker 0 or 1][0 = maximum, 1 = back-off][event type
        /// column]. The first SFP entry holds three rate tables and the second only two, so the
        /// rate index must stay inside what the chosen SFP entry holds.
        /// </summary>
        private uint[][][][][] _markerOffsetLookup;
        /// <summary>
        /// Indexed [LinkSfp][LinkRate][start source][stop source][0]; the value is added directly
        /// to the result in seconds.
        /// </summary>
        private double[][][][][] _triggerCorrectionLookup;
        /// <summary>
        /// False until ConfigureFpga has run once; every later reconfiguration first writes 0 to
        /// register 0x8686.
        /// </summary>
        bool _u2Configured = false;
        private TimeSpan _timeSpan;
        private N5101AResource _N5101A;
        private static N5101ASession _Session;
        private uint _DramSize;
        /// <summary>
        /// Created by the CurrentN5101A setter; the playback and DRAM methods dereference it, so
        /// they need the board opened first.
        /// </summary>
        private DownlinkFile _downlinkController;
        /// <summary>
        /// Set from bit 32 of the capture FIFO state by LinkStatus and cleared by StopPlayback or
        /// the OverflowError setter.
        /// </summary>
        private bool _overflowError;
        /// <summary>
        /// Masks that split a 24-bit delay into a 16-bit low word and an 8-bit high word: 0x012345
        /// gives 0x2345 and 0x01, and bits above 23 are dropped.
        /// </summary>
        private uint _delayLsbMask;
        private uint _delayMsbMask;
        #endregion 

        #region Constructor

        /// <summary>
        /// Creates the N5103 controller: reads the custom FPGA image names and builds the
        /// marker offset and trigger correction tables. CurrentN5101A then opens the board.
        /// </summary>
        public HgRealHw()
        {
            // Created first because ClockSetup and the reference clock properties push every
            // setting through this object.
            _referenceClockControl = new ReferenceClockControl();
            // Must run before CustomBitFileLoad, which puts this folder in front of the image
            // names it reads.
            _executingDirectoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            CustomBitFileLoad();

            _delayLsbMask = 0xFFFF;
            _delayMsbMask = 0xFF0000;
            _clockPeriod = 10e-9;
            _phaseMultiplier = _clockPeriod / 32;

            // [sfp][rate]: SFP1 has the Serdes1 tables, SFP2 the Serdes2 tables
            _markerOffsetLookup = new uint[][][][][]
            {
                new uint[][][][] { TrigMkrCorrections.MkrCorrSerdes1Rate6144(), TrigMkrCorrections.MkrCorrSerdes1Rate12288(), TrigMkrCorrections.MkrCorrSerdes1Rate24576() },
                new uint[][][][] { TrigMkrCorrections.MkrCorrSerdes2Rate6144(), TrigMkrCorrections.MkrCorrSerdes2Rate12288() }
            };
            // Same [sfp][rate] layout as the marker tables, again with only two rate entries for
            // the second SFP.
            _triggerCorrectionLookup = new double[][][][][]
            {
                new double[][][][] { TrigMkrCorrections.TrigCorrSerdes1Rate6144(), TrigMkrCorrections.TrigCorrSerdes1Rate12288(), TrigMkrCorrections.TrigCorrSerdes1Rate24576() },
                new double[][][][] { TrigMkrCorrections.TrigCorrSerdes2Rate6144(), TrigMkrCorrections.TrigCorrSerdes2Rate12288() }
            };
        }

        #endregion

        #region Async Handles

        // one handle per thread, so that a call never ends or cancels another thread's operation
        [ThreadStatic]
        private static IAsyncResult iasrWrite;
        [ThreadStatic]
        private static IAsyncResult iasrRead;

        #endregion

        #region Register Maps

        /// <summary>
        /// Static, so every instance shares these cached register values. Each map pairs a register
        /// address with a cached 64-bit value that SetBits changes and GetBits reads;
        /// _serdes1Status and _serdes2Status both use 0xB1, so one read fills both caches.
        /// </summary>
        private static RegisterMap
            _SmbStart = new RegisterMap(0x20),
            _SmbOutput = new RegisterMap(0x21),
            _DemodControl = new RegisterMap(0x78),
            _DemodGpioControl = new RegisterMap(0x79),
            _DemodSmbControl = new RegisterMap(0x7A),
            _DemodInitSel = new RegisterMap(0x64),
            _DemodScrCode = new RegisterMap(0x65),
            _DemodPilotBits = new RegisterMap(0x66),
            _DemodParams1 = new RegisterMap(0x67),
            _DemodParams2 = new RegisterMap(0x68),
            _DemodTestMode = new RegisterMap(0x69),
            _DemodInputAddr = new RegisterMap(0x6A),
            _DemodOutputAddr = new RegisterMap(0x6B),
            _DemodNumFrames = new RegisterMap(0x6C),
            _DemodCodeAcq = new RegisterMap(0x6D),
            _DemodPilotBer = new RegisterMap(0x6E),
            _DemodDllRef = new RegisterMap(0x6F),
            _DemodDllTau = new RegisterMap(0x70),
            _DemodErrorReport = new RegisterMap(0x71),
            _DemodResets = new RegisterMap(0x72),
            _cmRxControl = new RegisterMap(0xB7),
            _cmVersion = new RegisterMap(0xC9),
            _linkRate = new RegisterMap(0xB3),
            _linkWidth = new RegisterMap(0xA2),
            _linkBfnTx = new RegisterMap(0xB4),
            _linkBfnRx = new RegisterMap(0xB5),
            _linkHfn = new RegisterMap(0xB6),
            _rxSub2W2 = new RegisterMap(0xCC),
            _hdlcRate = new RegisterMap(0xC6),
            _xCpriReset = new RegisterMap(0xC2),
            _alarmStatus = new RegisterMap(0xB2),
            _latchedStatus = new RegisterMap(0xCE),
            _sfp1Address = new RegisterMap(0xA3),
            _sfp1Data = new RegisterMap(0xA4),
            _sfp2Address = new RegisterMap(0xA5),
            _sfp2Data = new RegisterMap(0xA6),
            _refClk = new RegisterMap(0xAA),
            _serdes1Control = new RegisterMap(0xA7),
            _serdes1Status = new RegisterMap(0xB1),
            _serdes1MdioControl = new RegisterMap(0xBD),
            _serdes1MdioWrite = new RegisterMap(0xBE),
            _serdes1MdioRead = new RegisterMap(0xBF),
            _serdes1MdioAddr = new RegisterMap(0xC0),
            _serdes2Control = new RegisterMap(0xA8),
            _serdes2Status = new RegisterMap(0xB1),

            _marker1Control = new RegisterMap(0xAB),
            _marker2Control = new RegisterMap(0xB8),
            _marker1DelayMSB = new RegisterMap(0xAC),
            _marker2DelayMSB = new RegisterMap(0xB9),
            _marker1DelayLSB = new RegisterMap(0xAD),
            _marker2DelayLSB = new RegisterMap(0xBA),

            _tmTrigControl1 = new RegisterMap(0xE0),
            _tmTrigControl2 = new RegisterMap(0xE1),
            _tmTrigStartDlyMsb = new RegisterMap(0xE2),
            _tmTrigStartDlyLsb = new RegisterMap(0xE3),
            _tmTrigStopDlyMsb = new RegisterMap(0xE4),
            _tmTrigStopDlyLsb = new RegisterMap(0xE5),
            _tmTrigStartPhase = new RegisterMap(0xE6),
            _tmTrigStopPhase = new RegisterMap(0xE7),
            _tmTimeResultMsb = new RegisterMap(0xE8),
            _tmTimeResultLsb = new RegisterMap(0xE9),
            _tmTimeStartReset = new RegisterMap(0xEA),
            _tmTimeCounterStatus = new RegisterMap(0xEB);

        #endregion
        #region IDisposable Members
        /// <summary>
        /// Closes the static session shared by every instance, then releases the acquired resource.
        /// Neither field is cleared, so a later HasSession check on any instance will try to reopen
        /// the closed session.
        /// </summary>
        public void Dispose()
        {
            if (_Session != null && _Session.IsOpen)
                _Session.Close();

            if (_N5101A != null)
                _N5101A.Release();
        }

        #endregion

        #region Hg Hardware

        /// <summary>
        /// Setting the resource performs the whole bring-up in a fixed order: acquire, replace the
        /// static session, load the U2 FPGA, wait 100 ms, load and verify the CPRI FPGA, create the
        /// downlink controller and prime the register caches. A failing step throws and leaves
        /// every earlier step in effect, including the new open session.
        /// </summary>
        public N5101AResource CurrentN5101A
        {
            set
            {
                _N5101A = value;
                // TimeSpan.Zero makes the acquire fail at once, rather than wait, when the
                // resource is held elsewhere.
                if (!_N5101A.Acquire(TimeSpan.Zero))
                {
                    throw new Exception("Could not acquire N5101A hardware.");
                }
                // Only one session exists across all instances, so a session opened for an earlier
                // resource is closed before the new one is created.
                if (_Session != null && _Session.IsOpen)
                {
                    _Session.Close();
                }
                _Session = _N5101A.CreateSession();
                _Session.Open();
                // now configure the N5101A board first
                if (!this.ConfigureFpga())
                {
                    throw new Exception("Failed to configure the N5101A.");
                }
                // The CPRI load below is streamed through the U2 image just configured; this 100
                // ms pause sits between the two loads.
                System.Threading.Thread.Sleep(100); // give it a chance
                // then configure the N5103A board
                if (!ConfigureCpriFpga())
                {
                    throw new Exception("Failed to configure the N5103.");
                }
                // create an instance of the downlink file controller
                _downlinkController = new DownlinkFile();
                // do some initial stuff with the N5103 registers
                InitializeBoard();
            }
            get
            {
                return _N5101A;
            }
        }

        /// <summary>
        /// Reads the bar code from the session's flash utility area; returns null before any
        /// session exists, but does not check that the session is open.
        /// </summary>
        public string GetHgBarCode()
        {
            if (_Session != null)
                return _Session.Flash.UtilityArea.BarCode;
            else
                return null;
        }

        /// <summary>
        /// All three outputs stay null when no session exists. Otherwise the GPIO path is switched
        /// on for the whole EEPROM access, the bar code and serial number are read as big-endian
        /// 16-bit characters, and the version is read last through CpriVersion, which switches GPIO
        /// on and off again for itself.
        /// </summary>
        public void GetCpriInfo(out string barcode, out string serialNum, out string version)
        {
            barcode = null;
            serialNum = null;
            version = null;

            if (_Session == null)
            {
                return;
            }

            // setup the clock port
            GpioEnable = true;

            // create an instance of the onboard eeprom class.
            AtmelAT250x0A rom = new AtmelAT250x0A();
            // Init has to run before the first Read and Finish after the last one, all while the
            // GPIO path is enabled.
            rom.Init();

            // read out the barcode
            char[] bar = new char[11];
            // Eleven characters from bytes 0 to 21: character n takes its high byte from address
            // 2n and its low byte from 2n + 1, so bytes 0x00 and 0x41 give 'A'.
            for (int index = 0; index < 11; index++)
            {
                byte high = rom.Read((byte)(index * 2));
                ushort val16 = high;
                val16 <<= 8;
                byte low = rom.Read((byte)((index * 2) + 1));
                val16 |= low;
                bar[index] = (char)val16;
            }
            barcode = new string(bar);

            // read out the serial number
            char[] sn = new char[10];
            // Ten characters from bytes 22 to 41, paired the same way; the offset 22 skips the
            // bar-code bytes, so character 0 reads addresses 22 and 23 and character 9 reads 40
            // and 41.
            for (int index = 0; index < 10; index++)
            {
                byte high = rom.Read((byte)((index * 2) + 22));
                ushort val16 = high;
                val16 <<= 8;
                byte low = rom.Read((byte)((index * 2) + 1 + 22));
                val16 |= low;
                sn[index] = (char)val16;
            }
            serialNum = new string(sn);

            // shutdown the eeprom
            rom.Finish();

            // disable the clock port
            GpioEnable = false;

            // and finally, version...
            version = CpriVersion;
        }

        /// <summary>
        /// Each output is true when the matching custom path is null or empty, that is, when the
        /// embedded image is in use; the result reflects only what CustomBitFileLoad read, not what
        /// the hardware holds.
        /// </summary>
        public void GetIntFpgaStatus(out bool main, out bool cpri)
        {
            // simple stuff, if the _imageNameU2 is not null, then it is custom.
            main = ((_imageNameU2 == null) || (string.Empty == _imageNameU2));
            cpri = ((_imageNameCpri == null) || (string.Empty == _imageNameCpri));
        }

        /// <summary>
        /// Loads the U2 FPGA twice, first the DRAM reset image and then the working image, each
        /// followed by a gasket reset, with the session locked across both loads. Any exception
        /// closes open streams, unlocks the session, writes the message to the console and returns
        /// false, so callers must check the result.
        /// </summary>
        private bool ConfigureFpga()
        {
            bool ret = true;
            Stream bitstream = null, resetImage = null;
            try
            {
                Assembly asmbl = Assembly.GetExecutingAssembly();
                if ((_imageNameU2 == null) || (string.Empty == _imageNameU2))
                {
                    string resName;
                    // LinkRate reads the cached link rate field, so the embedded image depends on
                    // the rate last written or read: R614_4 selects the first image and every
                    // other rate the second.
                    if (LinkRate == Rate.R614_4)
                    {
                        resName = "Agilent.BasebandStudio.N5103.Hardware.cpri_hg.bit";
                    }
                    else
                    {
                        resName = "Agilent.BasebandStudio.N5103.Hardware.cpri_hg_041807_fix.bit";
                    }

                    bitstream = asmbl.GetManifestResourceStream(resName);
                }
                else
                {
                    // A custom image overrides the rate choice entirely; a missing or unreadable
                    // file throws and ends in the false return.
                    bitstream = new FileStream(_imageNameU2, FileMode.Open);
                }
                if (bitstream == null)
                    throw new Exception("Failed to load the N5101A fpga image!");
                resetImage = asmbl.GetManifestResourceStream("Agilent.BasebandStudio.N5103.Hardware.U2ImageForDRAM.bit");
                if (resetImage == null)
                    throw new Exception("Failed to load the N5101A fpga reset image!");

                // On the first load nothing is written here; on later loads 0x8686 is cleared
                // before the reset image goes in, and 0x04 is written back at the end.
                if (_u2Configured)
                {
                    U2Write(0x8686, 0x0);
                }
                else
                {
                    _u2Configured = true;
                }
                // IsLocked stays true across both ConfigureU2 calls and is cleared both on success
                // and in the catch.
                _Session.IsLocked = true;
                _Session.ConfigureU2(resetImage, Convert.ToInt32(resetImage.Length));
                System.Threading.Thread.Sleep(10);
                // reset the gasket
                ResetGasket();
                System.Threading.Thread.Sleep(10);
                // Each stream is closed right after its image is loaded; the catch closes
                // whichever one an exception left open.
                resetImage.Close();
                _Session.ConfigureU2(bitstream, Convert.ToInt32(bitstream.Length));
                System.Threading.Thread.Sleep(10);
                bitstream.Close();
                // reset the gasket
                ResetGasket();
                _Session.IsLocked = false;
                // write the register that selectes the correct source for the U1 DRAM
                U2Write(0x8686, 0x04);
                _Session.RearPanelLed = false;
            }
            catch (Exception e)
            {
                if (bitstream != null)
                    bitstream.Close();
                if (resetImage != null)
                    resetImage.Close();
                _Session.IsLocked = false;
                Console.WriteLine(e.Message);
                return false;
            }

            return ret;
        }

        /// <summary>
        /// Tries the CPRI load once and checks the loaded flag. On failure it reloads the U2 FPGA,
        /// waits 200 ms, retries the CPRI load, waits 200 ms again and returns the flag from that
        /// second check. The return values of the inner load calls are ignored; only
        /// IsCpriFpgaLoaded decides the result.
        /// </summary>
        private bool ConfigureCpriFpga()
        {
            ConfigureCpriFpgaInternal();

            if (IsCpriFpgaLoaded() == true)
                return true;

            // try it again
            ConfigureFpga();
            System.Threading.Thread.Sleep(200);
            ConfigureCpriFpgaInternal();
            System.Threading.Thread.Sleep(200);

            // try it again
            return IsCpriFpgaLoaded();
        }

        /// <summary>
        /// Reads register 0x8282 with the GPIO path on and tests bit 0 only, so 0x03 reads as
        /// loaded and 0x02 as not loaded.
        /// </summary>
        private bool IsCpriFpgaLoaded()
        {
            GpioEnable = true;
            ulong ret = U2Read(0x8282);
            GpioEnable = false;

            ret &= 0x01;
            if (ret == 0x01)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Streams the CPRI FPGA bit file through the U2 FPGA: the image is copied into a streaming
        /// buffer, the control registers are stepped through reset and stream modes, the buffer is
        /// sent with StreamToU2, and the registers are returned to idle. A custom path wins over
        /// the embedded images, which are chosen by LinkRate, R1228_8 getting its own image. Any
        /// exception is logged to the console and returns false.
        /// </summary>
        private bool ConfigureCpriFpgaInternal()
        {
            long len;
            Stream bitstream = null;
            try
            {
                Assembly asmbl = Assembly.GetExecutingAssembly();

                if ((_imageNameCpri != null) && ("" != _imageNameCpri))
                    bitstream = new FileStream(_imageNameCpri, FileMode.Open);
                else
                {
                    string resName;
                    if (Rate.R1228_8 == LinkRate)
                        resName = "Agilent.BasebandStudio.N5103.Hardware.cpri_fpga_1228.bit";
                    else
                        resName = "Agilent.BasebandStudio.N5103.Hardware.cpri_fpga2.bit";
                    bitstream = asmbl.GetManifestResourceStream(resName);
                }
                if (bitstream == null)
                    throw new Exception("Failed to load the N5103A fpga image!");

                // Pads the length up to a multiple of 8 bytes: 1003 bytes gives 1003 % 8 = 3, an
                // offset of 5 and len 1008, while 1000 bytes gives an offset of 8, which is not
                // below 8, so len stays 1000.
                ulong offset = 0x08 - (Convert.ToUInt64(bitstream.Length) % 0x08);
                if (offset < 0x08)
                    len = bitstream.Length + Convert.ToInt32(offset);
                else
                    len = bitstream.Length;

                // Locked on this instance so CpriWrite, CpriRead and the playback methods of the
                // same object cannot interleave their register writes with this stream sequence.
                lock (this)
                {
                    // enable the GPIO interface
                    U2Write((ushort)Misc.CPLD_GPIO_EN, 0x01);

                    // get the streaming buffer
                    StreamingBuffer SB = _Session.AllocStreamingBuffer(Convert.ToInt32(len));
                    // The read and the later stream both use the padded len, so the buffer is
                    // sized and sent as a whole multiple of 8 bytes.
                    bitstream.Read(SB.Bytes, SB.Offset, Convert.ToInt32(len));
                    bitstream.Close();

                    // start the streaming system
                    U2Write((ushort)CmRegs.HG_MODE_SEL, 0x00);
                    // 0x8787, 0x8686 and HG_MODE_SEL are cleared first so the clock and reset
                    // pulses that follow start from zero.
                    U2Write(0x8787, 0x00);
                    U2Write(0x8686, 0x00);

                    // now reset the clocks
                    U2Write(0x8686, 0x02);
                    // Returns 0x8686 to 0 to end the clock reset pulse before the CPRI reset value
                    // 0x01 is written.
                    U2Write(0x8686, 0x00);

                    // reset the cpri fpga
                    U2Write(0x8686, 0x01);

                    // now stream the data
                    U2Write(0x8787, 0x03);
                    U2Write((ushort)CmRegs.HG_MODE_SEL, 0x03);
                    // 1,000,000 ticks of 100 ns each, so the stream is given a 100 ms timeout.
                    TimeSpan TIMEOUT = new TimeSpan(1000000);
                    _Session.StreamToU2(SB, SB.Offset, Convert.ToInt32(len), TIMEOUT);

                    // now release the system
                    U2Write((ushort)CmRegs.HG_MODE_SEL, 0x00);
                    U2Write(0x8787, 0x00);
                    // 0x8686 goes to 0 and then to 0x04, the value ConfigureFpga also leaves it
                    // at, before the GPIO path is switched off.
                    U2Write(0x8686, 0x00);
                    U2Write(0x8686, 0x04);

                    // shutoff the GPIO
                    U2Write((ushort)Misc.CPLD_GPIO_EN, 0x00);
                }
            }
            catch (Exception e)
            {
                if (bitstream != null)
                    bitstream.Close();
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores all five settings on the reference clock control and pushes them with one
        /// SendAllRegisters call. It also keeps the link rate times four for IsRec, so an enum
        /// value of 2 gives 8; that word reaches hardware only when IsRec is later set true on a
        /// SERDES_2 link.
        /// </summary>
        public void ClockSetup(Rate linkRate, SerdesType serdesType, ReferenceFrequencyOption referenceFrequency, InternalExternalType referenceFrequencySource, InternalExternalType referenceClockSource)
        {
            _d002_val = (ulong)linkRate * 4;
            _referenceClockControl.LinkRate = linkRate;
            _referenceClockControl.Serdes = serdesType;
            _referenceClockControl.ReferenceFrequency = referenceFrequency;
            _referenceClockControl.ReferenceFrequencySource = referenceFrequencySource;
            _referenceClockControl.ReferenceClockSource = referenceClockSource;
            _referenceClockControl.SendAllRegisters();
        }

        #region Extra bit file load methods.

        /// <summary>
        /// This method reads the customBits.txt file in the app directory.
        /// If the cutomBits.txt does not exist, the local global variable
        /// _imageNameU2 is null, if it is not null, then we should give the user
        /// some warning in the UI that the HCT boards have been customized.
        /// </summary>
        private void CustomBitFileLoad()
        {
            // Nothing changes when the file is missing, so the static paths keep their previous
            // values, null on the first construction.
            if (File.Exists(_customBitsFile) == true)
            {
                try
                {
                    // Line one names the U2 image and line two the CPRI image, each joined to the
                    // assembly folder; a missing line makes ReadLine return null, which
                    // concatenates as empty and leaves just the folder and separator.
                    StreamReader reader = new StreamReader(_customBitsFile);
                    _imageNameU2 = _executingDirectoryName + Path.DirectorySeparatorChar +
                        reader.ReadLine();
                    _imageNameCpri = _executingDirectoryName + Path.DirectorySeparatorChar +
                        reader.ReadLine();
                    reader.Close();
                }
                catch
                {
                    // Any read error falls back to empty paths, which every caller treats like
                    // null, meaning the embedded images.
                    _imageNameU2 = string.Empty;
                    _imageNameCpri = string.Empty;
                }
            }
            return;
        }

        /// <summary>
        /// External FPGA image reader for the N5101A board.
        /// </summary>
        /// <returns>A string to the image file.</returns>
        private string ExternalBitFileLoad()
        {
            // Returns the first line of HCTD.txt, looked up in the current directory and joined to
            // the assembly folder, or an empty string when the file is missing or cannot be read.
            string ret = string.Empty;
            if (File.Exists("HCTD.txt") == true)
            {
                try
                {
                    // read the image file name
                    StreamReader reader = new StreamReader("HCTD.txt");
                    ret = _executingDirectoryName + Path.DirectorySeparatorChar + reader.ReadLine();
                    reader.Close();
                }
                catch
                {
                    return string.Empty;
                }
            }
            return ret;
        }

        /// <summary>
        /// External FPGA image reader for the N5103A board.
        /// </summary>
        /// <returns>A string to the bit file.</returns>
        private string ExternalCpriBitFileLoad()
        {
            // Same as ExternalBitFileLoad, but reads CPRI.txt; an empty string again means no file
            // or a read error.
            string ret = string.Empty;
            if (File.Exists("CPRI.txt") == true)
            {
                try
                {
                    // read the image file name
                    StreamReader reader = new StreamReader("CPRI.txt");
                    ret = _executingDirectoryName + Path.DirectorySeparatorChar + reader.ReadLine();
                    reader.Close();
                }
                catch
                {
                    return string.Empty;
                }
            }
            return ret;
        }
        #endregion
        /// <summary>
        /// Pulses AppSignal3 high then low; returns false without touching the line when HasSession
        /// cannot produce an open session.
        /// </summary>
        public bool ResetGasket()
        {
            // asset the gasket reset
            if (HasSession == false)
                return false;
            _Session.AppSignal3ToU2 = true;
            _Session.AppSignal3ToU2 = false;
            return true;
        }

        /// <summary>
        /// Drives AppSignal2 low, high, low so the pulse has a rising edge even when the line was
        /// left high.
        /// </summary>
        public bool ResetSandbox()
        {
            // assert the sandbox reset
            if (HasSession == false)
                return false;
            _Session.AppSignal2ToU2 = false;
            _Session.AppSignal2ToU2 = true;
            _Session.AppSignal2ToU2 = false;
            return true;
        }

        /// <summary>
        /// Fpga register read and write synchronizations.
        /// </summary>
        public bool InitializeBoard()
        {
            // turn on the clock port
            GpioEnable = true;
            // With the GPIO path on, each map's Initialize(_Session) call primes its cached value
            // from the session, so later SetBits calls change the current register contents
            // instead of a blank value.
            _hdlcRate.Initialize(_Session);
            _linkBfnRx.Initialize(_Session);
            _linkBfnTx.Initialize(_Session);
            _linkHfn.Initialize(_Session);
            _linkRate.Initialize(_Session);
            _linkWidth.Initialize(_Session);
            _marker1Control.Initialize(_Session);
            _marker2Control.Initialize(_Session);
            _marker1DelayMSB.Initialize(_Session);
            _marker2DelayMSB.Initialize(_Session);
            _marker1DelayLSB.Initialize(_Session);
            _marker2DelayLSB.Initialize(_Session); 
            _refClk.Initialize(_Session);
            _rxSub2W2.Initialize(_Session);
            _serdes1Control.Initialize(_Session);
            // Sets bits 3 to 5 to 7 in the cached value only; nothing is written here, but every
            // later CpriWrite through _serdes1Control carries these bits.
            _serdes1Control.SetBits(3, 3, 0x7);
            _serdes1MdioAddr.Initialize(_Session);
            _serdes1MdioControl.Initialize(_Session);
            _serdes1MdioRead.Initialize(_Session);
            _serdes1MdioWrite.Initialize(_Session);
            _serdes1Status.Initialize(_Session);
            // Serdes2 control is written with 0x05 before its map is initialized, so the cache
            // starts from that value.
            U2Write(_serdes2Control.Register, 0x05);
            _serdes2Control.Initialize(_Session);
            _serdes2Status.Initialize(_Session);
            _sfp1Address.Initialize(_Session);
            _sfp1Data.Initialize(_Session);
            _sfp2Address.Initialize(_Session);
            _sfp2Data.Initialize(_Session);
            _SmbStart.Initialize(_Session);
            _xCpriReset.Initialize(_Session);
            _tmTrigControl1.Initialize(_Session);
            _tmTrigControl2.Initialize(_Session);
            _tmTrigStartDlyMsb.Initialize(_Session);
            _tmTrigStartDlyLsb.Initialize(_Session);
            _tmTrigStopDlyMsb.Initialize(_Session);
            _tmTrigStopDlyLsb.Initialize(_Session);
            _tmTrigStartPhase.Initialize(_Session);
            _tmTrigStopPhase.Initialize(_Session);
            _tmTimeResultMsb.Initialize(_Session);
            _tmTimeResultLsb.Initialize(_Session);
            _tmTimeStartReset.Initialize(_Session);
            _tmTimeCounterStatus.Initialize(_Session);
            _DemodControl.Initialize(_Session);
            _DemodParams1.Initialize(_Session);
            _DemodParams2.Initialize(_Session);
            _DemodInputAddr.Initialize(_Session);
            _DemodOutputAddr.Initialize(_Session);
            _DemodNumFrames.Initialize(_Session);
            _DemodCodeAcq.Initialize(_Session);
            _DemodPilotBer.Initialize(_Session);
            _DemodDllRef.Initialize(_Session);
            _DemodDllTau.Initialize(_Session);
            _DemodResets.Initialize(_Session);

            // LatchMask gets 0x1F while the GPIO path is still on.
            U2Write((ushort)LinkManagement.LatchMask, 0x1F);
            // turn off the clock port
            GpioEnable = false;
            // Always returns true; failures inside U2Write surface as exceptions instead.
            return true;
        }
        #endregion

        #region Gpio Methods Used to Read and Write the CPRI FPGA

        /// <summary>
        /// Write-only switch for the path to the CPRI FPGA registers: writes 1 or 0 to CPLD_GPIO_EN
        /// and then waits 10 ms, so every toggle costs that delay. Code that reaches CPRI registers
        /// with plain U2Write relies on its caller having turned this on.
        /// </summary>
        private bool GpioEnable
        {
            set
            {
                U2Write((ushort)Misc.CPLD_GPIO_EN, Convert.ToUInt64(value));
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Wraps one register write in GPIO on and off under lock(this), so two threads using the
        /// same instance cannot switch the path off under each other; each call costs at least 20
        /// ms in sleeps.
        /// </summary>
        private void CpriWrite(ushort reg, ulong val)
        {
            lock (this)
            {
                GpioEnable = true;
                U2Write(reg, val);
                GpioEnable = false;
            }
        }

        /// <summary>
        /// Read counterpart of CpriWrite, with the same lock, GPIO bracketing and 20 ms of sleeps
        /// per call.
        /// </summary>
        private ulong CpriRead(ushort reg)
        {
            ulong ret;
            lock (this)
            {
                GpioEnable = true;
                ret = U2Read(reg);
                GpioEnable = false;
            }
            return ret;
        }

        #endregion

        #region Temporary FPGA Dev Functions

        /// <summary>
        /// Starts an asynchronous write and polls IsCompleted every 2 ms for up to 100 tries, about
        /// 200 ms, then ends it. On timeout it cancels the write and throws; every failure,
        /// including a null handle, is rethrown wrapped with the method prefix. Static, so it uses
        /// the static session and needs that set.
        /// </summary>
        public static void U2Write(ushort reg, ulong val)
        {
            try
            {
                iasrWrite = _Session.BeginWriteU2Register(reg, val, null);
                if (iasrWrite != null)
                {
                    int i = 0;
                    // i reaches 100 only when the write never completed, which selects the cancel
                    // branch below.
                    while (iasrWrite.IsCompleted == false && i < 100)
                    {
                        System.Threading.Thread.Sleep(2);
                        i++;
                    }
                    if (i < 100)
                        _Session.EndWriteU2Register(iasrWrite);
                    else
                    {
                        try
                        {
                            _Session.CancelWriteU2Register(iasrWrite);
                        }
                        catch (Exception e)
                        {
                            throw new Exception("Failed to cancel write reg: " + e.Message);
                        }
                        throw new Exception("Timed out writing register " + reg.ToString());
                    }
                }
                else
                    throw new Exception("Failed to write register " + reg.ToString());
            }
            catch (Exception e)
            {
                throw new Exception("Exception in U2Write " + e.Message);
            }
        }

        /// <summary>
        /// Starts an asynchronous read and ends it straight away, so EndReadU2Register does the
        /// waiting with no polling limit as in U2Write. A null handle and any session error are
        /// rethrown wrapped.
        /// </summary>
        public static ulong U2Read(ushort reg)
        {
            try
            {
                iasrRead = _Session.BeginReadU2Register(reg, null);
                if (iasrRead != null)
                    return _Session.EndReadU2Register(iasrRead);
                else
                    throw new Exception("Failed to read register " + reg.ToString());
            }
            catch (Exception e)
            {
                throw new Exception("Exception in U2Read: " + e.Message);
            }
        }

        /// <summary>
        /// Returns the buffer length and hands back its start offset; allocation errors are
        /// rethrown wrapped, so the outputs are usable only when the call returns.
        /// </summary>
        public int AllocBuffer(int size, out int offset, out StreamingBuffer buf)
        {
            try
            {
                buf = _Session.AllocStreamingBuffer(size);
            }

            catch (Exception e)
            {
                throw new Exception("Exception in Allocbuffer: " + e.Message);
            }
            offset = buf.Offset;
            return buf.Length;
        }

        /// <summary>
        /// Same allocation without the length and offset outputs.
        /// </summary>
        public void AllocBuffer(int size, out StreamingBuffer buf)
        {
            try
            {
                buf = _Session.AllocStreamingBuffer(size);
            }

            catch (Exception e)
            {
                throw new Exception("Exception in Allocbuffer: " + e.Message);
            }
        }

        /// <summary>
        /// Exposes the static session shared by all instances; null before CurrentN5101A is first
        /// set.
        /// </summary>
        public static N5101ASession Session { get { return _Session; } }

        /// <summary>
        /// confirms to all the other users of Session, if it is or is not currently in an open state
        /// </summary>
        /// <returns>true if session is open and accessible</returns>
        public static bool HasSession
        {
            // Reopens a session that exists but is closed, then reports whether it is open; a null
            // session or any exception during Open gives false, so merely checking this can
            // trigger an Open.
            get
            {
                try
                {
                    if (_Session != null)
                        if (!_Session.IsOpen)
                            _Session.Open();

                    if (_Session != null)
                        if (_Session.IsOpen)
                            return true;

                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        #endregion

        #region Base level FPGA Access
        /// <summary>
        /// These wrappers return null, 0 or do nothing when HasSession is false, so callers of the
        /// Begin methods must test for a null handle. The ref buffer is never reassigned; it is
        /// passed straight to the session.
        /// </summary>
        private IAsyncResult BeginStreamToU2(ref StreamingBuffer buf, int offset, int count)
        {
            if (!HasSession)
                return null;
            else
                return _Session.BeginStreamToU2(buf, offset, count, null);
        }

        private IAsyncResult BeginStreamFromU2(ref StreamingBuffer buf, int offset, int count)
        {
            if (!HasSession)
                return null;
            else
                return _Session.BeginStreamFromU2(buf, offset, count, null);
        }

        private void EndStreamFromU2(IAsyncResult result)
        {
            if (!HasSession)
                return;
            _Session.EndStreamFromU2(result);
        }

        private void EndStreamToU2(IAsyncResult result)
        {
            if (!HasSession)
                return;
            _Session.EndStreamToU2(result);
        }

        private IAsyncResult BeginReadRegister(ushort address)
        {
            if (!HasSession)
                return null;
            else
                return _Session.BeginReadU2Register(address, null);
        }

        /// <summary>
        /// Returns 0 with no session, which a caller cannot tell apart from a register that reads
        /// 0; with a session, a null handle throws.
        /// </summary>
        private ulong EndReadRegister(IAsyncResult result)
        {
            if (!HasSession)
                return 0;
            if (result != null)
                return _Session.EndReadU2Register(result);
            else
                throw new Exception("EndReadRegister IAsyncResult was null!");
        }

        private IAsyncResult BeginWriteRegister(ushort address, ulong val)
        {
            if (HasSession == false)
                return null;
            else
                return _Session.BeginWriteU2Register(address, val, null);
        }

        /// <summary>
        /// Rethrows any failure with the message and stack trace in the text and the original as
        /// inner exception.
        /// </summary>
        private void EndWriteRegister(IAsyncResult result)
        {
            if (!HasSession)
                return;

            try
            {
                if (result != null)
                    _Session.EndWriteU2Register(result);
                else
                    throw new Exception("EndWriteRegister IAsyncResult was null!");
            }
            catch (Exception e)
            {
                throw new Exception("EndWriteRegister exception: " + e.Message + e.StackTrace.ToString(), e);
            }
        }
        #endregion

        #region Playback With DRAM

        /// <summary>
        /// Under lock(this), saves the cached PVD routing, forces Playback, sets the downlink
        /// controller to read, pulses the CPRI FIFO reset, waits 10 ms and pulses AppSignal1, then
        /// restores the saved routing. The restore uses the value cached before the change, so
        /// routing set by another path in between is overwritten.
        /// </summary>
        public void StartPlayback()
        {
            lock (this)
            {
                // hold for the download
                PVD_Mask maskTmp = PvdControl;
                PvdControl = PVD_Mask.Playback;

                // Needs _downlinkController, so the board must have been opened through
                // CurrentN5101A first.
                _downlinkController.ReadNotWrite = true;

                // reset the FIFO and then release it.
                CpriFifoReset();
                System.Threading.Thread.Sleep(10);

                // kick off the ASIC
                _Session.AppSignal1ToU2 = true;
                _Session.AppSignal1ToU2 = false;

                // un-mask the PVD links
                PvdControl = maskTmp;
            }
        }

        /// <summary>
        /// Sets bit 5 of the CPRI reset register and leaves it set; the FIFO reset pulse in
        /// StartPlayback clears that bit again. The sandbox reset follows while routing is held at
        /// Playback, the saved routing is restored, and the overflow flag is cleared last.
        /// </summary>
        public void StopPlayback()
        {
            lock (this)
            {
                // hold for the download
                PVD_Mask maskTmp = PvdControl;
                PvdControl = PVD_Mask.Playback;

                // disable the M-control word and
                // disable the transmitter and receiver
                CpriWrite(_xCpriReset.Register, _xCpriReset.SetBits(0x05, 1, 1));

                // reset the sandbox.
                ResetSandbox();


                // un-mask the PVD links
                PvdControl = maskTmp;

                // clear out the overflow flag
                _overflowError = false;
            }
        }

        /// <summary>
        /// This is the method that handles a reset and load of the DRAM, it basically
        /// erases all of the capture and playback data contained in the FPGA.
        /// </summary>
        public void ClearDram()
        {
            // Forces Playback routing, resets the sandbox and reloads the whole U2 FPGA, throwing
            // if that load fails, then resets the downlink DRAM.
            lock (this)
            {
                // stream everything to the fpga
                PvdControl = PVD_Mask.Playback;

                // assert the sandbox reset
                ResetSandbox();

                // reset the N5101A fpga
                if (!ConfigureFpga())
                {
                    throw new Exception("Failed to configure the FPGA.");
                }

                // reset the download controller
                _downlinkController.ResetDram();
                // setup the rate and framing
                if (IsRec == true)
                {
                    // In receive mode the marker select value and the HG link rate register are
                    // written again after the reload, the rate taken from the cached LinkRate.
                    U2Write((ushort)PlaybackRegs.MarkerSelect, 0x77773210);
                    U2Write((ushort)CmRegs.LINK_RATE_HG, (ulong)LinkRate);
                }
            }
        }

        /// <summary>
        /// This is after StartIQ and before EndIQ
        /// </summary>
        /// <param name="dataBlock"></param>
        public void SendDownlinkWaveformBlock(byte[] dataBlock)
        {
            // Passes each block straight to DownlinkFile.LoadDram; PreSendDownlinkWaveform must
            // come first and PostSendDownlinkWaveform after the last block.
            _downlinkController.LoadDram(dataBlock);
        }

        /// <summary>
        /// This is the call before StartIQ
        /// </summary>
        /// <param name="TotalByteLen"></param>
        public void PreSendDownlinkWaveform(uint TotalByteLen)
        {
            // Routes both PVD control and stream input to Playback before telling the controller
            // the total byte count.
            PvdControl = PVD_Mask.Playback;
            StreamInput = PVD_Mask.Playback;
            _downlinkController.PreLoadDram(TotalByteLen);
        }

        /// <summary>
        /// This is after EndIQ
        /// </summary>
        public void PostSendDownlinkWaveform()
        {
            _downlinkController.PostLoadDram();
        }

        /// <summary>
        /// Returns ulong.MaxValue before CurrentN5101A has created the downlink controller.
        /// </summary>
        public ulong PlaybackNumberOfSamples
        {
             get
             {
                 if (_downlinkController != null)
                     return _downlinkController.PlaybackNumberOfSamples;
                 else return ulong.MaxValue;
             }
        }

        /// <summary>
        /// This method is used to setup either the playback or the capture.
        /// </summary>
        public void SetEndingPowerLevel()
        {
            // Writes the fixed value 0x3FF6 only when a session is open; otherwise nothing
            // happens. IsRec writes 0 to the same register.
            if (HasSession)
                U2Write((ushort)PlaybackRegs.EndingPower, 0x3FF6);
            return;
        }

        /// <summary>
        /// Reads and writes the register directly, with no cached copy; without a session the
        /// getter returns false and the setter does nothing.
        /// </summary>
        public bool ZeroLastSample
        {
            get
            {
                if (HasSession)
                    return Convert.ToBoolean(U2Read((ushort)PlaybackRegs.ZerosOnWaveformEnd));
                return false;
            }
            set
            {
                if (HasSession)
                    U2Write((ushort)PlaybackRegs.ZerosOnWaveformEnd, Convert.ToUInt16(value));
            }
        }
        /// <summary>
        /// The getter reads bit 0 of the cached _SmbStart value and throws without a session. The
        /// setter routes PVD to Playback, writes the bit and then drives AppSignal0 low; without a
        /// session it does nothing.
        /// </summary>
        public bool HWTriggerEnable
        {
            get
            {
                if (HasSession)
                    return Convert.ToBoolean(_SmbStart.GetBits(0, 1));
                throw new Exception("Couldn't check start trigger enabled status no N5101A session.");
            }
            set
            {
                if (HasSession)
                {
                    PvdControl = PVD_Mask.Playback;
                    U2Write(_SmbStart.Register, _SmbStart.SetBits(0, 1, Convert.ToUInt16(value)));
                    _Session.AppSignal0ToU2 = false;
                }
            }
        }

        /// <summary>
        /// The three SMB outputs use 2-bit routing fields at bits 0, 4 and 8 and polarity bits at
        /// 2, 6 and 10 of _SmbOutput. Getters return cached bits with no session check, and setters
        /// write the whole register only when a session is open.
        /// </summary>
        public ulong Smb0Routing
        {
            get { return _SmbOutput.GetBits(0, 2); }
            set { if (HasSession) U2Write(_SmbOutput.Register, _SmbOutput.SetBits(0, 2, value)); }
        }

        public bool Smb0Polarity
        {
            get { return Convert.ToBoolean(_SmbOutput.GetBits(2, 1)); }
            set { if (HasSession) U2Write(_SmbOutput.Register, _SmbOutput.SetBits(2, 1, Convert.ToUInt64(value))); }
        }

        public ulong Smb1Routing
        {
            get { return _SmbOutput.GetBits(4, 2); }
            set { if (HasSession) U2Write(_SmbOutput.Register, _SmbOutput.SetBits(4, 2, value)); }
        }

        public bool Smb1Polarity
        {
            get { return Convert.ToBoolean(_SmbOutput.GetBits(6, 1)); }
            set { if (HasSession) U2Write(_SmbOutput.Register, _SmbOutput.SetBits(6, 1, Convert.ToUInt64(value))); }
        }

        public ulong Smb2Routing
        {
            get { return _SmbOutput.GetBits(8, 2); }
            set { if (HasSession) U2Write(_SmbOutput.Register, _SmbOutput.SetBits(8, 2, value)); }
        }

        public bool Smb2Polarity
        {
            get { return Convert.ToBoolean(_SmbOutput.GetBits(10,1)); }
            set { if (HasSession) U2Write(_SmbOutput.Register, _SmbOutput.SetBits(10, 1, Convert.ToUInt64(value))); }
        }
        /// <summary>
        /// Goes straight to the register with no cache; the getter throws without a session while
        /// the setter is silently skipped.
        /// </summary>
        public ushort SmbDirection
        {
            get
            {
                if (HasSession)
                    return Convert.ToUInt16(U2Read((ushort)PlaybackRegs.SmbDirection));
                throw new Exception("Couldn't check SMB direction mask, no N5101A session.");
            }
            set
            {
                if (HasSession)
                {
                    U2Write((ushort)PlaybackRegs.SmbDirection, value);
                }
            }
        }
        #endregion

        #region Capture to DRAM

        /// <summary>
        /// Reuses BeginStreamFromU2, so a null result means there was no session.
        /// </summary>
        public IAsyncResult BeginUplink(ref StreamingBuffer buf, int offset, int count)
        {
            return BeginStreamFromU2(ref buf, offset, count);
        }

        public void EndUplink(IAsyncResult result)
        {
            EndStreamFromU2(result);
        }

        /// <summary>
        /// Always reports 0x100000, which PrepareDirectStreamToRam uses as the RAM size; the setter
        /// stores the same constant whatever value is given.
        /// </summary>
        public uint DRAMSize64
        {
            get { return 0x100000; }
            set { _DramSize = 0x100000; }
        }
        /// <summary>
        /// Sets up DRAM capture in a fixed order: size and source select, everything disabled,
        /// trigger counts and trigger settings, a reset of each subsystem, then DRAM write and read
        /// enabled and PVD routed to Capture. The source itself stays disabled; EnableCaptureSource
        /// turns it on.
        /// </summary>
        public void PrepareDirectStreamToRam(long Length)
        {
            U2Write((ushort)CaptureRegs.RAMsize, DRAMSize64);
            // The threshold is half the RAM size, 0x80000 or 524,288.
            U2Write((ushort)CaptureRegs.FIFOThreashhold, DRAMSize64 / 2);
            U2Write((ushort)CaptureRegs.Sel_SnotD, 0x02);
            U2Write((ushort)CaptureRegs.Source_Enable, 0);
            U2Write((ushort)CaptureRegs.DRAM_En_Write, 0);
            U2Write((ushort)CaptureRegs.DRAM_En_Read, 0);

            ulong SampleCount = Convert.ToUInt64(Length);
            ulong PrecedingRam = 0;
            // The post-trigger count is the sample count plus 2 * 1024 * 1024, so 1000 samples
            // gives 2,098,152; the pre-trigger count is 0.
            U2Write((ushort)CaptureRegs.DRAM_Pos_Trig_Count, SampleCount + (1024 * 1024) * 2);
            U2Write((ushort)CaptureRegs.DRAM_Pre_Trig_Count, PrecedingRam);

            U2Write((ushort)CaptureRegs.TriggerSelect, 4);
            U2Write((ushort)CaptureRegs.TriggerHoldOff, 0);
            U2Write((ushort)CaptureRegs.TrigCompData, 0);

            U2Write((ushort)CaptureRegs.ResetSubSystems, (ulong)ResetSignals.DRAM);
            U2Write((ushort)CaptureRegs.ResetSubSystems, (ulong)ResetSignals.TriggerA);
            U2Write((ushort)CaptureRegs.ResetSubSystems, (ulong)ResetSignals.TriggerB);
            // The 10 ms pause after the last reset comes before DRAM write and read are enabled.
            U2Write((ushort)CaptureRegs.ResetSubSystems, (ulong)ResetSignals.PCI_FIFO); System.Threading.Thread.Sleep(10);
            U2Write((ushort)CaptureRegs.DRAM_En_Write, 0x01);
            U2Write((ushort)CaptureRegs.DRAM_En_Read, 0x01);
            PvdControl = PVD_Mask.Capture;
        }

        /// <summary>
        /// Cached last state; it starts false, so setting false first touches no register.
        /// </summary>
        private Boolean _capSrcState;
        public bool EnableCaptureSource
        {
            set
            {
            // Only a change of state reaches hardware. The source is disabled and given 1 ms, the
            // four subsystems are reset, and only then is the source enabled, so an enabled source
            // never runs across the resets.
            if ((value != _capSrcState))
            {
                _capSrcState = value;
                U2Write((ushort)CaptureRegs.Source_Enable, 0x00);
                System.Threading.Thread.Sleep(1);
                if (value == false)
                {
                    U2Write((ushort)CaptureRegs.Source_Enable, Convert.ToUInt16(value));
                }
                U2Write((ushort)CaptureRegs.ResetSubSystems, (ulong)ResetSignals.DRAM);
                U2Write((ushort)CaptureRegs.ResetSubSystems, (ulong)ResetSignals.TriggerA);
                U2Write((ushort)CaptureRegs.ResetSubSystems, (ulong)ResetSignals.TriggerB);
                U2Write((ushort)CaptureRegs.ResetSubSystems, (ulong)ResetSignals.PCI_FIFO);
                if (value == true)
                {
                    U2Write((ushort)CaptureRegs.Source_Enable, Convert.ToUInt16(value));
                }
            }
            }
        }

        /// <summary>
        /// Read straight from the session signal, with no HasSession check.
        /// </summary>
        public bool FIFODataAvail
        {
            get
            {
                return _Session.AppSignal0FromU2;
            }
        }

        /// <summary>
        /// Byte masks used to swap the two bytes of the CM trigger pattern.
        /// </summary>
        private int HIGHER_BYTE_MASK = 0xFF00;
        private int LOWER_BYTE_MASK = 0x00FF;
        /// <summary>
        /// Reads the capture FIFO state fresh; when bit 32 is set the low 32 bits are returned,
        /// otherwise 0, so 0x1_0000_0400 gives 0x400 (1024) and 0x0_0000_0400 gives 0.
        /// </summary>
        public ulong ValidSamplesBeforeOverflow
        {
            get
            {
                ulong bitmask = 0x0000000100000000;
                ulong word64;
                ulong validSamples = 0x00000000;
                word64 = U2Read((ushort)CaptureRegs.SRAM_FIFO_State);
                if ((word64 & bitmask) != 0)
                {
                    validSamples = (word64 & 0x00000000FFFFFFFF);
                }
                return validSamples;
            }
        }

        private ulong PostTriggerCount(ulong Length64)
        {
            return Length64;
        }

        /// <summary>
        /// Bit 0 of the cached link rate word: 0 means Two and any other value Four; the setter
        /// goes through CpriWrite, which handles the GPIO path.
        /// </summary>
        public OverSamplingRatio OverSamplingRatio
        {
            get
            {
                ushort val = (ushort)_linkRate.GetBits(0, 1);
                if (val == 0x0000)
                    return OverSamplingRatio.Two;
                else
                    return OverSamplingRatio.Four;
            }
            set
            {
                if (value == OverSamplingRatio.Two)
                    CpriWrite(_linkRate.Register, _linkRate.SetBits(0, 1, 0x00));
                else
                    CpriWrite(_linkRate.Register, _linkRate.SetBits(0, 1, 0x01));
            }
        }

        #endregion

        #region Demod Controller Functions.
        /// <summary>
        /// Inverse memory address of the scrambing code for
        /// injection of the scrambling code. Only used in injection
        /// mode where the user wants to inject both the waveform
        /// and the scrambling code
        /// </summary>
        public void InitScramblingCode(ulong[] scrambingCode)
        {
            // Selects the scrambling-code write cycle and routes stream input to Demod before the
            // words are streamed; the select returns to Idle afterwards, but stream input is left
            // on Demod.
            DemodInitSelect = DemodInitFuncSelect.WriteScramblingCode;
            StreamInput = PVD_Mask.Demod;
            _Session.StreamToU2(scrambingCode);
            DemodInitSelect = DemodInitFuncSelect.Idle;
        }

        /// <summary>
        /// Same sequence as InitScramblingCode with the pilot-bit write cycle selected.
        /// </summary>
        public void InitPilotBits(ulong[] pilotBits)
        {
            DemodInitSelect = DemodInitFuncSelect.WritePilotBits;
            StreamInput = PVD_Mask.Demod;
            _Session.StreamToU2(pilotBits);
            DemodInitSelect = DemodInitFuncSelect.Idle;
        }

        /// <summary>
        /// Start the Demodulaton 
        /// </summary>
        public void StartDemod()
        {
            // Routes PVD, stream output and aux input to Demod, then pulses AppSignal0 low, high,
            // low so a rising edge is seen whatever the line's earlier level.
            PvdControl = PVD_Mask.Demod;
            StreamOutput = PVD_Mask.Demod;
            AuxInControl = PVD_Mask.Demod;
            _Session.AppSignal0ToU2 = false;
            _Session.AppSignal0ToU2 = true;
            _Session.AppSignal0ToU2 = false;
        }

        public void StopDemod()
        {
            // Routes PVD to Demod and pulses AppSignal1, the same line StartPlayback pulses.
            PvdControl = PVD_Mask.Demod;
            _Session.AppSignal1ToU2 = false;
            _Session.AppSignal1ToU2 = true;
            _Session.AppSignal1ToU2 = false;
        }

        /// <summary>
        /// PVD mask for streaming output
        /// </summary>
        public PVD_Mask StreamOutput
        {
            // _DemodControl holds six 2-bit routing fields: PVD control bits 0-1, stream input
            // 2-3, stream output 4-5, aux input 6-7, aux output 8-9 and SMB 10-11. Each setter
            // writes the whole cached register with one field changed, so the other fields go out
            // with their cached values, and the getters read only the cache.
            get
            {
                return (PVD_Mask)_DemodControl.GetBits(4, 2);
            }
            set
            {
                U2Write(_DemodControl.Register, _DemodControl.SetBits(4, 2, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// PVD mask for playback or capture
        /// </summary>
        public PVD_Mask PvdControl
        {
            get
            {
                // Read from the cache, so the value saved by StartPlayback and StopPlayback is the
                // last one written through these setters or primed by InitializeBoard.
                return (PVD_Mask)_DemodControl.GetBits(0, 2);
            }
            set
            {
                U2Write(_DemodControl.Register, _DemodControl.SetBits(0, 2, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// PVD mask for streaming input
        /// </summary>
        public PVD_Mask StreamInput
        {
            get
            {
                return (PVD_Mask)_DemodControl.GetBits(2, 2);
            }
            set
            {
                U2Write(_DemodControl.Register, _DemodControl.SetBits(2, 2, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// PVD mask for Aux input
        /// </summary>
        public PVD_Mask AuxInControl
        {
            get
            {
                return (PVD_Mask)_DemodControl.GetBits(6, 2);
            }
            set
            {
                U2Write(_DemodControl.Register, _DemodControl.SetBits(6, 2, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// PVD mask for Aux output
        /// </summary>
        public PVD_Mask AuxOutControl
        {
            get
            {
                return (PVD_Mask)_DemodControl.GetBits(8, 2);
            }
            set
            {
                U2Write(_DemodControl.Register, _DemodControl.SetBits(8, 2, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// PVD mask for SMB input
        /// </summary>
        public PVD_Mask SmbControl
        {
            get
            {
                return (PVD_Mask)_DemodControl.GetBits(10, 2);
            }
            set
            {
                U2Write(_DemodControl.Register, _DemodControl.SetBits(10, 2, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// 64 bit mask for GPIO input control, input from a GPIO pin might be restured for registration
        /// </summary>
        public ulong DemodGpioControl
        {
            get
            {
                // Uses all 64 bits of the register; the getter returns the cached value, which
                // only this setter changes.
                return _DemodGpioControl.GetBits(0, 64);
            }
            set
            {
                U2Write(_DemodGpioControl.Register, _DemodGpioControl.SetBits(0, 64, value));
            }
        }

        /// <summary>
        /// 64 bit mask for SMB input control, input from a SMB might be restured for registration
        /// </summary>
        public ulong DemodSmbControl
        {
            get
            {
                return _DemodSmbControl.GetBits(0, 64);
            }
            set
            {
                U2Write(_DemodSmbControl.Register, _DemodSmbControl.SetBits(0, 64, value));
            }
        }
        /// <summary>
        /// Special input and output cycles.
        /// </summary>
        public DemodInitFuncSelect DemodInitSelect
        {
            get
            {
                // 4-bit cycle select; InitScramblingCode and InitPilotBits set a write cycle and
                // return it to Idle.
                return (DemodInitFuncSelect)_DemodInitSel.GetBits(0, 4);
            }
            set
            {
                U2Write(_DemodInitSel.Register, _DemodInitSel.SetBits(0, 4, (ulong)value));
            }
        }

        /// <summary>
        /// Scrambling code write and read address
        /// </summary>
        public uint ScrCodeWriteAddr
        {
            // Each of these address getters refreshes its map through Initialize(_Session) every
            // time, unlike the cached getters; the write address is the low 32 bits and the read
            // address the high 32 bits.
            get
            {
                _DemodScrCode.Initialize(_Session);
                return Convert.ToUInt32(_DemodScrCode.GetBits(0, 32));
            }
        }

        public uint ScrCodeReadAddr
        {
            get
            {
                _DemodScrCode.Initialize(_Session);
                return Convert.ToUInt32(_DemodScrCode.GetBits(32, 32));
            }
        }

        /// <summary>
        /// Pilot bits write and read address
        /// </summary>
        public uint PilotBitsWriteAddr
        {
            get
            {
                _DemodPilotBits.Initialize(_Session);
                return Convert.ToUInt32(_DemodPilotBits.GetBits(0, 32));
            }
        }

        public uint PilotBitsReadAddr
        {
            get
            {
                _DemodPilotBits.Initialize(_Session);
                return Convert.ToUInt32(_DemodPilotBits.GetBits(32, 32));
            }
        }
        /// <summary>
        /// Low 32 bit word of register 0x67, written in Demodulation setup#1,
        /// but contents locally stored in hardware.
        /// </summary>
        public ulong DemodReg103L
        {
            // Whole low or high 32-bit halves of demod setup register 1; the named fields below
            // are slices of the same cached value, so writing a half replaces every field inside
            // it.
            get
            {
                return _DemodParams1.GetBits(0, 32);
            }
            set
            {
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(0, 32, value));
            }
        }


        /// <summary>
        /// High 32 bit word of register 0x67, written in Demodulation setup#1,
        /// but contents locally stored in hardware.
        /// </summary>
        public ulong DemodReg103H
        {
            get
            {
                return _DemodParams1.GetBits(32, 32);
            }
            set
            {
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(32, 32, value));
            }
        }

        /// <summary>
        /// Determines the input source of the demodulaton
        /// </summary>
        public DemodInput DemodInputSelect
        {
            // Setup register 1 fields: input select bits 0-1, channel bit 2, OSR bit 3, input
            // width 4-6, output width 7-9, scrambling code select 10, pilot select 11, data
            // scaling 12-14, fractional delay disable 15, phase compensation disable 19, frame
            // accumulation 21-24 and external frame trigger 25.
            get
            {
                return (DemodInput)_DemodParams1.GetBits(0, 2);
            }
            set
            {
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(0, 2, (ulong)value));
            }
        }

        /// <summary>
        /// Selects the channel for frame procssing
        /// </summary>
        public DemodChannel DemodChannelSelect
        {
            get
            {
                return (DemodChannel)_DemodParams1.GetBits(2, 1);
            }
            set
            {
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(2, 1, (ulong)value));
            }
        }

        /// <summary>
        /// Selects the osr for frame procssing
        /// </summary>
        public DemodOsr DemodOsrSelect
        {
            get
            {
                return (DemodOsr)_DemodParams1.GetBits(3, 1);
            }
            set
            {
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(3, 1, (ulong)value));
            }
        }

        /// <summary>
        /// Selects demod input I and Q width.
        /// </summary>
        public DemodInputWidthEnum DemodInputWidth
        {
            get
            {
                return (DemodInputWidthEnum)_DemodParams1.GetBits(4, 3);
            }
            set
            {
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(4, 3, (ulong)value));
            }
        }

        /// <summary>
        /// Selects demod output I and Q width.
        /// </summary>
        public DemodOutputWidthEnum DemodOutputWidth
        {
            // Read-only here; the output width bits can change only through DemodReg103L.
            get
            {
                return (DemodOutputWidthEnum)_DemodParams1.GetBits(7, 3);
            }
        }
        /// <summary>
        /// Selects demod Scramling Code selection.
        /// </summary>
        public DemodCodeSelect DemodScrambleCodeSelect
        {
            get
            {
                return (DemodCodeSelect)_DemodParams1.GetBits(10, 1);
            }
            set
            {
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(10, 1, (ulong)value));
            }
        }

        /// <summary>
        /// Selects demod pilot bits selection.
        /// </summary>
        public DemodCodeSelect DemodPilotBitSelect
        {
            get
            {
                return (DemodCodeSelect)_DemodParams1.GetBits(11, 1);
            }
            set
            {
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(11, 1, (ulong)value));
            }
        }

        /// <summary>
        /// how many MSBs are stored in DRAM.
        /// </summary>
        public int DemodDataScaling
        {
            get
            {
                return (int)_DemodParams1.GetBits(12, 3);
            }
            set
            {
                // The field is 3 bits wide, so only 0 to 7 are accepted; anything else throws
                // before a register is written.
                if (value < 0 || value > 7)
                {
                    throw new Exception("Demod Data Scaling is only 3 bits, but be set between 0-7");
                }
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(12, 3, (ulong)value));
            }
        }

        /// <summary>
        /// enable and disable fractional delay.
        /// </summary>
        public bool DemodDisableFractionalDelay
        {
            get
            {
                return Convert.ToBoolean(_DemodParams1.GetBits(15, 1));
            }
            set
            {
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(15, 1, Convert.ToUInt64(value)));
            }
        }
        /// <summary>
        /// enable and disable phase compensation.
        /// </summary>
        public bool DemodDisablePhaseCompensation
        {
            get
            {
                return Convert.ToBoolean(_DemodParams1.GetBits(19, 1));
            }
            set
            {
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(19, 1, Convert.ToUInt64(value)));
            }
        }
        /// <summary>
        /// how many frames for frame sync
        /// </summary>
        public uint DemodFrameAccumulationForSync
        {
            get
            {
                return Convert.ToUInt32(_DemodParams1.GetBits(21, 4));
            }
            set
            {
                // 4-bit field at bits 21-24, so values 0 to 15 fit.
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(21, 4, Convert.ToUInt64(value)));
            }
        }
        /// <summary>
        /// whether enable external frame trigger or not
        /// </summary>
        public bool DemodExternalFrameTrigger
        {
            get
            {
                return Convert.ToBoolean(_DemodParams1.GetBits(25, 1));
            }
            set
            {
                U2Write(_DemodParams1.Register, _DemodParams1.SetBits(25, 1, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// Low 32 bit word of register 0x68, written in Demodulation setup#2,
        /// but contents locally stored in hardware.
        /// </summary>
        public ulong DemodReg104L
        {
            get
            {
                // Setup register 2 holds the output buffer size in bits 0-19 and the status
                // threshold in bits 32-51, each 20 bits wide, so up to 1,048,575; these halves
                // cover both fields.
                return _DemodParams2.GetBits(0, 32);
            }
            set
            {
                U2Write(_DemodParams2.Register, _DemodParams2.SetBits(0, 32, value));
            }
        }


        /// <summary>
        /// High 32 bit word of register 0x68, written in Demodulation setup#2,
        /// but contents locally stored in hardware.
        /// </summary>
        public ulong DemodReg104H
        {
            get
            {
                return _DemodParams2.GetBits(32, 32);
            }
            set
            {
                U2Write(_DemodParams2.Register, _DemodParams2.SetBits(32, 32, value));
            }
        }

        /// <summary>
        /// size of the part of output that the FGPA self-purges
        /// </summary>
        public uint DemodOutputBufferSize
        {
            get
            {
                return Convert.ToUInt32(_DemodParams2.GetBits(0, 20));
            }
            set
            {
                U2Write(_DemodParams2.Register, _DemodParams2.SetBits(0, 20, value));
            }
        }

        /// <summary>
        /// output buffer usage threshold for buffer status
        /// </summary>
        public uint DemodOutputBufferStatusThreshold
        {
            get
            {
                return Convert.ToUInt32(_DemodParams2.GetBits(32, 20));
            }
            set
            {
                U2Write(_DemodParams2.Register, _DemodParams2.SetBits(32, 20, value));
            }
        }

        /// <summary>
        /// Low 32 bit word of register 0x69, written in Demodulation setup#3,
        /// but contents locally stored in hardware.
        /// </summary>
        public ulong DemodReg105L
        {
            get
            {
                // Test select in bits 0-7 and the injected test word in bits 32-63 of the same
                // cached value, which these halves replace whole.
                return _DemodTestMode.GetBits(0, 32);
            }
            set
            {
                U2Write(_DemodTestMode.Register, _DemodTestMode.SetBits(0, 32, value));
            }
        }

        /// <summary>
        /// High 32 bit word of register 0x69, written in Demodulation setup#3,
        /// but contents locally stored in hardware.
        /// </summary>
        public ulong DemodReg105H
        {
            get
            {
                return _DemodTestMode.GetBits(32, 32);
            }
            set
            {
                U2Write(_DemodTestMode.Register, _DemodTestMode.SetBits(32, 32, value));
            }
        }

        /// <summary>
        /// eight selects possible test inputs
        /// </summary>
        public DemodTestSelect DemodTestMode
        {
            get
            {
                return (DemodTestSelect)_DemodTestMode.GetBits(0, 8);
            }
            set
            {
                U2Write(_DemodTestMode.Register, _DemodTestMode.SetBits(0, 8, (ulong)value));
            }
        }

        /// <summary>
        /// word that may be injected at the start of the Demodulation algorithm
        /// </summary>
        public uint DemodTestModeData
        {
            get
            {
                return (uint)_DemodTestMode.GetBits(32, 32);
            }
            set
            {
                U2Write(_DemodTestMode.Register, _DemodTestMode.SetBits(32, 32, value));
            }
        }

        public uint DemodInputReadAddr
        {
            get
            {
                // Refreshed on each read; the read address is the low 32 bits and the write
                // address the high 32 bits, the reverse of the scrambling code layout.
                _DemodInputAddr.Initialize(_Session);
                return Convert.ToUInt32(_DemodInputAddr.GetBits(0, 32));
            }

        }

        public uint DemodInputWriteAddr
        {
            get
            {
                _DemodInputAddr.Initialize(_Session);
                return Convert.ToUInt32(_DemodInputAddr.GetBits(32, 32));
            }
        }

        public uint[] DemodOutputReadWriteAddr
        {
            get
            {
                // Element 0 is bits 0-31 and element 1 bits 32-63 of the refreshed register value.
                uint[] rwAddr = new uint[2];
                _DemodOutputAddr.Initialize(_Session);
                U2Read(_DemodOutputAddr.Register);
                rwAddr[0] = (uint)_DemodOutputAddr.GetBits(0, 32);
                rwAddr[1] = (uint)_DemodOutputAddr.GetBits(32, 32);
                return rwAddr;
            }
        }
        /// <summary>
        /// How many frames are waiting to be DemodNumFramesReadyInput
        /// </summary>
        public int DemodNumFramesReadyInput
        {
            get
            {
                // Frames waiting at the input are in the low 32 bits and at the output in the high
                // 32 bits; Convert.ToInt32 throws OverflowException for a count above
                // int.MaxValue.
                _DemodNumFrames.Initialize(_Session);
                return Convert.ToInt32(_DemodNumFrames.GetBits(0, 32));
            }
        }

        /// <summary>
        /// How many frames are waiting to be DemodNumFramesReadyOutput
        /// </summary>
        public int DemodNumFramesReadyOutput
        {
            get
            {
                _DemodNumFrames.Initialize(_Session);
                return Convert.ToInt32(_DemodNumFrames.GetBits(32, 32));
            }
        }

        /// <summary>
        /// Where is the sample with max code correlation
        /// </summary>
        public uint DemodAcquMaxLocation
        {
            get
            {
                // Location in the low half and peak value in the high half of the code acquisition
                // register, refreshed on each read.
                _DemodCodeAcq.Initialize(_Session);
                return Convert.ToUInt32(_DemodCodeAcq.GetBits(0, 32));
            }
        }

        /// <summary>
        /// Max correlation value
        /// </summary>
        public uint DemodAcquMaxValue
        {
            get
            {
                _DemodCodeAcq.Initialize(_Session);
                return Convert.ToUInt32(_DemodCodeAcq.GetBits(32, 32));
            }
        }

        /// <summary>
        /// Errors and symbols from plot BER.
        /// </summary>
        public uint[] DemodPilotBer
        {
            get
            {
                // Element 0 comes from bits 0-31 and element 1 from bits 32-63 of the refreshed
                // value.
                _DemodPilotBer.Initialize(_Session);
                uint[] berTotal = new uint[2];
                berTotal[0] = Convert.ToUInt32(_DemodPilotBer.GetBits(0, 32));
                berTotal[1] = Convert.ToUInt32(_DemodPilotBer.GetBits(32, 32));
                return berTotal;
            }
        }

        /// <summary>
        /// How much reference was compensation
        /// </summary>
        public uint DemodDllRefIn
        {
            get
            {
                // DLL reference in the low half and gain in the high half of the same refreshed
                // register.
                _DemodDllRef.Initialize(_Session);
                return Convert.ToUInt32(_DemodDllRef.GetBits(0, 32));
            }
        }

        /// <summary>
        /// DemodDllGain
        /// </summary>
        public uint DemodDllGain
        {
            get
            {
                _DemodDllRef.Initialize(_Session);
                return Convert.ToUInt32(_DemodDllRef.GetBits(32, 32));
            }
        }

        /// <summary>
        /// How many frames are waiting to be DemodDllTauFrac
        /// </summary>
        public uint DemodDllTauFrac
        {
            get
            {
                // Fractional tau in the low half and integer tau in the high half of the same
                // refreshed register.
                _DemodDllTau.Initialize(_Session);
                return Convert.ToUInt32(_DemodDllTau.GetBits(0, 32));
            }
        }

        /// <summary>
        /// How many frames are waiting to be DemodDllTauInt
        /// </summary>
        public uint DemodDllTauInt
        {
            get
            {
                _DemodDllTau.Initialize(_Session);
                return Convert.ToUInt32(_DemodDllTau.GetBits(32, 32));
            }
        }
        /// <summary>
        /// 0-not valid; 1-0%; 2-50%; 3-75%; 4-not valid, 5-not valid, 6-not valid, 7-100%
        /// </summary>
        public int DemodInputBufferUsagePercentage
        {
            get
            {
                // Maps the 3-bit field in bits 0-2: 0 gives 0, 1 gives 50, 3 gives 75, 7 gives
                // 100, and every other pattern -1, so callers must treat -1 as not valid.
                int ret = -1;
                _DemodErrorReport.Initialize(_Session);

                ulong status = _DemodErrorReport.GetBits(0, 3);
                switch (status)
                {
                    case 0:
                        ret = 0;
                        break;
                    case 1:
                        ret = 50;
                        break;
                    case 3:
                        ret = 75;
                        break;
                    case 7:
                        ret = 100;
                        break;
                    default:
                        ret = -1;
                        break;
                }
                return ret; 
            }
        }

        /// <summary>
        /// 0-not valid; 1-0%; 2-50%; 3-75%; 4-not valid, 5-not valid, 6-not valid, 7-100%
        /// </summary>
        public int DemodOutputBufferUsagePercentage
        {
            get
            {
                int ret = -1;
                _DemodErrorReport.Initialize(_Session);

                // Same mapping applied to bits 3-5 of the refreshed error report.
                ulong status = _DemodErrorReport.GetBits(3, 3);
                switch (status)
                {
                    case 0:
                        ret = 0;
                        break;
                    case 1:
                        ret = 50;
                        break;
                    case 3:
                        ret = 75;
                        break;
                    case 7:
                        ret = 100;
                        break;
                    default:
                        ret = -1;
                        break;
                }
                return ret; 
            }
        }

        /// <summary>
        /// in procent
        /// </summary>
        public double DemodErrorReportPilotBer
        {
            get
            {
                double ret = -1.0;
                _DemodErrorReport.Initialize(_Session);
                // 4-bit field at bits 6-9: 0, 1, 3, 7 and 15 give 0, 3.125, 6.25, 12.5 and 25
                // percent; any other pattern gives -1.
                ulong ber = _DemodErrorReport.GetBits(6, 4);
                switch (ber)
                {
                    case 0:
                        ret = 0;
                        break;
                    case 1:
                        ret = 3.125;
                        break;
                    case 3:
                        ret = 6.25;
                        break;
                    case 7:
                        ret = 12.5;
                        break;
                    case 0xF:
                        ret = 25;
                        break;
                    default:
                        ret = -1;
                        break;
                }
                return ret;
            }
        }

        /// <summary>
        /// Each reset pulses one bit of _DemodResets 0, 1, 0 in three whole-register writes: bit 3
        /// here, bit 2 for the parameters and bit 1 for the pilot raw BER.
        /// </summary>
        public void DemodResetErrorReport()
        {
            U2Write(_DemodResets.Register, _DemodResets.SetBits(3, 1, 0x00));
            U2Write(_DemodResets.Register, _DemodResets.SetBits(3, 1, 0x01));
            U2Write(_DemodResets.Register, _DemodResets.SetBits(3, 1, 0x00));
        }

        public void DemodResetParameters()
        {
            U2Write(_DemodResets.Register, _DemodResets.SetBits(2, 1, 0x00));
            U2Write(_DemodResets.Register, _DemodResets.SetBits(2, 1, 0x01));
            U2Write(_DemodResets.Register, _DemodResets.SetBits(2, 1, 0x00));
        }

        public void DemodResetPilotRawBER()
        {
            U2Write(_DemodResets.Register, _DemodResets.SetBits(1, 1, 0x00));
            U2Write(_DemodResets.Register, _DemodResets.SetBits(1, 1, 0x01));
            U2Write(_DemodResets.Register, _DemodResets.SetBits(1, 1, 0x00));
        }

        #endregion

        #region CM Downlink

        /// <summary>
        /// This method starts the CM downlink sequence.
        /// </summary>
        public void StartCmSend()
        {
            // CM_TX_MUX 1 starts sending; StartCmCaptureOnly writes 2, and PreCmDownlink and
            // PostCmUplink write 0.
            U2Write((ushort)CmRegs.CM_TX_MUX, 0x01);
        }

        /// <summary>
        /// (offline only) This method starts the control channel data capture.
        /// </summary>
        public void StartCmCaptureOnly()
        {
            U2Write((ushort)CmRegs.CM_TX_MUX, 0x02);
        }

        /// <summary>
        /// Streams a buffer to U2; a null handle means there was no session.
        /// </summary>
        public IAsyncResult BeginCmDownlink(ref StreamingBuffer buf, int offset, int count)
        {
            return BeginStreamToU2(ref buf, offset, count);
        }

        /// <summary>
        /// Logs to the console and rethrows the original exception unchanged.
        /// </summary>
        public void EndCmDownlink(IAsyncResult result)
        {
            try
            {
                EndStreamToU2(result);
            }
            catch (Exception)
            {
                Console.WriteLine("end stream to failed");
                throw;
            }
        }

        /// <summary>
        /// With the GPIO path on, clears the TX mux and sets HG mode 4 before streaming;
        /// PostCmDownlink returns the mode to 0. The mux stays at 0 until StartCmSend.
        /// </summary>
        public void PreCmDownlink()
        {
            GpioEnable = true;
            U2Write((ushort)CmRegs.CM_TX_MUX, 0x00);
            U2Write((ushort)CmRegs.HG_MODE_SEL, 0x4);
            GpioEnable = false;
        }

        public void PostCmDownlink()
        {
            GpioEnable = true;
            U2Write((ushort)CmRegs.HG_MODE_SEL, 0x0);
            GpioEnable = false;
        }

        /// <summary>
        /// This method assert/de-assert the CM FIFO reset
        /// </summary>
        public void ResetCm()
        {
            // Holds CM_TX_RESET at 1 for 10 ms before releasing it.
            U2Write((ushort)CmRegs.CM_TX_RESET, 0x01);
            System.Threading.Thread.Sleep(10);
            U2Write((ushort)CmRegs.CM_TX_RESET, 0x00);
        }

        #endregion

        #region CM Uplink

        public IAsyncResult BeginCmUplink(ref StreamingBuffer buf, int offset, int count)
        {
            return BeginStreamFromU2(ref buf, offset, count);
        }

        /// <summary>
        /// Any exception from ending the stream is swallowed, so a cancelled or failed uplink ends
        /// silently.
        /// </summary>
        public void EndCmUplink(IAsyncResult result)
        {
            try
            {
                EndStreamFromU2(result);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Calls the session directly, with no HasSession check.
        /// </summary>
        public void CancelCmUplink(IAsyncResult iasr)
        {
            _Session.CancelStreamFromU2(iasr);
        }

        /// <summary>
        /// Register 0x54 is read and written directly, with no cache and no GPIO switching.
        /// </summary>
        public ulong CmUplinkSize
        {
          get 
          { 
            return U2Read(0x54); 
          }
          set 
          { 
            U2Write(0x54, value); 
          }
        }

        /// <summary>
        /// This property controls the CM uplink triggering mode.
        /// </summary>
        public CmUplinkTriggerMode CmTriggerMode
        {
            // Trigger mode is bit 0 and uplink on/off bit 1 of _cmRxControl.
            get
            {
                return (CmUplinkTriggerMode)_cmRxControl.GetBits(0, 1);
            }
            set
            {
                U2Write(_cmRxControl.Register, _cmRxControl.SetBits(0, 1, (ulong)value));
            }
        }


        /// <summary>
        /// This property controls the on/off mode of the CM uplink.
        /// </summary>
        public bool CmUplinkState
        {
            get
            {
                return Convert.ToBoolean(_cmRxControl.GetBits(1, 1));
            }
            set
            {
                U2Write(_cmRxControl.Register, _cmRxControl.SetBits(1, 1, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// This property controls the control channel uplink trigger pattern.
        /// </summary>
        public ushort CmUplinkTriggerPattern
        {
            get
            {
                // The getter reads through CpriRead; at any rate other than R614_4 the two bytes
                // are swapped, so 0x1234 comes back as 0x3412, and the setter applies the same
                // swap before writing.
                int v = Convert.ToUInt16(CpriRead((ushort)CmRegs.RX_TRIG_PATTERN));
                if (LinkRate != Rate.R614_4)
                    v = ((v & HIGHER_BYTE_MASK) >> 8) + ((v & LOWER_BYTE_MASK) << 8);
                return (ushort)v;
            }
            set
            {
                int v;

                if (LinkRate != Rate.R614_4)
                {
                    int higherByte = (value & HIGHER_BYTE_MASK) >> 8;
                    int lowerByte = (value & LOWER_BYTE_MASK) << 8;
                    v = higherByte + lowerByte;
                }
                else
                    v = value;

                // Written with plain U2Write, so the caller must have the GPIO path on, as
                // PreCmUplink does.
                U2Write((ushort)CmRegs.RX_TRIG_PATTERN, (ulong)v);
            }
        }

        /// <summary>
        /// Turns GPIO on and leaves it on; PostCmUplink is what turns it off. Resets the receive
        /// counter, sets trigger mode and, after 10 ms, the pattern, enables uplink streaming,
        /// waits 10 ms and switches 0x8787 and HG mode to 5.
        /// </summary>
        public void PreCmUplink(CmUplinkTriggerMode trigMode, ushort trigPattern)
        {
            GpioEnable = true;
            ResetCmReceiveCounter();
            CmTriggerMode = trigMode; // enable trigger if in trigger mode
            System.Threading.Thread.Sleep(10);
            // set the pattern
            CmUplinkTriggerPattern = trigPattern;
            // turn on streaming mode
            CmUplinkState = true;
            System.Threading.Thread.Sleep(10);
            U2Write(0x8787, 0x05);
            U2Write((ushort)CmRegs.HG_MODE_SEL, 0x05);
        }

        /// <summary>
        /// Undoes PreCmUplink: HG mode and 0x8787 to 0, TX mux to 0, uplink off, GPIO off, then a
        /// CM TX reset.
        /// </summary>
        public void PostCmUplink()
        {
            GpioEnable = true;
            U2Write((ushort)CmRegs.HG_MODE_SEL, 0x0);
            U2Write(0x8787, 0x0);
            U2Write((ushort)CmRegs.CM_TX_MUX, 0x0);
            CmUplinkState = false;
            GpioEnable = false;
            ResetCm();
        }
        /// <summary>
        /// This method resets the CM receive data counter.
        /// </summary>
        private void ResetCmReceiveCounter()
        {
            // Pulses bit 7 of the CPRI reset register 1 then 0 with plain U2Write, relying on the
            // GPIO path already being on.
            U2Write(_xCpriReset.Register, _xCpriReset.SetBits(0x07, 1, 0x1));
            U2Write(_xCpriReset.Register, _xCpriReset.SetBits(0x07, 1, 0x0));
        }

        /// <summary>
        /// This property controls the CM protocol verion to be transmitted.
        /// </summary>
        public ushort CmProtocolVersion
        {
            get
            {
                return (ushort)_cmVersion.GetBits(0, 8);
            }
            set
            {
                // 8-bit protocol version field, written through CpriWrite.
                CpriWrite(_cmVersion.Register, _cmVersion.SetBits(0, 8, value));
            }
        }

        #endregion

        #region Transmitter Status and Link Control Methods

        /// <summary>
        /// Starts an asynchronous register read (0x2F)
        /// </summary>
        public IAsyncResult BeginStatus()
        {
            // Returns null with no session; EndStatus then returns 0 without a session and throws
            // for a null handle when one exists.
            return BeginReadRegister((ushort)PlaybackRegs.DramStatus);
        }

        /// <summary>
        /// End an asynchronous register read (0x2F)
        /// </summary>
        public ulong EndStatus(IAsyncResult result)
        {
            return EndReadRegister(result);
        }

        /// <summary>
        /// Starts an asynchronous register read (0x71)
        /// </summary>
        public IAsyncResult BeginBerDataAvail()
        {
            return BeginReadRegister(_DemodErrorReport.Register);
        }

        /// <summary>
        /// End an asynchronous register read (0x71)
        /// </summary>
        public ulong EndBerDataAvail(IAsyncResult iasr)
        {
            return EndReadRegister(iasr);
        }

        /// <summary>
        /// This property controls the over-flow alarm state.
        /// </summary>
        public bool OverflowError
        {
            // Plain field access; only LinkStatus and StopPlayback change it besides this setter.
            get
            {
                return _overflowError;
            }
            set
            {
                _overflowError = value;
            }
        }

        /// <summary>
        /// Refreshes the cached status maps in one pass under lock(this): GPIO on, nine register
        /// reads into the maps and the overflow flag, GPIO off. Each step is skipped when its Begin
        /// call returns null for lack of a session. Unlike CpriRead it switches GPIO without the 10
        /// ms waits. The status getters below only read what this method last stored.
        /// </summary>
        public void LinkStatus()
        {
            IAsyncResult iasr;
            lock (this)
            {
                iasr = null;

                iasr = BeginWriteRegister((ushort)Misc.CPLD_GPIO_EN, Convert.ToUInt64(true));
                if (iasr != null)
                    EndWriteRegister(iasr);

                iasr = BeginReadRegister(_linkBfnTx.Register);
                if (iasr != null)
                    _linkBfnTx.Value = EndReadRegister(iasr);

                iasr = BeginReadRegister(_linkBfnRx.Register);
                if (iasr != null)
                    _linkBfnRx.Value = EndReadRegister(iasr);

                iasr = BeginReadRegister(_linkHfn.Register);
                if (iasr != null)
                    _linkHfn.Value = EndReadRegister(iasr);

                iasr = BeginReadRegister(_rxSub2W2.Register);
                if (iasr != null)
                    _rxSub2W2.Value = EndReadRegister(iasr);

                iasr = BeginReadRegister(_hdlcRate.Register);
                if (iasr != null)
                    _hdlcRate.Value = EndReadRegister(iasr);

                iasr = BeginReadRegister((ushort)CaptureRegs.SRAM_FIFO_State);
                // Only bit 32 of the FIFO state is kept, as the overflow flag.
                if (iasr != null)
                    _overflowError = ((EndReadRegister(iasr) & 0x0000000100000000) != 0);

                iasr = BeginReadRegister(_latchedStatus.Register);
                if (iasr != null)
                    _latchedStatus.Value = EndReadRegister(iasr);

                // Both serdes status maps use register 0xB1, so one read fills both caches.
                iasr = BeginReadRegister(_serdes2Status.Register);
                if (iasr != null)
                    _serdes1Status.Value = _serdes2Status.Value = EndReadRegister(iasr);

                iasr = BeginReadRegister(_alarmStatus.Register);
                if (iasr != null)
                    _alarmStatus.Value = EndReadRegister(iasr);

                iasr = BeginWriteRegister((ushort)Misc.CPLD_GPIO_EN, Convert.ToUInt64(false));
                if (iasr != null)
                    EndWriteRegister(iasr);
            }
            return;
        }

        /// <summary>
        /// This property controls whether the radio port is now in receive mode.
        /// </summary>
        public bool IsRec
        {
            // Bit 6 of the cached link rate word.
            get
            {
                return Convert.ToBoolean(_linkRate.GetBits(0x06, 1));
            }
            set
            {
                // Receive mode pulses bit 1 of the CPRI reset register for 10 ms, then writes a
                // fixed register set chosen by the SERDES type held by the reference clock
                // control, and finally resets the link through LinkReset = true.
                if (value == true)
                {
                    ExternalCpriBitFileLoad();
                    GpioEnable = true;

                    U2Write(_xCpriReset.Register, 0x02);
                    System.Threading.Thread.Sleep(10);
                    U2Write(_xCpriReset.Register, 0x00);

                    // SERDES_1 disables its own control and sets Serdes2 to 0x25; otherwise
                    // Serdes2 is disabled, Serdes1 gets 0x0438, and four MDIO registers are
                    // programmed, 0xD002 with the word from ClockSetup.
                    if (_referenceClockControl.Serdes == SerdesType.SERDES_1)
                    {
                        U2Write(_serdes1Control.Register, 0x0L);
                        U2Write(_linkRate.Register, 0x01D4);
                        U2Write(_linkWidth.Register, 0x1000);
                        U2Write((ushort)PlaybackRegs.EndingPower, 0x0);
                        U2Write(_serdes2Control.Register, 0x25);
                        U2Write((ushort)PlaybackRegs.MarkerSelect, 0x77773210);
                    }
                    else
                    {
                        U2Write(_serdes2Control.Register, 0x0L);
                        U2Write(_linkRate.Register, 0x01D0);
                        U2Write(_linkWidth.Register, 0x1000);
                        U2Write((ushort)PlaybackRegs.EndingPower, 0x0);
                        U2Write(_serdes1Control.Register, 0x0438);
                        U2Write((ushort)PlaybackRegs.MarkerSelect, 0x77773210);

                        PMCS_write(0xD002, _d002_val); // x4 bonding, x16 bonding is the value too
                        PMCS_write(0xD003, 0x00);
                        PMCS_write(0xD004, 0x01);
                        PMCS_write(0xD005, 0x00); 
                    }
                    // LinkReset = true reroutes the PVD fields and asserts bits 4 and 1 of the
                    // reset register; only LinkReset = false releases them.
                    LinkReset = true;

                    GpioEnable = false;
                }
                else
                {
                    // Transmit mode writes a fixed register set with the GPIO path on and makes no
                    // link reset.
                    GpioEnable = true;
                    U2Write(_refClk.Register, 0x1000);
                    U2Write(_linkWidth.Register, 0x1000);
                    U2Write((ushort)PlaybackRegs.EndingPower, 0x0);
                    U2Write(_linkRate.Register, 0x0194);
                    U2Write(_serdes2Control.Register, 0x25);
                    U2Write((ushort)PlaybackRegs.MarkerSelect, 0x77773210);
                    GpioEnable = false;

                }
                // Bit 6 is set in the cached link rate value, and the cached link rate and width
                // values are then written, replacing the raw values written just above.
                GpioEnable = true;
                _linkRate.SetBits(6, 1, Convert.ToUInt64(value));
                U2Write(_linkRate.Register, _linkRate.Value);
                U2Write(_linkWidth.Register, _linkWidth.Value);
                GpioEnable = false;
                return;
            }
        }

        #region PMC-Sierra specific methods for changing the TX over-sampling rate
        /// <summary>
        /// Indirect MDIO write through the Serdes1 MDIO registers: address, control 0x14, data,
        /// control 0x15, with 5 ms pauses between. Uses plain U2Write, so the GPIO path must
        /// already be on, as it is in IsRec.
        /// </summary>
        private void PMCS_write(ushort reg, ulong val)
        {
            U2Write(_serdes1MdioAddr.Register, reg);
            U2Write(_serdes1MdioControl.Register, 0x14);
            System.Threading.Thread.Sleep(5);
            U2Write(_serdes1MdioWrite.Register, val);
            System.Threading.Thread.Sleep(5);
            U2Write(_serdes1MdioControl.Register, 0x15);
        }

        /// <summary>
        /// Same address step, then control 0x17, and after 5 ms a read of the MDIO read register.
        /// </summary>
        private ulong PMCS_read(ushort reg)
        {
            U2Write(_serdes1MdioAddr.Register, reg);
            U2Write(_serdes1MdioControl.Register, 0x14);
            System.Threading.Thread.Sleep(5);
            U2Write(_serdes1MdioControl.Register, 0x17);
            System.Threading.Thread.Sleep(5);
            return U2Read(_serdes1MdioRead.Register);
        }
        #endregion

        /// <summary>
        /// Cached bit 4 of the CPRI reset register.
        /// </summary>
        public bool LinkReset
        {
            get
            {
                return Convert.ToBoolean(_xCpriReset.GetBits(0x04, 1));
            }
            set
            {
                // Either value first sets the routing: PVD and stream output to Capture, stream
                // input to Playback, aux input to Capture and aux output to Playback.
                PvdControl = PVD_Mask.Capture;
                StreamInput = PVD_Mask.Playback;
                StreamOutput = PVD_Mask.Capture;
                U2Write(_DemodControl.Register, _DemodControl.SetBits(6, 2, Convert.ToUInt64(PVD_Mask.Capture)));
                U2Write(_DemodControl.Register, _DemodControl.SetBits(8, 2, Convert.ToUInt64(PVD_Mask.Playback)));

                if (value == true)
                {

                    // Assert sets bit 4 before bit 1; release clears bit 1, waits 100 ms and then
                    // clears bit 4, the reverse order.
                    CpriWrite(_xCpriReset.Register, _xCpriReset.SetBits(0x04, 1, 0x01));
                    CpriWrite(_xCpriReset.Register, _xCpriReset.SetBits(0x01, 1, 0x01));
                }
                else
                {
                    CpriWrite(_xCpriReset.Register, _xCpriReset.SetBits(0x01, 1, 0x00));
                    System.Threading.Thread.Sleep(100);
                    CpriWrite(_xCpriReset.Register, _xCpriReset.SetBits(0x04, 1, 0x00));
                    return;
                }
            }
        }

        /// <summary>
        /// Pulses bit 5 high then low, each through CpriWrite, so the bit ends cleared.
        /// </summary>
        private void CpriFifoReset()
        {
            CpriWrite(_xCpriReset.Register, _xCpriReset.SetBits(0x05, 1, 0x1));
            CpriWrite(_xCpriReset.Register, _xCpriReset.SetBits(0x05, 1, 0x0));
        }

        /// <summary>
        /// This property reflect the link setup state.
        /// </summary>
        public LinkSetupState LinkState
        {
            get
            {
                // 4-bit state at bits 3-6 of the cached alarm status, refreshed by LinkStatus.
                return (LinkSetupState)_alarmStatus.GetBits(0x03, 4);
            }
        }

        /// <summary>
        /// This property controls the rate the CPRI link will attempt to run at.
        /// </summary>
        public Rate LinkRate
        {
            // 2-bit field at bits 4-5 of the cached link rate word; it also indexes the correction
            // tables and picks the FPGA images.
            get
            {
                return (Rate)_linkRate.GetBits(4, 2);

            }
            set
            {
                // The rate is written twice: into the CPRI register field and into the HG link
                // rate register on the U2 side, which gets the raw enum value.
                CpriWrite(_linkRate.Register, _linkRate.SetBits(4, 2, (ulong)value));
                U2Write((ushort)CmRegs.LINK_RATE_HG, (ulong)value);
            }
        }

        /// <summary>
        /// This property controls the value SFP module being used.
        /// </summary>
        public SfpModuleOption LinkSfp
        {
            get
            {
                // Bit 2 of the link rate word; it is also the first index into both correction
                // tables.
                return (SfpModuleOption)_linkRate.GetBits(0x02, 1);
            }
            set
            {
                CpriWrite(_linkRate.Register, _linkRate.SetBits(0x02, 1, (ulong)value));
            }
        }

        /// <summary>
        /// This property controls the CPRI link receiver word width.
        /// </summary>
        public ushort LinkRxWidth
        {
            get
            {
                // Receiver width in bits 8-13 and start position in bits 0-7 of the link width
                // register.
                return (ushort)_linkWidth.GetBits(0x08, 6);
            }
            set
            {
                CpriWrite(_linkWidth.Register, _linkWidth.SetBits(8, 6, value));
            }
        }

        /// <summary>
        /// This property controls the CPRI link receiver start word postion.
        /// </summary>
        public ushort RxStartPosition
        {
            get
            {
                return (ushort)_linkWidth.GetBits(0, 8);
            }
            set
            {
                CpriWrite(_linkWidth.Register, _linkWidth.SetBits(0, 8, value));
            }
        }

        /// <summary>
        /// This property reads the transmitter Basic Frame Number (BFN).
        /// </summary>
        public uint LinkTxBfn
        {
            get
            {
                // BFNs are 11 bits, 0 to 2047; the HFN register holds TX in bits 8-15 and RX in
                // bits 0-7, all read from the caches LinkStatus fills.
                return (uint)_linkBfnTx.GetBits(0, 11);
            }
        }
        /// <summary>
        /// This property reads the transmitter Hyper Frame Number (HFN).
        /// </summary>
        public ushort LinkTxHfn
        {
            get
            {
                return (ushort)_linkHfn.GetBits(8, 8);
            }
        }
        /// <summary>
        /// This property reads the receiver Basic Frame Number (BFN).
        /// </summary>
        public uint LinkRxBfn
        {
            get
            {
                return (uint)_linkBfnRx.GetBits(0, 11);
            }
        }

        /// <summary>
        /// This property reads the receiver Hyper Frame Number (HFN).
        /// </summary>
        public ushort LinkRxHfn
        {
            get
            {
                return (ushort)_linkHfn.GetBits(0, 8);
            }
        }

        /// <summary>
        /// This property controls the downlink request for a CPRI re-reset.
        /// </summary>
        public bool RequestReResetDL
        {
            set
            {
                // Downlink re-reset request is bit 0, RAI bit 1 and SDI bit 2 of the rxSub2W2
                // register; these setters write through, with no getters.
                CpriWrite(_rxSub2W2.Register, _rxSub2W2.SetBits(0, 1, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// This property controls the downlink SDI alarm state.
        /// </summary>
        public bool SdiAlarmDL
        {
            set
            {
                CpriWrite(_rxSub2W2.Register, _rxSub2W2.SetBits(2, 1, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// This property controls the downlink RAI alarm state.
        /// </summary>
        public bool RaiAlarmDL
        {
            set
            {
                CpriWrite(_rxSub2W2.Register, _rxSub2W2.SetBits(1, 1, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// This property reflects the uplink request for a CPRI re-reset.
        /// </summary>
        public bool RequestReResetUL
        {
            get
            {
                // Latched status bits from LinkStatus: 0 re-reset request, 1 RAI, 2 SDI, 3 LOS, 4
                // LOF.
                return Convert.ToBoolean(_latchedStatus.GetBits(0, 1));
            }
        }
        /// <summary>
        /// This property reflects the uplink SDI alarm state.
        /// </summary>
        public bool SdiAlarmUL
        {
            get
            {
                return Convert.ToBoolean(_latchedStatus.GetBits(0x02, 1));
            }
        }

        /// <summary>
        /// This property reflects the current state of the LOS (loss of signal) alarm.
        /// </summary>
        public bool LosAlarm
        {
            get
            {
                return Convert.ToBoolean(_latchedStatus.GetBits(3, 1));
            }
        }

        /// <summary>
        /// This property reflects the current state of the LOF (loss of frame) alarm.
        /// </summary>
        public bool LofAlarm
        {
            get
            {
                return Convert.ToBoolean(_latchedStatus.GetBits(0x04, 1));
            }
        }

        /// <summary>
        /// This property reflects the current state of the uplink RAI (remote alarm indication) alarm.
        /// </summary>
        public bool RaiAlarm
        {
            get
            {
                return Convert.ToBoolean(_latchedStatus.GetBits(0x01, 1));
            }
        }

        /// <summary>
        /// This property reflects the actual HDLC rate.
        /// </summary>
        public HdlcRate HdlcCurrentRate
        {
            get
            {
                // Three bits give 0 to 7; 6 and 7 map to HdlcRate.Invalid, while 0 to 5 are cast
                // directly.
                ulong val = _hdlcRate.GetBits(0, 3);

                HdlcRate ret = (HdlcRate)val;

                if (val > 5)
                    ret = HdlcRate.Invalid;

                return ret;
            }
        }

        /// <summary>
        /// This property controls the maximum HDLC rate.
        /// </summary>
        public HdlcRate HdlcMaxRate
        {
            get
            {
                // 3-bit field at bits 7-9 of the link rate word, next to the receive flag at bit
                // 6.
                return (HdlcRate)_linkRate.GetBits(7, 3);
            }
            set
            {
                CpriWrite(_linkRate.Register, _linkRate.SetBits(7, 3, (ulong)value));
            }
        }

        /// <summary>
        /// This property controls the Phy address of the SFP 1.
        /// </summary>
        public uint Sfp1Address
        {
            get
            {
                // SFP address registers: PHY address bits 0-6, power bit 9, rate bit 10.
                return (uint)_sfp1Address.GetBits(0, 7);
            }
            set
            {
                CpriWrite(_sfp1Address.Register, _sfp1Address.SetBits(0, 7, value));
            }
        }

        /// <summary>
        /// This property controls the rate of the SFP 1 over-sampling speed.
        /// </summary>
        public RateOption Sfp1Rate
        {
            get
            {
                return (RateOption)_sfp1Address.GetBits(10, 1);
            }
            set
            {
                CpriWrite(_sfp1Address.Register, _sfp1Address.SetBits(10, 1, (ulong)value));
            }
        }

        /// <summary>
        /// This property controls the SFP 1 power state (on or off).
        /// </summary>
        public bool Sfp1Enable
        {
            get
            {
                // power option is reversed, if the bit is not set, the SFP is up and running
                return !Convert.ToBoolean(_sfp1Address.GetBits(9, 1));
            }
            set
            {
                // True clears bit 9 and false sets it, matching the inverted getter.
                if (value == true)
                {
                    CpriWrite(_sfp1Address.Register, _sfp1Address.SetBits(9, 1, Convert.ToUInt64(false)));
                }
                else
                {
                    CpriWrite(_sfp1Address.Register, _sfp1Address.SetBits(9, 1, Convert.ToUInt64(true)));
                }
            }
        }

        /// <summary>
        /// This property returns the SFP 1 status as reported by the SFP.
        /// </summary>
        public ushort Sfp1Data
        {
            get
            {
                // Refreshes the data register with the GPIO path on, then returns its low 8 bits.
                GpioEnable = true;
                _sfp1Data.Initialize(_Session);
                GpioEnable = false;
                return (ushort)_sfp1Data.GetBits(0, 8);
            }
        }

        /// <summary>
        /// This property controls the Phy address of the SFP 2.
        /// </summary>
        public uint Sfp2Address
        {
            get
            {
                return (uint)_sfp2Address.GetBits(0, 7);
            }
            set
            {
                CpriWrite(_sfp2Address.Register, _sfp2Address.SetBits(0, 7, value));
            }
        }

        /// <summary>
        /// This property controls the rate of the SFP 2 over-sampling speed.
        /// </summary>
        public RateOption Sfp2Rate
        {
            get
            {
                return (RateOption)_sfp2Address.GetBits(10, 1);
            }
            set
            {
                CpriWrite(_sfp2Address.Register, _sfp2Address.SetBits(10, 1, (ulong)value));
            }
        }

        /// <summary>
        /// This property controls the SFP 2 power state (on or off).
        /// </summary>
        public bool Sfp2Enable
        {
            get
            {
                return !Convert.ToBoolean(_sfp2Address.GetBits(9, 1));
            }
            set
            {
                if (value == true)
                {
                    CpriWrite(_sfp2Address.Register, _sfp2Address.SetBits(9, 1, Convert.ToUInt64(false)));
                }
                else
                {
                    CpriWrite(_sfp2Address.Register, _sfp2Address.SetBits(9, 1, Convert.ToUInt64(true)));
                }
            }
        }

        /// <summary>
        /// This property returns the SFP 2 status as reported by the SFP.
        /// </summary>
        public ushort Sfp2Data
        {
            get
            {
                GpioEnable = true;
                _sfp2Data.Initialize(_Session);
                GpioEnable = false;
                return (ushort)_sfp2Data.GetBits(0, 8);
            }
        }

        /// <summary>
        /// This property reflects the current state of SFP 1.
        /// True if the SFP1 is present.
        /// </summary>
        public bool Sfp1Present
        {
            get
            {
                // Presence bits are active low, bit 9 for SFP1 and bit 8 for SFP2, so a set bit
                // means absent; LOS uses bits 11 and 10 and TX fault bits 13 and 12.
                return !Convert.ToBoolean(_alarmStatus.GetBits(9, 1));
            }
        }

        /// <summary>
        /// This property reflects the current state of SFP 1 LOS (loss of light).
        /// </summary>
        public bool Sfp1Los
        {
            get
            {
                return Convert.ToBoolean(_alarmStatus.GetBits(11, 1));
            }
        }

        /// <summary>
        /// This property reflects the current state of SFP1 TX (transmitter fault).
        /// </summary>
        public bool Sfp1TxFault
        {
            get
            {
                return Convert.ToBoolean(_alarmStatus.GetBits(13, 1));
            }
        }

        /// <summary>
        /// This property reflects the current state of SFP 2.
        /// </summary>
        public bool Sfp2Present
        {
            get
            {
                return !Convert.ToBoolean(_alarmStatus.GetBits(8, 1));
            }
        }

        /// <summary>
        /// This property reflects the current state of SFP 2 LOS (loss of light).
        /// </summary>
        public bool Sfp2Los
        {
            get
            {
                return Convert.ToBoolean(_alarmStatus.GetBits(10, 1));
            }
        }

        /// <summary>
        /// This property reflects the current state of SFP2 TX (transmitter fault).
        /// </summary>
        public bool Sfp2TxFault
        {
            get
            {
                return Convert.ToBoolean(_alarmStatus.GetBits(12, 1));
            }
        }
        #endregion

        #region Reference Clock Control

        public bool IsReferenceClockLocked
        {
            get
            {
                // Bit 0 of the cached alarm status, refreshed by LinkStatus.
                return Convert.ToBoolean(_alarmStatus.GetBits(0, 1));
            }
        }

        public InternalExternalType ReferenceClockSource
        {
            get
            {
                return _referenceClockControl.ReferenceClockSource;
            }
            set
            {
                // Writes bit 2 of the ref clock register and then pushes every reference clock
                // setting, not just the source.
                CpriWrite(_refClk.Register, _refClk.SetBits(2, 1, Convert.ToUInt64(value)));
                _referenceClockControl.ReferenceClockSource = value;
                _referenceClockControl.SendAllRegisters();
            }
        }

        /// <summary>
        /// This property controls the source of the reference frequency, which is usually
        /// derived from the reference clock.
        /// </summary>
        public InternalExternalType ReferenceFrequencySource
        {
            get
            {
                return _referenceClockControl.ReferenceFrequencySource;
            }
            set
            {
                // Changes only the clock control object; no FPGA register bit is written here.
                _referenceClockControl.ReferenceFrequencySource = value;
                _referenceClockControl.SendAllRegisters();
            }
        }

        // this is really just to log the latest state for these two parameters
        ReferenceFrequencyOption _refFreq;

        public ReferenceFrequencyOption ReferenceFrequency
        {
            get
            {
                return _referenceClockControl.ReferenceFrequency;
            }
            set
            {
                // _refFreq keeps the last requested value; the getter returns the control object's
                // value instead.
                _refFreq = value;

                _referenceClockControl.ReferenceFrequency = _refFreq;
                _referenceClockControl.SendAllRegisters();
            }
        }
        #endregion

        #region Serdes Control

        public bool Serdes1State
        {
            get
            {
                // Serdes1 control layout: loopback bit 0, amplitude bits 1-2, bits 3-5 set to 7 by
                // InitializeBoard, equalization bit 6, pre-emphasis bit 7, state bit 10.
                return Convert.ToBoolean(_serdes1Control.GetBits(10, 1));
            }
            set
            {
                CpriWrite(_serdes1Control.Register, _serdes1Control.SetBits(10, 1, Convert.ToUInt64(value)));
            }
        }

        public bool Serdes1DspPreEmp
        {
            get
            {
                return Convert.ToBoolean(_serdes1Control.GetBits(7, 1));
            }
            set
            {
                CpriWrite(_serdes1Control.Register, _serdes1Control.SetBits(7, 1, Convert.ToUInt64(value)));
            }
        }

        public bool Serdes1DspEqualization
        {
            get
            {
                return Convert.ToBoolean(_serdes1Control.GetBits(6, 1));
            }
            set
            {
                CpriWrite(_serdes1Control.Register, _serdes1Control.SetBits(6, 1, Convert.ToUInt64(value)));
            }
        }

        public bool Serdes1Loopback
        {
            get
            {
                return Convert.ToBoolean(_serdes1Control.GetBits(0, 1));
            }
            set
            {
                CpriWrite(_serdes1Control.Register, _serdes1Control.SetBits(0, 1, Convert.ToUInt64(value)));
            }
        }

        public int AmplitudeControl
        {
            get
            {
                // 2-bit field, so values 0 to 3.
                return Convert.ToInt32(_serdes1Control.GetBits(1, 2));
            }
            set
            {
                CpriWrite(_serdes1Control.Register, _serdes1Control.SetBits(1, 2, (ulong)value));
            }
        }

        public ushort Serdes1Status
        {
            get
            {
                // Five status bits, 2-6, of the shared 0xB1 status value from LinkStatus.
                return (ushort)_serdes1Status.GetBits(2, 5);
            }
        }

        public uint Serdes1MdioControl
        {
            get
            {
                // MDIO control uses 12 bits; the write and address fields use 16 each.
                return (uint)_serdes1MdioControl.GetBits(0, 12);
            }
            set
            {
                CpriWrite(_serdes1MdioControl.Register, _serdes1MdioControl.SetBits(0, 12, value));
            }
        }

        public uint Serdes1MdioWrite
        {
            get
            {
                return (uint)_serdes1MdioWrite.GetBits(0, 16);
            }
            set
            {
                CpriWrite(_serdes1MdioWrite.Register, _serdes1MdioWrite.SetBits(0, 16, value));
            }
        }

        public uint Serdes1MdioRead
        {
            get
            {
                // Refreshed on each read, unlike the other MDIO getters.
                _serdes1MdioRead.Initialize(_Session);
                return (uint)_serdes1MdioRead.GetBits(0, 16);
            }
        }

        public uint Serdes1MdioAddress
        {
            get
            {
                return (uint)_serdes1MdioAddr.GetBits(0, 16);
            }
            set
            {
                CpriWrite(_serdes1MdioAddr.Register, _serdes1MdioAddr.SetBits(0, 16, value));
            }
        }

        public uint Serdes2Control
        {
            get
            {
                // Serdes2 control is 6 bits wide; State is bit 5 and Loopback bit 3 inside the
                // same field, so setting Serdes2Control also sets both.
                return (uint)_serdes2Control.GetBits(0, 6);
            }
            set
            {
                CpriWrite(_serdes2Control.Register, _serdes2Control.SetBits(0, 6, value));
            }
        }

        public bool Serdes2State
        {
            get
            {
                return Convert.ToBoolean(_serdes2Control.GetBits(5, 1));
            }
            set
            {
                CpriWrite(_serdes2Control.Register, _serdes2Control.SetBits(5, 1, Convert.ToUInt64(value)));
            }
        }

        public bool Serdes2Loopback
        {
            get
            {
                return Convert.ToBoolean(_serdes2Control.GetBits(3, 1));
            }
            set
            {
                CpriWrite(_serdes2Control.Register, _serdes2Control.SetBits(3, 1, Convert.ToUInt64(value)));
            }
        }

        public bool Serdes2LOS
        {
            get
            {
                // Bit 1 is inverted: a clear bit reports true.
                bool los = Convert.ToBoolean(_serdes2Status.GetBits(1, 1));
                return !los;
            }
        }

        #endregion

        #region Marker Setup

        /// <summary>
        /// This property controls the Marker 1 marker type.
        /// </summary>
        public MarkerEventType MarkerSelect1
        {
            get
            {
                // Marker control layout: event type bits 0-3, polarity bit 4, mode bit 5.
                return (MarkerEventType)_marker1Control.GetBits(0, 4);
            }
            set
            {
                CpriWrite(_marker1Control.Register, _marker1Control.SetBits(0, 4, (ulong)value));
            }
        }

        /// <summary>
        /// This property controls the Marker 1 polarity.
        /// </summary>
        public PolarityType MarkerPolarity1
        {
            get
            {
                return (PolarityType)_marker1Control.GetBits(4, 1);
            }
            set
            {
                CpriWrite(_marker1Control.Register, _marker1Control.SetBits(4, 1, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// This property controls the Marker 1 mode (timing / non-timing)
        /// </summary>
        public MarkerModeType MarkerMode1
        {
            get
            {
                return (MarkerModeType)_marker1Control.GetBits(5, 1);
            }
            set
            {
                CpriWrite(_marker1Control.Register, _marker1Control.SetBits(5, 1, (ulong)value));
            }
        }

        /// <summary>
        /// This property controls the Marker 1 marker delay.
        /// </summary>
        public uint MarkerDelay1
        {
            // Returns 0 unless the long-delay enable bit 15 is set. Otherwise the table back-off
            // for this SFP, rate and event type is subtracted from the 24-bit raw count, and a
            // negative result wraps by max + 1: raw 5, back-off 10 and max 99 give -5 + 100 = 95.
            get
            {
                bool enableLongDelay;

                enableLongDelay = Convert.ToBoolean(_marker1DelayMSB.GetBits(15, 1));
                if (enableLongDelay == true)
                {
                    ulong LSW = _marker1DelayLSB.GetBits(0, 16);
                    ulong MSW = _marker1DelayMSB.GetBits(0, 8);
                    uint fullValue = (uint)(LSW + (MSW << 16));
                    // Writes the raw register value to the console on every read.
                    Console.WriteLine("reg:" + fullValue);
                    // Event types above 7 use the table column one lower.
                    int index = (int)MarkerSelect1;
                    if (index > 7)
                    {
                        index = index - 1;
                    }
                    uint back = _markerOffsetLookup[(int)(this.LinkSfp)][(int)this.LinkRate][0][1][index];
                    uint max = _markerOffsetLookup[(int)(this.LinkSfp)][(int)this.LinkRate][0][0][index];

                    fullValue -= back;
                    if ((int)fullValue < 0)
                    {
                        fullValue = fullValue + max + 1;
                    }
                    return fullValue;
                }
                return 0;
            }
            set
            {
                // Converts the requested delay to a raw count: values up to max become (value +
                // back-off) mod (max + 1), so 95 with back-off 10 and max 99 gives 5, the inverse
                // of the getter; values above max store max itself. A raw count of 0 clears the
                // enable bit, so the getter then reports 0.
                int index = (int)MarkerSelect1;
                if (index > 7)
                {
                    index = index - 1;
                }
                uint back = _markerOffsetLookup[(int)(this.LinkSfp)][(int)this.LinkRate][0][1][index];
                uint max = _markerOffsetLookup[(int)(this.LinkSfp)][(int)this.LinkRate][0][0][index];

                /*
                 * When marker delay equals to 0, no delay applied to marker
                 * So when marker delay equals to 0, we need to set all register to 0 also
                 * Otherwise, when switcht the marker type, marker will be auto updated by a random number
                 */
                if (value < 0)
                {
                    throw new System.ApplicationException("Marker offset cannot be negative");
                }

                if (value > max)
                {
                    back = max;
                }
                else
                {
                    long quotient;
                    // The out parameter of Math.DivRem receives the remainder, not the quotient,
                    // so back ends up as the modulus.
                    Math.DivRem(value + back, max + 1, out quotient);
                    back = (uint)quotient;
                }

                if (back == 0)
                {
                    CpriWrite(_marker1DelayMSB.Register, _marker1DelayMSB.SetBits(15, 1, 0));
                }
                else
                {
                    CpriWrite(_marker1DelayMSB.Register, _marker1DelayMSB.SetBits(15, 1, 1));
                }
                // The raw count is split 16/8 bits across two registers, LSB written first and MSB
                // second, each through its own CpriWrite.
                uint delayLSW = this._delayLsbMask & back;
                uint delayMSW = (_delayMsbMask & back) >> 16;
                CpriWrite(_marker1DelayLSB.Register, _marker1DelayLSB.SetBits(0, 16, delayLSW));
                CpriWrite(_marker1DelayMSB.Register, _marker1DelayMSB.SetBits(0, 8, delayMSW));
            }
        }

        /// <summary>
        /// This property controls the Marker 2 marker type.
        /// </summary>
        public MarkerEventType MarkerSelect2
        {
            get
            {
                return (MarkerEventType)_marker2Control.GetBits(0, 4);
            }
            set
            {
                CpriWrite(_marker2Control.Register, _marker2Control.SetBits(0, 4, (ulong)value));
            }
        }

        /// <summary>
        /// This property controls the Marker 2 polarity.
        /// </summary>
        public PolarityType MarkerPolarity2
        {
            get
            {
                return (PolarityType)_marker2Control.GetBits(4, 1);
            }
            set
            {
                CpriWrite(_marker2Control.Register, _marker2Control.SetBits(4, 1, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// This property controls the Marker 2 mode (timing / non-timing)
        /// </summary>
        public MarkerModeType MarkerMode2
        {
            get
            {
                return (MarkerModeType)_marker2Control.GetBits(5, 1);
            }
            set
            {
                CpriWrite(_marker2Control.Register, _marker2Control.SetBits(5, 1, (ulong)value));
            }
        }

        /// <summary>
        /// This property controls the Marker 2 marker delay.
        /// </summary>
        public uint MarkerDelay2
        {
            // Same conversion as MarkerDelay1, using the second marker slice of the tables and the
            // Marker 2 registers, without the console write.
            get
            {
                bool enableLongDelay;

                enableLongDelay = Convert.ToBoolean(_marker2DelayMSB.GetBits(15, 1));
                if (enableLongDelay == true)
                {
                    ulong LSW = _marker2DelayLSB.GetBits(0, 16);
                    ulong MSW = _marker2DelayMSB.GetBits(0, 8);
                    uint fullValue = (uint)(LSW + (MSW << 16));
                    int index = (int)MarkerSelect2;
                    if (index > 7)
                    {
                        index = index - 1;
                    }
                    uint back = _markerOffsetLookup[(int)(this.LinkSfp)][(int)this.LinkRate][1][1][index];
                    uint max = _markerOffsetLookup[(int)(this.LinkSfp)][(int)this.LinkRate][1][0][index];

                    fullValue -= back;
                    if ((int)fullValue < 0)
                    {
                        fullValue = fullValue + max + 1;
                    }
                    return fullValue;
                }

                return 0;
            }
            set
            {
                // Same wrap as MarkerDelay1: (value + back-off) mod (max + 1), so 0 with back-off
                // 10 and max 99 gives a raw count of 10.
                int index = (int)MarkerSelect2;
                if (index > 7)
                {
                    index = index - 1;
                }
                uint back = _markerOffsetLookup[(int)(this.LinkSfp)][(int)this.LinkRate][1][1][index];
                uint max = _markerOffsetLookup[(int)(this.LinkSfp)][(int)this.LinkRate][1][0][index];

                /*
                * When marker delay equals to 0, no delay applied to marker
                * So when marker delay equals to 0, we need to set all register to 0 also
                * Otherwise, when switcht the marker type, marker will be auto updated by a random number
                */

                if (value < 0)
                {
                    throw new System.ApplicationException("Marker offset cannot be negative");
                }

                if (value > max)
                {
                    back = max;
                }
                else
                {
                    long quotient;
                    Math.DivRem(value + back, max + 1, out quotient);
                    back = (uint)quotient;
                }

                if (back == 0)
                {
                    CpriWrite(_marker2DelayMSB.Register, _marker2DelayMSB.SetBits(15, 1, 0));
                }
                else
                {
                    CpriWrite(_marker2DelayMSB.Register, _marker2DelayMSB.SetBits(15, 1, 1));
                }
                uint delayLSW = this._delayLsbMask & back;
                uint delayMSW = (_delayMsbMask & back) >> 16;
                CpriWrite(_marker2DelayLSB.Register, _marker2DelayLSB.SetBits(0, 16, delayLSW));
                CpriWrite(_marker2DelayMSB.Register, _marker2DelayMSB.SetBits(0, 8, delayMSW));

            }
        }

        #endregion

        #region Time Measurement

        /// <summary>
        /// This property controls the Trigger mode (whether trigger mode is enabled)
        /// </summary>
        public bool TriggerMode
        {
            get
            {
                // Bit 0 of trigger control 2; turning it off also clears bit 1, which
                // StartTimingMeasurement sets.
                return Convert.ToBoolean(_tmTrigControl2.GetBits(0, 1));
            }
            set
            {
                CpriWrite(_tmTrigControl2.Register, _tmTrigControl2.SetBits(0, 1, Convert.ToUInt64(value)));
                if (!value)
                {
                    CpriWrite(_tmTrigControl2.Register, _tmTrigControl2.SetBits(1, 1, 0));
                }
            }
        }

        /// <summary>
        /// This property controls the Start trigger source.
        /// </summary>
        public TriggerSource StartTriggerSource
        {
            get
            {
                // Start source bits 0-3 and polarity bit 7, stop source bits 8-11 and polarity bit
                // 15 of trigger control 1; both sources also index the trigger correction table.
                return (TriggerSource)_tmTrigControl1.GetBits(0, 4);
            }
            set
            {
                CpriWrite(_tmTrigControl1.Register, _tmTrigControl1.SetBits(0, 4, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// This property controls the Start trigger polarity.
        /// </summary>
        public PolarityType StartTriggerPolarity
        {
            get
            {
                return (PolarityType)_tmTrigControl1.GetBits(7, 1);
            }
            set
            {
                CpriWrite(_tmTrigControl1.Register, _tmTrigControl1.SetBits(7, 1, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// This property controls the Start trigger delay time.
        /// </summary>
        public uint StartTriggerDelay
        {
            // Returns 0 unless bit 15 of the MSB register is set; otherwise the 16-bit LSB plus
            // the 8-bit MSB shifted by 16, so 0x2345 and 0x01 give 0x012345.
            get
            {
                bool enableLongDelay;

                enableLongDelay = Convert.ToBoolean(_tmTrigStartDlyMsb.GetBits(15, 1));
                if (enableLongDelay == true)
                {
                    ulong LSW = _tmTrigStartDlyLsb.GetBits(0, 16);
                    ulong MSW = _tmTrigStartDlyMsb.GetBits(0, 8);
                    uint fullValue = (uint)(LSW + (MSW << 16));

                    return fullValue;
                }

                return 0;
            }
            set
            {
                // Zero only clears the enable bit and returns, leaving the old delay bits in place
                // but unused; a nonzero value sets the enable bit first and then writes both
                // halves, dropping bits above 23.
                if (value == 0)
                {
                    CpriWrite(_tmTrigStartDlyMsb.Register, _tmTrigStartDlyMsb.SetBits(15, 1, 0));
                    return;
                }
                else
                {
                    CpriWrite(_tmTrigStartDlyMsb.Register, _tmTrigStartDlyMsb.SetBits(15, 1, 1));
                }
                uint delayLSW = this._delayLsbMask & value;
                uint delayMSW = (_delayMsbMask & value) >> 16;
                CpriWrite(_tmTrigStartDlyLsb.Register, _tmTrigStartDlyLsb.SetBits(0, 16, delayLSW));
                CpriWrite(_tmTrigStartDlyMsb.Register, _tmTrigStartDlyMsb.SetBits(0, 8, delayMSW));
            }
        }

        /// <summary>
        /// This property controls the Stop trigger source.
        /// </summary>
        public TriggerSource StopTriggerSource
        {
            get
            {
                return (TriggerSource)_tmTrigControl1.GetBits(8, 4);
            }
            set
            {
                CpriWrite(_tmTrigControl1.Register, _tmTrigControl1.SetBits(8, 4, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// This property controls the Stop trigger polarity.
        /// </summary>
        public PolarityType StopTriggerPolarity
        {
            get
            {
                return (PolarityType)_tmTrigControl1.GetBits(15, 1);
            }
            set
            {
                CpriWrite(_tmTrigControl1.Register, _tmTrigControl1.SetBits(15, 1, Convert.ToUInt64(value)));
            }
        }

        /// <summary>
        /// This property controls the Stop trigger delay time.
        /// </summary>
        public uint StopTriggerDelay
        {
            // Same 24-bit layout and zero handling as StartTriggerDelay, on the stop registers.
            get
            {
                bool enableLongDelay;

                enableLongDelay = Convert.ToBoolean(_tmTrigStopDlyMsb.GetBits(15, 1));
                if (enableLongDelay == true)
                {
                    ulong LSW = _tmTrigStopDlyLsb.GetBits(0, 16);
                    ulong MSW = _tmTrigStopDlyMsb.GetBits(0, 8);
                    uint fullValue = (uint)(LSW + (MSW << 16));

                    return fullValue;
                }

                return 0;
            }
            set
            {
                if (value == 0)
                {
                    CpriWrite(_tmTrigStopDlyMsb.Register, _tmTrigStopDlyMsb.SetBits(15, 1, 0));
                    return;
                }
                else
                {
                    CpriWrite(_tmTrigStopDlyMsb.Register, _tmTrigStopDlyMsb.SetBits(15, 1, 1));
                }
                uint delayLSW = this._delayLsbMask & value;
                uint delayMSW = (_delayMsbMask & value) >> 16;
                CpriWrite(_tmTrigStopDlyLsb.Register, _tmTrigStopDlyLsb.SetBits(0, 16, delayLSW));
                CpriWrite(_tmTrigStopDlyMsb.Register, _tmTrigStopDlyMsb.SetBits(0, 8, delayMSW));
            }
        }

        /// <summary>
        /// Set the clock for timing measuemnet
        /// </summary>
        public void SetTimingMeasurementClock(SfpModuleOption sfp, Rate rate)
        {
            // Sets bit 4 of trigger control 2 to 1 for a standard SFP at R614_4 or R1228_8 and for
            // a high-speed SFP at R614_4 only, and to 0 otherwise. GetTimingMeasurementResult
            // reads this bit back to pick which phase counters to use.
            if (sfp == SfpModuleOption.Standard_SFP)
            {
                if (rate == Rate.R614_4 || rate == Rate.R1228_8 )
                {
                    CpriWrite(_tmTrigControl2.Register, _tmTrigControl2.SetBits(4, 1, 1));
                }
                else
                {
                    CpriWrite(_tmTrigControl2.Register, _tmTrigControl2.SetBits(4, 1, 0));
                }
            } 
            else // high speed SFP.
            {
                if (rate == Rate.R614_4)
                {
                    CpriWrite(_tmTrigControl2.Register, _tmTrigControl2.SetBits(4, 1, 1));
                }
                else
                {
                    CpriWrite(_tmTrigControl2.Register, _tmTrigControl2.SetBits(4, 1, 0));
                }
            }
        }

        /// <summary>
        /// Start timing measurement
        /// </summary>
        public void StartTimingMeasurement()
        {
            // Sets bit 1 of trigger control 2, then pulses the counter reset 1 to 0, which starts
            // counting; StopTimingMeasurement writes 1 to the same bit.
            CpriWrite(_tmTrigControl2.Register, _tmTrigControl2.SetBits(1, 1, 1));
            CpriWrite(_tmTimeStartReset.Register, _tmTimeStartReset.SetBits(0, 1, 1));   // reset time counter
            CpriWrite(_tmTimeStartReset.Register, _tmTimeStartReset.SetBits(0, 1, 0));   // start time counter
        }

        /// <summary>
        /// Stop timing measurement
        /// </summary>
        public void StopTimingMeasurement()
        {
            CpriWrite(_tmTimeStartReset.Register, _tmTimeStartReset.SetBits(0, 1, 1));   // stop time counter
        }

        /// <summary>
        /// Whether the timing measurement is complete
        /// </summary>
        public bool IsTimingMeasurementCompleted()
        {
            // Reads the counter status fresh; all six status bits clear means ready, and any set
            // bit means the measurement is not complete.
            _tmTimeCounterStatus.Value = CpriRead(_tmTimeCounterStatus.Register);
            ulong status = _tmTimeCounterStatus.GetBits(0, 6);

            if (status == 0)  // Ready
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Read the result of the Timing measurement.
        /// </summary>
        public double GetTimingMeasurementResult()
        {
            // Reads the 24-bit count, the clock select bit and both phase registers fresh. The
            // count is multiplied by 10 ns and the difference of summed start and stop phase
            // counters by 0.3125 ns, then the table correction is added; the result is in seconds
            // despite the variable name. Count 100, start phases 3 + 2 and stop phases 1 + 2 give
            // 1 us + 2 x 0.3125 ns = 1.000625 us plus the correction.
            _tmTimeResultLsb.Value = CpriRead(_tmTimeResultLsb.Register);
            _tmTimeResultMsb.Value = CpriRead(_tmTimeResultMsb.Register);

            ulong nResultLswIn10ns = _tmTimeResultLsb.GetBits(0, 16);
            ulong nResultMswIn10ns = _tmTimeResultMsb.GetBits(0, 8);
            double nResultIn10ns = Convert.ToDouble(nResultLswIn10ns + (nResultMswIn10ns << 16));

            double phaseStart = 0;
            double phaseStop = 0;

            _tmTrigControl2.Value = CpriRead(_tmTrigControl2.Register);
            ulong clockSource = _tmTrigControl2.GetBits(4, 1);

            _tmTrigStartPhase.Value = CpriRead(_tmTrigStartPhase.Register);
            _tmTrigStopPhase.Value  = CpriRead(_tmTrigStopPhase.Register);

            if (clockSource == 0)
            {
                // Clock select 0 uses the two 4-bit counters in bits 0-7 of each phase register,
                // and select 1 those in bits 8-15.
                int startCounter1 = (int)_tmTrigStartPhase.GetBits(0, 4);
                int startCounter2 = (int)_tmTrigStartPhase.GetBits(4, 4);
                int stopCounter1 = (int)_tmTrigStopPhase.GetBits(0, 4);
                int stopCounter2 = (int)_tmTrigStopPhase.GetBits(4, 4);

                phaseStart = startCounter1 + startCounter2;
                phaseStop = stopCounter1 + stopCounter2;
            }
            else
            {
                int startCounter1 = (int)_tmTrigStartPhase.GetBits(8, 4);
                int startCounter2 = (int)_tmTrigStartPhase.GetBits(12, 4);
                int stopCounter1 = (int)_tmTrigStopPhase.GetBits(8, 4);
                int stopCounter2 = (int)_tmTrigStopPhase.GetBits(12, 4);

                phaseStart = startCounter1 + startCounter2;
                phaseStop = stopCounter1 + stopCounter2;
            }

            nResultIn10ns = nResultIn10ns * _clockPeriod + (phaseStart - phaseStop) * _phaseMultiplier;

            // The table lookup uses the cached LinkSfp and LinkRate and the cached trigger
            // sources, so those must match the setup the measurement ran with.
            double correction1 = this._triggerCorrectionLookup[(int)this.LinkSfp][(int)this.LinkRate][(int)this.StartTriggerSource][(int)this.StopTriggerSource][0];
            nResultIn10ns += correction1;

            return nResultIn10ns;
        }
        #endregion

        #region n5103 Diag methods

        /// <summary>
        /// Writes 0xFFFF and then 0 to the CPRI scratch register, reading each back through
        /// CpriRead; false means a written value did not come back, true that both did.
        /// </summary>
        public bool CrpiSelfTestN5103Loaded()
        {
            // modify the scratch register
            CpriWrite((ushort)Misc.CPRI_U2_TEST, 0xFFFF);

            // read it back
            ulong val = CpriRead((ushort)Misc.CPRI_U2_TEST);

            // check it
            if (val != 0xFFFF)
                return false;

            // modify the scratch register
            CpriWrite((ushort)Misc.CPRI_U2_TEST, 0x0);

            // read it back
            val = CpriRead((ushort)Misc.CPRI_U2_TEST);

            // check it
            if (val != 0x0)
                return false;

            // all pass
            return true;
        }

        /// <summary>
        /// This property reads the version hash of the CPRI FPGA.
        /// </summary>
        public string CpriVersion
        {
            get
            {
                // Returns the low 16 bits as uppercase hex without padding, so 0x00AB gives "AB";
                // HasCustomLicense builds its option from this string.
                ulong val = CpriRead((ushort)Misc.CPRI_U2_VER);
                ulong bitMask = 0x0000FFFF;
                ulong valMasked = val & bitMask;

                return string.Format("{0:X}", valMasked);
            }
        }

        /// <summary>
        /// This property reads the time that the CPRI FPGA was compiled.
        /// </summary>
        public DateTime CpriTimeStamp
        {
            get
            {
                try
                {
                    // Reads with plain U2Read, so the GPIO path is not switched here. The year is
                    // 2000 plus bits 12-15, the month bits 8-11 and the day bits 0-7; a month or
                    // day out of range makes DateTime throw, rethrown as a generic exception
                    // without the inner one.
                    ulong val = U2Read((ushort)Misc.CPRI_U2_TIME);
                    int year = 2000 + Convert.ToInt32((val & 0xF000) >> 12);
                    int month = Convert.ToInt32((val & 0x0F00) >> 8);
                    int day = Convert.ToInt32(val & 0xFF);
                    return new DateTime(year, month, day);
                }
                catch (Exception)
                {
                    throw new Exception("Failed to read and convert timestamp register.");
                }
            }
        }

        #endregion

    }
}
