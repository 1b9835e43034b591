/*
 * Stands in for the N5103 hardware controller when no real board is used: nearly every member
 * either remembers the last value written to it and hands it back, or does nothing and reports a
 * fixed idle value. The one live path is uplink capture from a data file, and the bool constructor
 * turns it on only when SimulatedData.bin sits beside the executing assembly and an N5101A is
 * discovered. A caller sets the capture length with PrepareDirectStreamToRam, then sets
 * EnableCaptureSource to true, which builds a SimulatedData object from the file path and that
 * length. Streaming buffers come from the N5101A session through AllocBuffer, and BeginUplink and
 * EndUplink hand reads to the SimulatedData object. Dispose closes the session.
 */
using System;
using Agilent.BasebandStudio.N5101A;
using System.IO;
using System.Reflection;

namespace Agilent.BasebandStudio.N5103.Hardware
{
    /// <summary>
    /// Member shapes follow HgController. Configuration properties round-trip through the fields
    /// below, while status readbacks return constants and ignore writes.
    /// </summary>
    public class HgSimulated : HgController
    {
        /// <summary>
        /// Session on the first discovered N5101A. It is null unless the bool constructor found
        /// both the data file and a device; it supplies streaming buffers and is closed by Finalize
        /// or Dispose.
        /// </summary>
        private N5101ASession _session;
        /// <summary>
        /// Starts as a bare file name, and the bool constructor turns it into a full path in the
        /// executing assembly's folder; that path is what SimulatedData later receives. The
        /// parameterless constructor leaves it bare, but the data flag then stays false, so it is
        /// never used.
        /// </summary>
        private string _fileName = "SimulatedData.bin";
        /// <summary>
        /// Capture length stored by PrepareDirectStreamToRam and used only when EnableCaptureSource
        /// creates the SimulatedData object. By then it must fit in an int.
        /// </summary>
        private long _captureSize;
        /// <summary>
        /// Created on the first true write to EnableCaptureSource and kept afterwards. BeginUplink
        /// and EndUplink dereference it whenever the data flag is set, so that write has to come
        /// first.
        /// </summary>
        private SimulatedData _simulatedData;
        /// <summary>
        /// Gate for every data path: true only when the file exists and an N5101A session was
        /// opened. While it is false, AllocBuffer yields null, EnableCaptureSource does nothing and
        /// BeginUplink returns null.
        /// </summary>
        private bool _simulatedDataAvail;
        /// <summary>
        /// Reported by CmProtocolVersion until a caller overwrites it.
        /// </summary>
        private ushort _cmProtocolVersion = 1;

        //For simulators to remember register values.
        private OverSamplingRatio _osr = OverSamplingRatio.Two;
        private ushort _cmUplinkPattern;
        private CmUplinkTriggerMode _cmUplinkTrigMode;
        private bool _cmUplinkState;
        private bool _overflowError;
        private ulong _smbControl = 0x0;
        private ulong _gpioControl = 0x0;
        private ulong _demodReg103L;
        private ulong _demodReg104L;
        private ulong _demodReg105L;
        private ulong _demodReg103H;
        private ulong _demodReg104H;
        private ulong _demodReg105H;
        private DemodChannel _demodChannelSelect;
        private DemodOsr _demodOsrSelect;
        private DemodInputWidthEnum _DemodInputWidth;
        private DemodCodeSelect _DemodScrambleCodeSelect;
        private DemodCodeSelect _DemodPilotBitSelect;
        private int _DemodDataScaling;
        private bool _DemodDisableFractionalDelay;
        private bool _DemodDisablePhaseCompensation;
        private uint _DemodOutputBufferSize;
        private uint _DemodFrameAccumulationForSync;
        private bool _DemodExternalFrameTrigger;
        private uint _DemodOutputBufferStatusThreshold;
        private DemodTestSelect _DemodTestMode;
        private uint _DemodTestModeData;
        private ushort _linkWidth;
        private ushort _startPosition;
        private Rate _linkRate;
        private SfpModuleOption _sfpModule;
        private HdlcRate _hdlcRate;
        private bool _isRec;
        private bool _linkReset;
        private uint _sfp1Address;
        private RateOption _sfp1Rate;
        private bool _sfp1Enable;
        private uint _sfp2Address;
        private RateOption _sfp2Rate;
        private bool _sfp2Enable;
        private InternalExternalType _refClockSource;
        private InternalExternalType _refFreqSource;
        private ReferenceFrequencyOption _refFreq;
        private bool _serdes1Reset;
        private bool _serdes1DspPreEmp;
        private bool _serdes1DspEqualization;
        private bool _serdes1Loopback;
        private int _serdes1AmplitudeControl;
        private uint _serdes1MdioControl;
        private uint _serdes2Control;
        private bool _serdes2Reset;
        private bool _serdes2Loopback;
        private MarkerEventType _marker1Select;
        private MarkerEventType _marker2Select;
        private PolarityType _marker1Polarity;
        private PolarityType _marker2Polarity;
        private MarkerModeType _marker1Mode;
        private MarkerModeType _marker2Mode;
        private uint _marker1Delay;
        private uint _marker2Delay;

        /// <summary>
        /// From here down, each field is a plain backing store, written by one setter and read by
        /// its getter, with no effect on any other member.
        /// </summary>
        private bool _zeroLastSample;
        private bool _hwTriggerEnable;
        private ulong _Smb0Routing;
        private bool _Smb0Polarity;
        private ulong _Smb1Routing;
        private bool _Smb1Polarity;
        private ulong _Smb2Routing;
        private bool _Smb2Polarity;
        private ushort _SmbDirection;
        /// <summary>
        /// Trigger defaults until set: start and stop both use ExtTrigger1 with zero delay, start
        /// with positive polarity and stop with negative.
        /// </summary>
        private bool _triggerMode = false;
        private TriggerSource _startSource = TriggerSource.ExtTrigger1;
        private uint _startDelay = 0;
        private TriggerSource _stopSource = TriggerSource.ExtTrigger1;
        private uint _stopDelay = 0;
        private PolarityType _startPolarity = PolarityType.Positive;
        private PolarityType _stopPolarity = PolarityType.Negative;

        /// <summary>
        /// Creates an instance of the simulated hardware without simulated data.
        /// </summary>
        public HgSimulated()
        {
            // No file lookup or device discovery happens here, so every simulated-data path stays
            // off for the life of this object.
            _simulatedDataAvail = false;
        }

        /// <summary>
        /// Creates an instance of the simulated hardware that reads simulated data through an N5101A.
        /// </summary>
        public HgSimulated(bool dif)
        {
            // No data is assumed until both the file check and device discovery succeed.
            _simulatedDataAvail = false;       
            // Anchors the file to the folder of the assembly running this code, not the process's
            // working directory. For example, an assembly in folder D yields D, the directory
            // separator, then SimulatedData.bin.
            _fileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + _fileName;
            // A missing file leaves the flag false and skips device discovery entirely, so no
            // session is opened.
            if (File.Exists(_fileName))
            {
                _simulatedDataAvail = true;
                // The file alone is not enough: buffers come from an N5101A session, so a device
                // has to be found as well.
                N5101AResourceList resources = N5101AExplorer.Discover();
                // When no device is found, the flag reverts to false, so later calls take their
                // no-data branches instead of touching a null session.
                if(resources.Count==0)
                {
                    _simulatedDataAvail=false;
                }
                else
                {
                    // When several devices are present, only the first in discovery order is used.
                    _session = resources[0].CreateSession();
                    // The session stays open for the object's lifetime until Finalize or Dispose
                    // closes it.
                    _session.Open();
                }
            }
        }



        /// <summary>
        /// Closes the N5101A session if one was opened and is still open. It does nothing when no
        /// session was created.
        /// </summary>
        public void Finalize()
        {
            if (_session != null && _session.IsOpen)
                _session.Close();
        }

        /// <summary>
        /// Simulated hardware is never bound to a real device: the getter returns null, a null
        /// write is accepted and ignored, and any non-null write throws.
        /// </summary>
        public N5101AResource CurrentN5101A
        {
            get { return null; }
            set
            {
                if (value != null)
                    throw new Exception("Simulated hardware can not be set to a real N5101A.");
            }
        }

        /// <summary>
        /// No bar code exists for simulated hardware, so callers get null rather than an empty
        /// string.
        /// </summary>
        public string GetHgBarCode()
        {
            return null;
        }

        /// <summary>
        /// Fills all three outputs with the same N/A placeholder text.
        /// </summary>
        public void GetCpriInfo(out string barcode, out string serialNum, out string version)
        {
            barcode="N/A";
            serialNum="N/A";
            version="N/A";
        }

        /// <summary>
        /// This offset-returning overload always hands back a null buffer, offset 0 and result 0,
        /// whether or not simulated data is available.
        /// </summary>
        public int AllocBuffer(int size, out int offset, out  StreamingBuffer b)
        {
            offset = 0;
            b = null;
            return 0;
        }

        /// <summary>
        /// Returns a null buffer unless simulated data is available, in which case the N5101A
        /// session allocates one of the requested size.
        /// </summary>
        public void AllocBuffer(int size, out StreamingBuffer b)
        {
            b = null;
            if (_simulatedDataAvail)
            {
                AllocSimulatedBuffer(size, out b);
            }
        }

        /// <summary>
        /// Only reached when the data flag is true, which means _session was opened. The return
        /// value is always true.
        /// </summary>
        private bool AllocSimulatedBuffer(int size, out StreamingBuffer b)
        {
            b = _session.AllocStreamingBuffer(size);
            return true;
        }

        /// <summary>
        /// Dispose and Finalize do the same thing here: both close the session.
        /// </summary>
        public void Dispose()
        {
            Finalize();
        }

        /// <summary>
        /// Reset and initialization calls have nothing to act on and report success.
        /// </summary>
        public bool ResetGasket()
        {
            return true;
        }

        public bool ResetSandbox()
        {
            return true;
        }


        public bool InitializeBoard()
        {
            return true;
        }

        /// <summary>
        /// Reports the fixed RAMSizes.DRAM value converted to uint. Writes are ignored, so setting
        /// a different size never changes what is read back.
        /// </summary>
        public uint DRAMSize64
        {
            get { return (uint)RAMSizes.DRAM; }
            set { }
        }


        /// <summary>
        /// True only when the bool constructor found both the data file and an N5101A. No member
        /// changes it afterwards.
        /// </summary>
        public bool IsSimulatedDataAvail()
        {
            return _simulatedDataAvail;
        }

        /// <summary>
        /// Only records the length; nothing is allocated here. The value takes effect the next time
        /// EnableCaptureSource is set to true while no SimulatedData exists yet.
        /// </summary>
        public void PrepareDirectStreamToRam(long Length)
        {
            _captureSize = Length;
        }

        /// <summary>
        /// Write-only. Setting it to true builds the SimulatedData object once, and later true
        /// writes keep the first one, so a changed capture length is not picked up. Setting it to
        /// false does nothing, and without simulated data every write is ignored.
        /// </summary>
        public bool EnableCaptureSource
        {
            set
            {
                if (_simulatedDataAvail)
                {
                    if (value && _simulatedData == null)
                    {
                        // Convert.ToInt32 throws OverflowException when the stored length exceeds
                        // int.MaxValue, for example 3,000,000,000. A length never set is passed as
                        // 0.
                        _simulatedData = new SimulatedData(_fileName, System.Convert.ToInt32(_captureSize));
                    }
                }
            }
        }


        /// <summary>
        /// Reads true whether or not simulated data exists.
        /// </summary>
        public bool FIFODataAvail
        {
            get { return true; }
        }

        /// <summary>
        /// Fixed at 0. OverflowError, by contrast, reports only what was last written to it.
        /// </summary>
        public ulong ValidSamplesBeforeOverflow
        {
            get { return 0; }
        }

        /// <summary>
        /// Writes are dropped, so the count reads 0 no matter what was set.
        /// </summary>
        public ulong PlaybackNumberOfSamples
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// The playback and downlink calls below are empty: no waveform data is stored or sent.
        /// </summary>
        public void ClearDram()
        {
        }

        public void SendDownlinkWaveformBlock(byte[] dataBlock)
        {
        }

        public void PreSendDownlinkWaveform(uint TotalByteLen)
        {
        }

        public void PostSendDownlinkWaveform()
        {
        }

        public void SetEndingPowerLevel()
        {
        }

        /// <summary>
        /// Only round-trips the value; no playback call here reads it.
        /// </summary>
        public bool ZeroLastSample
        {
            get { return _zeroLastSample; }
            set { _zeroLastSample = value; }
        }

        public bool HWTriggerEnable
        {
            get { return _hwTriggerEnable; }
            set { _hwTriggerEnable = value; }
        }

        public void StartPlayback()
        {
        }

        public void StopPlayback()
        {
        }

        /// <summary>
        /// SMB routing, polarity and direction only echo what was written; nothing is routed.
        /// </summary>
        public ulong Smb0Routing
        {
            get { return _Smb0Routing; }
            set { _Smb0Routing = value; }
        }

        public bool Smb0Polarity
        {
            get { return _Smb0Polarity; }
            set { _Smb0Polarity = value; }
        }

        public ulong Smb1Routing
        {
            get { return _Smb1Routing; }
            set { _Smb1Routing = value; }
        }

        public bool Smb1Polarity
        {
            get { return _Smb1Polarity; }
            set { _Smb1Polarity = value; }
        }

        public ulong Smb2Routing
        {
            get { return _Smb2Routing; }
            set { _Smb2Routing = value; }
        }

        public bool Smb2Polarity
        {
            get { return _Smb2Polarity; }
            set { _Smb2Polarity = value; }
        }

        public ushort SmbDirection
        {
            get { return _SmbDirection; }
            set { _SmbDirection = value; }
        }


        /// <summary>
        /// The CM downlink and uplink transfers return a null IAsyncResult, and the matching End
        /// and Cancel calls ignore their argument, so the null can be passed back unchanged.
        /// </summary>
        public IAsyncResult BeginCmDownlink(ref StreamingBuffer buf, int offset, int count)
        {
            return null;
        }

        public void EndCmDownlink(IAsyncResult result)
        {
        }

        public IAsyncResult BeginCmUplink(ref StreamingBuffer buf, int offset, int count)
        {
            return null;
        }

        public void CancelCmUplink(IAsyncResult iasr)
        {
        }

        public void EndCmUplink(IAsyncResult result)
        {
        }

        /// <summary>
        /// CM trigger mode, state and pattern remember their last writes. PreCmUplink does not
        /// update them from its own arguments.
        /// </summary>
        public CmUplinkTriggerMode CmTriggerMode
        {
            get { return _cmUplinkTrigMode; }
            set { _cmUplinkTrigMode = value; }
        }

        public bool CmUplinkState
        {
            get { return _cmUplinkState; }
            set { _cmUplinkState = value; }
        }

        public ushort CmUplinkTriggerPattern
        {
            get { return _cmUplinkPattern; }
            set { _cmUplinkPattern = value; }
        }

        /// <summary>
        /// Reads 0 and discards writes.
        /// </summary>
        public ulong CmUplinkSize
        {
            get { return 0; }
            set { }
        }

        public void PreCmUplink(CmUplinkTriggerMode trigMode, ushort trigPattern)
        {
        }

        public void PostCmUplink()
        {
        }

        public void PreCmDownlink()
        {
        }

        public void PostCmDownlink()
        {
        }
        public void StartCmSend()
        {
        }

        public void StartCmCaptureOnly()
        {
        }

        public void ResetCm()
        {
        }
        /// <summary>
        /// Starts at 1 and returns whatever was last written.
        /// </summary>
        public ushort CmProtocolVersion
        {
            get { return _cmProtocolVersion; }
            set { _cmProtocolVersion = value; }
        }

        /// <summary>
        /// Passes the request straight to SimulatedData.BeginRead with the same buffer, offset and
        /// count, and returns null without simulated data, leaving buf untouched.
        /// EnableCaptureSource must have been set to true first, because _simulatedData is only
        /// created there.
        /// </summary>
        public IAsyncResult BeginUplink(ref StreamingBuffer buf, int offset, int count)
        {
            if (_simulatedDataAvail)
            {
                return _simulatedData.BeginRead(ref buf, offset, count);
            }
            else
                return null;
        }

        /// <summary>
        /// Completes a read that BeginUplink started on SimulatedData. With no simulated data, the
        /// result is ignored.
        /// </summary>
        public void EndUplink(IAsyncResult result)
        {
            if (_simulatedDataAvail)
            {
                _simulatedData.EndRead(result);
            }
        }

        /// <summary>
        /// Defaults to OverSamplingRatio.Two. The value is only stored and is not passed to
        /// SimulatedData.
        /// </summary>
        public OverSamplingRatio OverSamplingRatio
        {
            get { return _osr; }
            set { _osr = value; }
        }

        public bool OverflowError
        {
            get { return _overflowError; }
            set { _overflowError = value; }
        }

        /// <summary>
        /// Status polling yields a null token here and a 0 status word from EndStatus.
        /// </summary>
        public IAsyncResult BeginStatus()
        {
            return null;
        }


        public ulong EndStatus(IAsyncResult result)
        {
            return 0;
        }


        /// <summary>
        /// All PVD-mask controls read Dormant and discard writes.
        /// </summary>
        public PVD_Mask StreamOutput
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }


        public PVD_Mask StreamInput
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }

        public PVD_Mask PvdControl
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }

        public PVD_Mask AuxInControl
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }

        public PVD_Mask AuxOutControl
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }

        public PVD_Mask SmbControl
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }

        /// <summary>
        /// Unlike SmbControl above, the demodulator's SMB and GPIO words keep their last write,
        /// starting from 0.
        /// </summary>
        public ulong DemodSmbControl
        {
            get { return _smbControl; }
            set { _smbControl = value; }
        }


        public ulong DemodGpioControl
        {
            get { return _gpioControl; }
            set { _gpioControl = value; }
        }

        /// <summary>
        /// Scrambling-code and pilot-bit tables are accepted and discarded; nothing reads them
        /// back.
        /// </summary>
        public void InitScramblingCode(ulong[] scrambingCode)
        {
        }


        public void InitPilotBits(ulong[] pilotBits)
        {
        }

        public void StartDemod()
        {
        }


        public void StopDemod()
        {
        }
        /// <summary>
        /// Reports 0 for sync status, and the error-report and BER-reset calls below do nothing.
        /// </summary>
        public byte IsDemodSync()
        {
            return 0x0;
        }

        public void DemodResetErrorReport()
        {
        }

        public void DemodResetPilotRawBER()
        {
        }

        /// <summary>
        /// Allocates a fresh two-element zero array on every read, so a caller editing the array
        /// cannot affect later reads.
        /// </summary>
        public uint[] DemodPilotBer
        {
            get { return new uint[2] { 0, 0 }; }
        }

        /// <summary>
        /// The 103 to 105 low and high demod register words are separate stores, with no packing
        /// between the L and H halves.
        /// </summary>
        public ulong DemodReg103L
        {
            get { return _demodReg103L; }
            set { _demodReg103L = value; }
        }

        public ulong DemodReg104L
        {
            get { return _demodReg104L; }
            set { _demodReg104L = value; }
        }

        public ulong DemodReg105L
        {
            get { return _demodReg105L; }
            set { _demodReg105L = value; }
        }

        public ulong DemodReg103H
        {
            get { return _demodReg103H; }
            set { _demodReg103H = value; }
        }

        public ulong DemodReg104H
        {
            get { return _demodReg104H; }
            set {  _demodReg104H = value; }
        }

        public ulong DemodReg105H
        {
            get { return _demodReg105H; }
            set { _demodReg105H = value; }
        }

        /// <summary>
        /// Input selection is fixed to Stream, and writes have no effect.
        /// </summary>
        public DemodInput DemodInputSelect
        {
            get { return DemodInput.Stream; }
            set { }
        }

        public DemodChannel DemodChannelSelect
        {
            get { return _demodChannelSelect; }
            set { _demodChannelSelect = value; }
        }

        public DemodOsr DemodOsrSelect
        {
            get { return _demodOsrSelect; }
            set { _demodOsrSelect = value; }
        }

        public DemodInputWidthEnum DemodInputWidth
        {
            get { return _DemodInputWidth; }
            set { _DemodInputWidth = value; }
        }

        /// <summary>
        /// Fixed at IQ32bits and read-only, unlike DemodInputWidth, which round-trips.
        /// </summary>
        public DemodOutputWidthEnum DemodOutputWidth
        {
            get { return DemodOutputWidthEnum.IQ32bits; }
        }

        public DemodCodeSelect DemodScrambleCodeSelect
        {
            get { return _DemodScrambleCodeSelect; }
            set { _DemodScrambleCodeSelect = value; }
        }

        public DemodCodeSelect DemodPilotBitSelect
        {
            get { return _DemodPilotBitSelect; }
            set { _DemodPilotBitSelect = value; }
        }

        public int DemodDataScaling
        {
            get { return _DemodDataScaling; }
            set { _DemodDataScaling = value; }
        }

        public bool DemodDisableFractionalDelay
        {
            get { return _DemodDisableFractionalDelay; }
            set { _DemodDisableFractionalDelay = value; }
        }

        public bool DemodDisablePhaseCompensation
        {
            get { return _DemodDisablePhaseCompensation; }
            set { _DemodDisablePhaseCompensation = value; }
        }

        public uint DemodOutputBufferSize
        {
            get { return _DemodOutputBufferSize; }
            set { _DemodOutputBufferSize = value; }
        }

        public uint DemodFrameAccumulationForSync
        {
            get { return _DemodFrameAccumulationForSync; }
            set { _DemodFrameAccumulationForSync = value; }
        }

        public bool DemodExternalFrameTrigger
        {
            get { return _DemodExternalFrameTrigger; }
            set { _DemodExternalFrameTrigger = value; }
        }

        public uint DemodOutputBufferStatusThreshold
        {
            get { return _DemodOutputBufferStatusThreshold; }
            set { _DemodOutputBufferStatusThreshold = value; }
        }

        public DemodTestSelect DemodTestMode
        {
            get { return _DemodTestMode; }
            set { _DemodTestMode = value; }
        }

        public uint DemodTestModeData
        {
            get { return _DemodTestModeData; }
            set { _DemodTestModeData = value; }
        }

        /// <summary>
        /// Demod addresses, frame counters, acquisition, DLL and error readbacks are all constant
        /// zeros, and none reflects the settings stored above.
        /// </summary>
        public uint DemodInputReadAddr
        {
            get { return 0; }
        }

        public uint DemodInputWriteAddr
        {
            get { return 0; }
        }

        public uint[] DemodOutputReadWriteAddr
        {
            get { return new uint[2] { 0, 0 }; }
        }

        public int DemodOutputBufferUsagePercentage
        {
            get { return 0; }
        }

        public double DemodErrorReportPilotBer
        {
            get { return 0.0; }
        }

        public int DemodNumFramesReadyInput
        {
            get { return 0; }
        }

        public int DemodNumFramesReadyOutput
        {
            get { return 0; }
        }

        public uint DemodAcquMaxLocation
        {
            get { return 0; }
        }

        public uint DemodAcquMaxValue
        {
            get { return 0; }
        }

        public uint DemodDllRefIn
        {
            get { return 0; }
        }

        public uint DemodDllGain
        {
            get { return 0; }
        }

        public uint DemodDllTauFrac
        {
            get { return 0; }
        }

        public uint DemodDllTauInt
        {
            get { return 0; }
        }

        public uint DemodError
        {
            get { return 0; }
        }

        /// <summary>
        /// Write-only and ignored; no state here is reset.
        /// </summary>
        public DemodResetEnum DemodReset
        {
            set {}
        }

        public bool IsRec
        {
            get { return _isRec; }
            set { _isRec = value; }
        }

        public bool LinkReset
        {
            get { return _linkReset; }
            set { _linkReset = value; }
        }

        /// <summary>
        /// Always ResetState, regardless of LinkReset, LinkRate or the other link settings.
        /// </summary>
        public LinkSetupState LinkState
        {
            get { return LinkSetupState.ResetState; }
        }

        public Rate LinkRate
        {
            get { return _linkRate; }
            set { _linkRate = value; }
        }

        public SfpModuleOption LinkSfp
        {
            get { return _sfpModule; }
            set { _sfpModule = value; }
        }

        public ushort LinkRxWidth
        {
            get { return _linkWidth; }
            set { _linkWidth = value; }
        }

        public ushort RxStartPosition
        {
            get { return _startPosition; }
            set { _startPosition = value; }
        }

        /// <summary>
        /// Frame numbers are fixed at 0 on both transmit and receive.
        /// </summary>
        public uint LinkTxBfn
        {
            get { return 0; }
        }

        public ushort LinkTxHfn
        {
            get { return 0; }
        }

        public uint LinkRxBfn
        {
            get { return 0; }
        }

        public ushort LinkRxHfn
        {
            get { return 0; }
        }

        /// <summary>
        /// Downlink alarm and reset requests are write-only and dropped, and the uplink
        /// counterparts below always read false.
        /// </summary>
        public bool RequestReResetDL
        {

            set { }
        }
       
        public bool SdiAlarmDL
        {
             set { }
        }
        
        public bool RaiAlarmDL
        {
             set { }
        }
        public bool RequestReResetUL
        {
            get{ return false;}
        }

        public bool SdiAlarmUL
        {
            get{ return false;}
        }

        public bool LosAlarm
        {
            get{ return false;}
        }

        public bool LofAlarm
        {
            get{ return false;}
        }

        public bool RaiAlarm
        {
            get{ return false;}
        }

        /// <summary>
        /// The current rate is fixed at NoHdlc, while HdlcMaxRate keeps whatever was written.
        /// </summary>
        public HdlcRate HdlcCurrentRate
        {
            get { return HdlcRate.NoHdlc; }
        }

        public HdlcRate HdlcMaxRate
        {
            get { return _hdlcRate; }
            set { _hdlcRate = value; }
        }

        public IAsyncResult BeginBerDataAvail()
        {
            return null;
        }


        public ulong EndBerDataAvail(IAsyncResult iasr)
        {
            return 0;
        }

        public void LinkStatus()
        { }

        /// <summary>
        /// Takes the full clock configuration but stores none of it; ReferenceClockSource,
        /// ReferenceFrequencySource and ReferenceFrequency keep their own values.
        /// </summary>
        public void ClockSetup(Rate linkRate, SerdesType serdesType, ReferenceFrequencyOption referenceFrequency, InternalExternalType referenceFrequencySource, InternalExternalType referenceClockSource)
        {
        }

        public uint Sfp1Address
        {
            get { return _sfp1Address; }
            set { _sfp1Address = value; }
        }

        public RateOption Sfp1Rate
        {
            get { return _sfp1Rate; }
            set { _sfp1Rate = value; }
        }

        public bool Sfp1Enable
        {
            get { return _sfp1Enable; }
            set { _sfp1Enable = value; }
        }

        /// <summary>
        /// SFP data reads 0, and the presence, LOS and fault flags read false, even when Sfp1Enable
        /// or Sfp2Enable is true.
        /// </summary>
        public ushort Sfp1Data
        {
            get { return 0; }
        }

        public uint Sfp2Address
        {
            get { return _sfp2Address; }
            set { _sfp2Address = value; }
        }

        public RateOption Sfp2Rate
        {
            get { return _sfp2Rate; }
            set { _sfp2Rate = value; }
        }

        public bool Sfp2Enable
        {
            get { return _sfp2Enable; }
            set { _sfp2Enable = value; }
        }

        public ushort Sfp2Data
        {
            get { return 0; }
        }

        public bool Sfp1Present
        {
            get { return false; }
        }

        public bool Sfp1Los
        {
            get { return false; }
        }

        public bool Sfp1TxFault
        {
            get { return false; }
        }

        public bool Sfp2Present
        {
            get { return false; }
        }

        public bool Sfp2Los
        {
            get { return false; }
        }

        public bool Sfp2TxFault
        {
            get { return false; }
        }

        /// <summary>
        /// Never reports lock, whatever reference source is chosen.
        /// </summary>
        public bool IsReferenceClockLocked
        {
            get { return false; }
        }

        public InternalExternalType ReferenceClockSource
        {
            get { return _refClockSource; }
            set { _refClockSource = value; }
        }

        public InternalExternalType ReferenceFrequencySource
        {
            get { return _refFreqSource; }
            set { _refFreqSource = value; }
        }

        public ReferenceFrequencyOption ReferenceFrequency
        {
            get { return _refFreq; }
            set { _refFreq = value; }
        }

        /// <summary>
        /// Backed by _serdes1Reset; the value simply round-trips.
        /// </summary>
        public bool Serdes1State
        {
            get { return _serdes1Reset; }
            set { _serdes1Reset = value; }
        }

        public bool Serdes1DspPreEmp
        {
            get { return _serdes1DspPreEmp; }
            set { _serdes1DspPreEmp = value; }
        }

        public bool Serdes1DspEqualization
        {
            get { return _serdes1DspEqualization; }
            set { _serdes1DspEqualization = value; }
        }

        public bool Serdes1Loopback
        {
            get { return _serdes1Loopback; }
            set { _serdes1Loopback = value; }
        }

        /// <summary>
        /// SerDes 1 amplitude setting, stored and returned unchanged with no range check.
        /// </summary>
        public int AmplitudeControl
        {
            get { return _serdes1AmplitudeControl; }
            set { _serdes1AmplitudeControl = value; }
        }

        public ushort Serdes1Status
        {
            get { return 0; }
        }

        public uint Serdes1MdioControl
        {
            get { return _serdes1MdioControl; }
            set { _serdes1MdioControl = value; }
        }

        /// <summary>
        /// The MDIO write, read and address registers read 0 and drop writes; only
        /// Serdes1MdioControl keeps its value.
        /// </summary>
        public uint Serdes1MdioWrite
        {
            get { return 0; }
            set { }
        }

        public uint Serdes1MdioRead
        {
            get { return 0; }
        }

        public uint Serdes1MdioAddress
        {
            get { return 0; }
            set { }
        }

        public uint Serdes2Control
        {
            get { return _serdes2Control; }
            set { _serdes2Control = value; }
        }

        /// <summary>
        /// Backed by _serdes2Reset, like Serdes1State.
        /// </summary>
        public bool Serdes2State
        {
            
            get { return _serdes2Reset; }
            set { _serdes2Reset = value; }
        }

        public bool Serdes2Loopback
        {
            get { return _serdes2Loopback; }
            set { _serdes2Loopback = value; }
        }

        public bool Serdes2LOS
        {
            get { return false; }
        }

        /// <summary>
        /// Marker 1 and marker 2 settings each have their own fields, and each starts at its enum's
        /// zero value.
        /// </summary>
        public MarkerEventType MarkerSelect1
        {
            get { return _marker1Select; }
            set { _marker1Select = value; }
        }
        public PolarityType MarkerPolarity1
        {
            get { return _marker1Polarity; }
            set { _marker1Polarity = value; }
        }
        public MarkerModeType MarkerMode1
        {
            get { return _marker1Mode; }
            set { _marker1Mode = value; }
        }
        public uint MarkerDelay1
        {
            get { return _marker1Delay; }
            set { _marker1Delay = value; }
        }
        public MarkerEventType MarkerSelect2
        {
            get { return _marker2Select; }
            set { _marker2Select = value; }
        }
        public PolarityType MarkerPolarity2
        {
            get { return _marker2Polarity; }
            set { _marker2Polarity = value; }
        }
        public MarkerModeType MarkerMode2
        {
            get { return _marker2Mode; }
            set { _marker2Mode = value; }
        }
        public uint MarkerDelay2
        {
            get { return _marker2Delay; }
            set { _marker2Delay = value; }
        }

        /// <summary>
        /// Trigger settings round-trip, starting from the defaults declared with their fields.
        /// </summary>
        public bool TriggerMode
        {
            get { return _triggerMode; }
            set { _triggerMode = value; }
        }

        public TriggerSource StartTriggerSource
        {
            get { return _startSource; }
            set { _startSource = value; }
        }

        public uint StartTriggerDelay
        {
            get { return _startDelay; }
            set { _startDelay = value; }
        }

        public PolarityType StartTriggerPolarity
        {
            get { return _startPolarity; }
            set { _startPolarity = value; }
        }

        public TriggerSource StopTriggerSource
        {
            get { return _stopSource; }
            set { _stopSource = value; }
        }
        public PolarityType StopTriggerPolarity
        {
            get { return _stopPolarity; }
            set { _stopPolarity = value; }
        }

        public uint StopTriggerDelay
        {
            get { return _stopDelay; }
            set { _stopDelay = value; }
        }

        /// <summary>
        /// Timing measurement setup, start and stop do nothing.
        /// </summary>
        public void SetTimingMeasurementClock(SfpModuleOption curSfp, Rate curRate)
        {
        }

        public void StartTimingMeasurement()
        {
            
        }
        public void StopTimingMeasurement()
        {
        }

        /// <summary>
        /// Reports completion at once, and the result below is always 0.
        /// </summary>
        public bool IsTimingMeasurementCompleted()
        {
            return true;
        }

        public double GetTimingMeasurementResult()
        {
            return 0;
        }

        /// <summary>
        /// Reports the CPRI version as the literal text Simulated.
        /// </summary>
        public string CpriVersion
        {
             get { return "Simulated";}
        }

        /// <summary>
        /// The timestamp is January 1 of year 1, which equals DateTime.MinValue.
        /// </summary>
        public DateTime CpriTimeStamp
        {
            get { return new DateTime(1,1,1); }
        }
    }
}
