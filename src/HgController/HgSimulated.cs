using System;
using Agilent.BasebandStudio.N5101A;
using System.IO;
using System.Reflection;

namespace Agilent.BasebandStudio.N5103.Hardware
{
    public class HgSimulated : HgController
    {
        private N5101ASession _session;
        private string _fileName = "SimulatedData.bin";
        private long _captureSize;
        private SimulatedData _simulatedData;
        private bool _simulatedDataAvail;
        private ushort _cmProtocolVersion = 1;

        //For simulators to remember register values.
        private OverSamplingRatio _osr = OverSamplingRatio.Two;
        private ushort _cmUplinkPattern;
        private CmUplinkTriggerMode _cmUplinkTrigMode;
        private bool _cmUplinkState;
        private bool _overflowError;
        private ulong _smbControl = (ulong)0x0;
        private ulong _gpioControl = (ulong)0x0;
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
        private int _serdes1AmplituedControl;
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

        private bool _zeroLastSample;
        private bool _hwTriggerEnable;
        private ulong _Smb0Routing;
        private bool _Smb0Polarity;
        private ulong _Smb1Routing;
        private bool _Smb1Polarity;
        private ulong _Smb2Routing;
        private bool _Smb2Polarity;
        private ushort _SmbDirection;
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
            _simulatedDataAvail = false;
        }

        /// <summary>
        /// Creates an instance of the simulated hardware that reads simulated data through an N5101A.
        /// </summary>
        public HgSimulated(bool dif)
        {
            _simulatedDataAvail = false;       
            if (File.Exists(_fileName))
            {
                _simulatedDataAvail = true;
                _fileName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + Path.DirectorySeparatorChar + _fileName;
                N5101AResourceList resources = N5101AExplorer.Discover();
                if(resources.Count==0)
                {
                    _simulatedDataAvail=false;
                }
                else
                {
                    _session = resources[0].CreateSession();
                    _session.Open();
                }
            }
        }



        public void Finalize()
        {
            if (_session != null && _session.IsOpen)
                _session.Close();
        }

        public override N5101AResource CurrentN5101A
        {
            get { return null; }
            set
            {
                if (value != null)
                    throw new Exception("Simulated hardware can not be set to a real N5101A.");
            }
        }

        public override string GetHgBarCode()
        {
            return null;
        }

        public override void GetCpriInfo(out string barcode, out string serialNum, out string version)
        {
            barcode="N/A";
            serialNum="N/A";
            version="N/A";
        }

        public override int AllocBuffer(int size, out int offset, out  StreamingBuffer b)
        {
            offset = 0;
            b = null;
            return 0;
        }

        public override void AllocBuffer(int size, out StreamingBuffer b)
        {
            b = null;
            if (_simulatedDataAvail)
            {
                AllocSimulatedBuffer(size, out b);
            }
        }

        private bool AllocSimulatedBuffer(int size, out StreamingBuffer b)
        {
            b = _session.AllocStreamingBuffer(size);
            return true;
        }

        public override void Dispose()
        {
        }

        public override bool ResetGasket()
        {
            return true;
        }

        public override bool ResetSandbox()
        {
            return true;
        }


        public override bool InitializeBoard()
        {
            return true;
        }

        public override uint DRAMSize64
        {
            get { return (uint)1024 * 1024 * 256; }
            set { }
        }


        public bool IsSimulatedDataAvail()
        {
            return _simulatedDataAvail;
        }

        public override void PrepareDirectStreamToRam(long Length)
        {
            _captureSize = Length;
        }

        public override bool EnableCaptureSource
        {
            set
            {
                if (_simulatedDataAvail)
                {
                    if (value && _simulatedData == null)
                    {
                        _simulatedData = new SimulatedData(_fileName, System.Convert.ToInt32(_captureSize));
                    }
                }
            }
        }


        public override bool FIFODataAvail
        {
            get { return true; }
        }

        public override ulong ValidSamplesBeforeOverflow
        {
            get { return 0; }
        }

        public override ulong PlaybackNumberOfSamples
        {
            get { return 0; }
            set { }
        }

        public override void ClearDram()
        {
        }

        public override void SendDownlinkWaveformBlock(byte[] dataBlock)
        {
        }

        public override void PreSendDownlinkWaveform(uint TotalByteLen)
        {
        }

        public override void PostSendDownlinkWaveform()
        {
        }

        public override void SetEndingPowerLevel()
        {
        }

        public override bool ZeroLastSample
        {
            get { return _zeroLastSample; }
            set { _zeroLastSample = value; }
        }

        public override bool HWTriggerEnable
        {
            get { return _hwTriggerEnable; }
            set { _hwTriggerEnable = value; }
        }

        public override void StartPlayback()
        {
        }

        public override void StopPlayback()
        {
        }

        public override ulong Smb0Routing
        {
            get { return _Smb0Routing; }
            set { _Smb0Routing = value; }
        }

        public override bool Smb0Polarity
        {
            get { return _Smb0Polarity; }
            set { _Smb0Polarity = value; }
        }

        public override ulong Smb1Routing
        {
            get { return _Smb1Routing; }
            set { _Smb1Routing = value; }
        }

        public override bool Smb1Polarity
        {
            get { return _Smb1Polarity; }
            set { _Smb1Polarity = value; }
        }

        public override ulong Smb2Routing
        {
            get { return _Smb2Routing; }
            set { _Smb2Routing = value; }
        }

        public override bool Smb2Polarity
        {
            get { return _Smb2Polarity; }
            set { _Smb2Polarity = value; }
        }

        public override ushort SmbDirection
        {
            get { return 0; }
            set { _SmbDirection = value; }
        }


        public override IAsyncResult BeginCmDownlink(ref StreamingBuffer buf, int offset, int count)
        {
            return null;
        }

        public override void EndCmDownlink(IAsyncResult result)
        {
        }

        public override IAsyncResult BeginCmUplink(ref StreamingBuffer buf, int offset, int count)
        {
            return null;
        }

        public override void CancelCmUplink(IAsyncResult iasr)
        {
        }

        public override void EndCmUplink(IAsyncResult result)
        {
        }

        public override CmUplinkTriggerMode CmTriggerMode
        {
            get { return _cmUplinkTrigMode; }
            set { _cmUplinkTrigMode = value; }
        }

        public override bool CmUplinkState
        {
            get { return _cmUplinkState; }
            set { _cmUplinkState = value; }
        }

        public override ushort CmUplinkTriggerPattern
        {
            get { return _cmUplinkPattern; }
            set { _cmUplinkPattern = value; }
        }

        public override ulong CmUplinkSize
        {
            get { return 0; }
            set { }
        }

        public override void PreCmUplink(CmUplinkTriggerMode trigMode, ushort trigPattern)
        {
        }

        public override void PostCmUplink()
        {
        }

        public override void PreCmDownlink()
        {
        }

        public override void PostCmDownlink()
        {
        }
        public override void StartCmSend()
        {
        }

        public override void StartCmCaptureOnly()
        {
        }

        public override void ResetCm()
        {
        }
        public override ushort CmProtocolVersion
        {
            get { return _cmProtocolVersion; }
            set { _cmProtocolVersion = value; }
        }

        public override IAsyncResult BeginUplink(ref StreamingBuffer buf, int offset, int count)
        {
            if (_simulatedDataAvail)
            {
                return _simulatedData.BeginRead(ref buf, offset, count);
            }
            else
                return null;
        }

        public override void EndUplink(IAsyncResult result)
        {
            if (_simulatedDataAvail)
            {
                _simulatedData.EndRead(result);
            }
        }

        public override OverSamplingRatio OverSamplingRatio
        {
            get { return _osr; }
            set { _osr = value; }
        }

        public override bool OverflowError
        {
            get { return _overflowError; }
            set { _overflowError = value; }
        }

        public override IAsyncResult BeginStatus()
        {
            return null;
        }


        public override ulong EndStatus(IAsyncResult result)
        {
            return 0;
        }


        public override PVD_Mask StreamOutput
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }


        public override PVD_Mask StreamInput
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }

        public override PVD_Mask PvdControl
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }

        public override PVD_Mask AuxInControl
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }

        public override PVD_Mask AuxOutControl
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }

        public override PVD_Mask SmbControl
        {
            get { return PVD_Mask.Dormant; }
            set { }
        }

        public override ulong DemodSmbControl
        {
            get { return _smbControl; }
            set { _smbControl = value; }
        }


        public override ulong DemodGpioControl
        {
            get { return _gpioControl; }
            set { _gpioControl = value; }
        }

        public override void InitScramblingCode(ulong[] scrambingCode)
        {
        }


        public override void InitPilotBits(ulong[] pilotBits)
        {
        }

        public override void StartDemod()
        {
        }


        public override void StopDemod()
        {
        }
        public override byte IsDemodSync()
        {
            return 0x0;
        }

        public override void DemodResetErrorReport()
        {
        }

        public override void DemodResetPilotRawBER()
        {
        }

        public override uint[] DemodPilotBer
        {
            get { return new uint[2] { 0, 0 }; }
        }

        public override ulong DemodReg103L
        {
            get { return _demodReg103L; }
            set { _demodReg103L = value; }
        }

        public override ulong DemodReg104L
        {
            get { return _demodReg104L; }
            set { _demodReg104L = value; }
        }

        public override ulong DemodReg105L
        {
            get { return _demodReg105L; }
            set { _demodReg105L = value; }
        }

        public override ulong DemodReg103H
        {
            get { return _demodReg103H; }
            set { _demodReg103H = value; }
        }

        public override ulong DemodReg104H
        {
            get { return _demodReg104H; }
            set {  _demodReg104H = value; }
        }

        public override ulong DemodReg105H
        {
            get { return _demodReg105H; }
            set { _demodReg105H = value; }
        }

        public override DemodInput DemodInputSelect
        {
            get { return DemodInput.Stream; }
            set { }
        }

        public override DemodChannel DemodChannelSelect
        {
            get { return _demodChannelSelect; }
            set { _demodChannelSelect = value; }
        }

        public override DemodOsr DemodOsrSelect
        {
            get { return _demodOsrSelect; }
            set { _demodOsrSelect = value; }
        }

        public override DemodInputWidthEnum DemodInputWidth
        {
            get { return _DemodInputWidth; }
            set { _DemodInputWidth = value; }
        }

        public override DemodOutputWidthEnum DemodOutputWidth
        {
            get { return DemodOutputWidthEnum.IQ32bits; }
        }

        public override DemodCodeSelect DemodScrambleCodeSelect
        {
            get { return _DemodScrambleCodeSelect; }
            set { _DemodScrambleCodeSelect = value; }
        }

        public override DemodCodeSelect DemodPilotBitSelect
        {
            get { return _DemodPilotBitSelect; }
            set { _DemodPilotBitSelect = value; }
        }

        public override int DemodDataScaling
        {
            get { return _DemodDataScaling; }
            set { _DemodDataScaling = value; }
        }

        public override bool DemodDisableFractionalDelay
        {
            get { return _DemodDisableFractionalDelay; }
            set { _DemodDisableFractionalDelay = value; }
        }

        public override bool DemodDisablePhaseCompensation
        {
            get { return _DemodDisablePhaseCompensation; }
            set { _DemodDisablePhaseCompensation = value; }
        }

        public override uint DemodOutputBufferSize
        {
            get { return _DemodOutputBufferSize; }
            set { _DemodOutputBufferSize = value; }
        }

        public override uint DemodFrameAccumulationForSync
        {
            get { return _DemodFrameAccumulationForSync; }
            set { _DemodFrameAccumulationForSync = value; }
        }

        public override bool DemodExternalFrameTrigger
        {
            get { return _DemodExternalFrameTrigger; }
            set { _DemodExternalFrameTrigger = value; }
        }

        public override uint DemodOutputBufferStatusThreshold
        {
            get { return _DemodOutputBufferStatusThreshold; }
            set { _DemodOutputBufferStatusThreshold = value; }
        }

        public override DemodTestSelect DemodTestMode
        {
            get { return _DemodTestMode; }
            set { _DemodTestMode = value; }
        }

        public override uint DemodTestModeData
        {
            get { return _DemodTestModeData; }
            set { _DemodTestModeData = value; }
        }

        public override uint DemodInputReadAddr
        {
            get { return 0; }
        }

        public override uint DemodInputWriteAddr
        {
            get { return 0; }
        }

        public override uint[] DemodOutputReadWriteAddr
        {
            get { return new uint[2] { 0, 0 }; }
        }

        public override int DemodOutputBufferUsagePercentage
        {
            get { return 0; }
        }

        public override double DemodErrorReportPilotBer
        {
            get { return 0.0; }
        }

        public override int DemodNumFramesReadyInput
        {
            get { return 0; }
        }

        public override int DemodNumFramesReadyOutput
        {
            get { return 0; }
        }

        public override uint DemodAcquMaxLocation
        {
            get { return 0; }
        }

        public override uint DemodAcquMaxValue
        {
            get { return 0; }
        }

        public override uint DemodDllRefIn
        {
            get { return 0; }
        }

        public override uint DemodDllGain
        {
            get { return 0; }
        }

        public override uint DemodDllTauFrac
        {
            get { return 0; }
        }

        public override uint DemodDllTauInt
        {
            get { return 0; }
        }

        public override uint DemodError
        {
            get { return 0; }
        }

        public override DemodResetEnum DemodReset
        {
            set {}
        }

        public override bool IsRec
        {
            get { return _isRec; }
            set { _isRec = value; }
        }

        public override bool LinkReset
        {
            get { return _linkReset; }
            set { _linkReset = value; }
        }

        public override LinkSetupState LinkState
        {
            get { return LinkSetupState.ResetState; }
        }

        public override Rate LinkRate
        {
            get { return _linkRate; }
            set { _linkRate = value; }
        }

        public override SfpModuleOption LinkSfp
        {
            get { return _sfpModule; }
            set { _sfpModule = value; }
        }

        public override ushort LinkRxWidth
        {
            get { return _linkWidth; }
            set { _linkWidth = value; }
        }

        public override ushort RxStartPosition
        {
            get { return _startPosition; }
            set { _startPosition = value; }
        }

        public override uint LinkTxBfn
        {
            get { return 0; }
        }

        public override ushort LinkTxHfn
        {
            get { return 0; }
        }

        public override uint LinkRxBfn
        {
            get { return 0; }
        }

        public override ushort LinkRxHfn
        {
            get { return 0; }
        }

        public override bool RequestReResetDL
        {

            set { }
        }
       
        public override bool SdiAlarmDL
        {
             set { }
        }
        
        public override bool RaiAlarmDL
        {
             set { }
        }
        public override bool RequestReResetUL
        {
            get{ return false;}
        }

        public override bool SdiAlarmUL
        {
            get{ return false;}
        }

        public override bool LosAlarm
        {
            get{ return false;}
        }

        public override bool LofAlarm
        {
            get{ return false;}
        }

        public override bool RaiAlarm
        {
            get{ return false;}
        }

        public override HdlcRate HdlcCurrentRate
        {
            get { return HdlcRate.NoHdlc; }
        }

        public override HdlcRate HdlcMaxRate
        {
            get { return _hdlcRate; }
            set { _hdlcRate = value; }
        }

        public override IAsyncResult BeginBerDataAvail()
        {
            return null;
        }


        public override ulong EndBerDataAvail(IAsyncResult iasr)
        {
            return 0;
        }

        public override void LinkStatus()
        { }

        public override void ClockSetup(Rate linkRate, SerdesType serdesType, ReferenceFrequencyOption referenceFrequency, InternalExternalType referenceFrequencySource, InternalExternalType referenceClockSource)
        {
        }

        public override uint Sfp1Address
        {
            get { return _sfp1Address; }
            set { _sfp1Address = value; }
        }

        public override RateOption Sfp1Rate
        {
            get { return _sfp1Rate; }
            set { _sfp1Rate = value; }
        }

        public override bool Sfp1Enable
        {
            get { return _sfp1Enable; }
            set { _sfp1Enable = value; }
        }

        public override ushort Sfp1Data
        {
            get { return 0; }
        }

        public override uint Sfp2Address
        {
            get { return _sfp2Address; }
            set { _sfp2Address = value; }
        }

        public override RateOption Sfp2Rate
        {
            get { return _sfp2Rate; }
            set { _sfp2Rate = value; }
        }

        public override bool Sfp2Enable
        {
            get { return _sfp2Enable; }
            set { _sfp2Enable = value; }
        }

        public override ushort Sfp2Data
        {
            get { return 0; }
        }

        public override bool Sfp1Present
        {
            get { return false; }
        }

        public override bool Sfp1Los
        {
            get { return false; }
        }

        public override bool Sfp1TxFault
        {
            get { return false; }
        }

        public override bool Sfp2Present
        {
            get { return false; }
        }

        public override bool Sfp2Los
        {
            get { return false; }
        }

        public override bool Sfp2TxFault
        {
            get { return false; }
        }

        public override bool IsReferenceClockLocked
        {
            get { return false; }
        }

        public override InternalExternalType ReferenceClockSource
        {
            get { return _refClockSource; }
            set { _refClockSource = value; }
        }

        public override InternalExternalType ReferenceFrequencySource
        {
            get { return _refFreqSource; }
            set { _refFreqSource = value; }
        }

        public override ReferenceFrequencyOption ReferenceFrequency
        {
            get { return _refFreq; }
            set { _refFreq = value; }
        }

        public override bool Serdes1State
        {
            get { return _serdes1Reset; }
            set { _serdes1Reset = value; }
        }

        public override bool Serdes1DspPreEmp
        {
            get { return _serdes1DspPreEmp; }
            set { _serdes1DspPreEmp = value; }
        }

        public override bool Serdes1DspEqualization
        {
            get { return _serdes1DspEqualization; }
            set { _serdes1DspEqualization = value; }
        }

        public override bool Serdes1Loopback
        {
            get { return _serdes1Loopback; }
            set { _serdes1Loopback = value; }
        }

        public override int AmplitudeControl
        {
            get { return _serdes1AmplituedControl; }
            set { _serdes1AmplituedControl = value; }
        }

        public override ushort Serdes1Status
        {
            get { return 0; }
        }

        public override uint Serdes1MdioControl
        {
            get { return _serdes1MdioControl; }
            set { _serdes1MdioControl = value; }
        }

        public override uint Serdes1MdioWrite
        {
            get { return 0; }
            set { }
        }

        public override uint Serdes1MdioRead
        {
            get { return 0; }
        }

        public override uint Serdes1MdioAddress
        {
            get { return 0; }
            set { }
        }

        public override uint Serdes2Control
        {
            get { return _serdes2Control; }
            set { _serdes2Control = value; }
        }

        public override bool Serdes2State
        {
            
            get { return _serdes2Reset; }
            set { _serdes2Reset = value; }
        }

        public override bool Serdes2Loopback
        {
            get { return _serdes2Loopback; }
            set { _serdes2Loopback = value; }
        }

        public override bool Serdes2LOS
        {
            get { return false; }
        }

        public override MarkerEventType MarkerSelect1
        {
            get { return _marker1Select; }
            set { _marker1Select = value; }
        }
        public override PolarityType MarkerPolarity1
        {
            get { return _marker1Polarity; }
            set { _marker1Polarity = value; }
        }
        public override MarkerModeType MarkerMode1
        {
            get { return _marker1Mode; }
            set { _marker1Mode = value; }
        }
        public override uint MarkerDelay1
        {
            get { return _marker1Delay; }
            set { _marker1Delay = value; }
        }
        public override MarkerEventType MarkerSelect2
        {
            get { return _marker2Select; }
            set { _marker2Select = value; }
        }
        public override PolarityType MarkerPolarity2
        {
            get { return _marker2Polarity; }
            set { _marker2Polarity = value; }
        }
        public override MarkerModeType MarkerMode2
        {
            get { return _marker2Mode; }
            set { _marker2Mode = value; }
        }
        public override uint MarkerDelay2
        {
            get { return _marker2Delay; }
            set { _marker2Delay = value; }
        }

        public override bool TriggerMode
        {
            get { return _triggerMode; }
            set { _triggerMode = value; }
        }

        public override TriggerSource StartTriggerSource
        {
            get { return _startSource; }
            set { _startSource = value; }
        }

        public override uint StartTriggerDelay
        {
            get { return _startDelay; }
            set { _startDelay = value; }
        }

        public override PolarityType StartTriggerPolarity
        {
            get { return _startPolarity; }
            set { _startPolarity = value; }
        }

        public override TriggerSource StopTriggerSource
        {
            get { return _stopSource; }
            set { _stopSource = value; }
        }
        public override PolarityType StopTriggerPolarity
        {
            get { return _stopPolarity; }
            set { _stopPolarity = value; }
        }

        public override uint StopTriggerDelay
        {
            get { return _stopDelay; }
            set { _stopDelay = value; }
        }

        public override void SetTimingMeasurementClock(SfpModuleOption curSfp, Rate curRate)
        {
        }

        public override void StartTimingMeasurement()
        {
            
        }
        public override void StopTimingMeasurement()
        {
        }

        public override bool IsTimingMeasurementCompleted()
        {
            return true;
        }

        public override double GetTimingMeasurementResult()
        {
            return 0;
        }

        public override string CpriVersion
        {
             get { return "Simulated";}
        }

        public override DateTime CpriTimeStamp
        {
            get { return new DateTime(1,1,1); }
        }
    }
}
