/*
 * Declares the numbers and the contract used to drive the board's hardware. Internal ushort enums
 * hold register addresses grouped by block: capture, link, demodulator, playback, timing and
 * others. Public enums hold the setting values that callers pass in and read back. The
 * HgController interface lists the operations and properties a caller works through. Nothing here
 * executes: the enums are plain numbers, and the interface only declares signatures. The compiler
 * does not check addresses in different enums against one another, so a new register number should
 * be searched for across every ushort enum.
 */
namespace Agilent.BasebandStudio.N5103.Hardware
{
    using Agilent.BasebandStudio.N5101A;
    using Agilent.BasebandStudio.N5103;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Has the same (object, EventArgs) shape as System.EventHandler, so any method written for
    /// EventHandler also fits this delegate.
    /// </summary>
    public delegate void FpgaLoadedHandler(object sender, EventArgs e);

    /// <summary>
    /// Members take the implicit values Main = 0, Aux = 1 and External = 2, so
    /// default(ActiveVCOType) is Main.
    /// </summary>
    public enum ActiveVCOType
    {
        Main,
        Aux,
        External
    }

    public enum AUX_R_REGType
    {
        MainLockDetect,
        AuxLockDetect,
        HighOutput
    }

    /// <summary>
    /// Register numbers for the capture block. Entries mix hex and decimal: FIFOValidCnt = 60 is
    /// 0x3c, DRAM_Storage_Done = 70 is 0x46 and DRAM_En_Write = 80 is 0x50. Each value from 0x38
    /// through 0x4e appears once, 0x4f is unused, and the SSIO group sits apart at 0x65 to 0x6a.
    /// </summary>
    internal enum CaptureRegs : ushort
    {
        ResetSubSystems = 0x49,
        InputSelect = 0x47,
        SampleRate = 0x4b,
        SampleCounter = 0x4a,
        TriggerSelect = 0x4c,
        TrigCompData = 0x4d,
        TriggerHoldOff = 0x4e,
        DRAMWriteStartStop = 0x41,
        DRAMReadStartStop = 0x42,
        DRAMTriggerAddr = 0x3b,
        DRAM_Pre_Trig_Count = 0x3d,
        DRAM_Triggered = 0x39,
        DRAM_Storage_Done = 70,
        SRAM_FIFO_State = 0x3a,
        FIFOValidCnt = 60,
        OddNotEvenSample = 0x3f,
        DRAM_Pos_Trig_Count = 0x3e,
        DRAM_En_Write = 80,
        DRAM_En_Read = 0x45,
        Sel_SnotD = 0x43,
        RAMsize = 0x44,
        FIFOThreashhold = 0x40,
        /// <summary>
        /// These six numbers, 0x65 to 0x6a, are also used by Demod.ScrCodeAddr through
        /// Demod.OutputAddress. Once either value is cast to ushort, nothing tells the two sets
        /// apart.
        /// </summary>
        SSIO_TX = 0x65,
        SSIO_Ctrl = 0x66,
        SSIO_Status = 0x67,
        SSIO_rx = 0x68,
        SSIO_Count = 0x69,
        SSIO_Prog_Ctrl = 0x6a,
        Source_Enable = 0x48,
        Version = 0x38
    }

    /// <summary>
    /// Addresses fall in two groups: 0x52 to 0x58 for mode, rate, mux and reset, and 0xb7 to 0xcb
    /// for receive control, trigger pattern and version.
    /// </summary>
    internal enum CmRegs : ushort
    {
        CM_TX_RESET = 0x58,
        LINK_RATE_HG = 0x55,
        CM_TX_MUX = 0x57,
        HG_MODE_SEL = 0x52,
        RX_CNTRL = 0xb7,
        RX_TRIG_PATTERN = 0xcb,
        CM_VERSION = 0xc9
    }

    /// <summary>
    /// PreCmUplink takes this mode together with a ushort pattern, and the same pair is also
    /// exposed as the CmTriggerMode and CmUplinkTriggerPattern properties.
    /// </summary>
    public enum CmUplinkTriggerMode
    {
        Immediate,
        PatternSearch
    }

    /// <summary>
    /// Decimal entries equal these hex values: PVD_Control = 120 is 0x78, InitSelect = 100 is 0x64,
    /// PilotBer = 110 is 0x6e and AUXIO_Status_4 = 130 is 0x82. Together the members cover 0x64 to
    /// 0x72 and 0x78 to 0x83 with no gaps.
    /// </summary>
    internal enum Demod : ushort
    {
        PVD_Control = 120,
        GPIO_Control = 0x79,
        SMB_Control = 0x7a,
        AUXIO_Control_1 = 0x7b,
        AUXIO_Control_2 = 0x7c,
        AUXIO_Control_3 = 0x7d,
        AUXIO_Control_4 = 0x7e,
        AUXIO_Status_1 = 0x7f,
        AUXIO_Status_2 = 0x80,
        AUXIO_Status_3 = 0x81,
        AUXIO_Status_4 = 130,
        AUXIO_Status_5 = 0x83,
        InitSelect = 100,
        ScrCodeAddr = 0x65,
        PilotBitsAddr = 0x66,
        Param1 = 0x67,
        Param2 = 0x68,
        TestMode = 0x69,
        InputAddress = 0x6a,
        OutputAddress = 0x6b,
        NumInputFrames = 0x6c,
        CodeAcquisition = 0x6d,
        PilotBer = 110,
        DllRefInGain = 0x6f,
        DllTau = 0x70,
        ErrorReport = 0x71,
        Resets = 0x72
    }

    public enum DemodChannel
    {
        dpdch,
        dpcch
    }

    public enum DemodCodeSelect
    {
        Downloaded,
        Internal
    }

    /// <summary>
    /// Apart from Idle = 0, the members are single bits 1, 2, 4 and 8, declared out of numeric
    /// order. There is no [Flags] attribute, so ToString on a combined value such as 3 prints the
    /// number rather than member names.
    /// </summary>
    public enum DemodInitFuncSelect
    {
        Idle = 0,
        ReadPilotBits = 8,
        ReadScramblingCode = 2,
        WritePilotBits = 4,
        WriteScramblingCode = 1
    }

    public enum DemodInput
    {
        Stream,
        GPIO,
        AuxIO
    }

    /// <summary>
    /// For widths 4 to 10, the code equals 11 minus the width: Bits8 = 11 - 8 = 3 and Bits4 = 11 -
    /// 4 = 7. Bits16 breaks the pattern with 0. Because 0 is also default(DemodInputWidthEnum), an
    /// unset value reads as Bits16.
    /// </summary>
    public enum DemodInputWidthEnum
    {
        Bits10 = 1,
        Bits16 = 0,
        Bits4 = 7,
        Bits5 = 6,
        Bits6 = 5,
        Bits7 = 4,
        Bits8 = 3,
        Bits9 = 2
    }

    public enum DemodIntermediatePoint
    {
        x2AfterInputBuffer = 0,
        x1AfterFractionalDelay = 1,
        DescrambledData = 2,
        DespreadData = 3,
        PhaseComp = 4,
        TimingEst = 5
    }

    /// <summary>
    /// x2 = 0 and x4 = 1 are codes, not ratios. OverSamplingRatio stores the ratio itself (Two = 2,
    /// Four = 4), so casting between the two enums does not map one setting onto the other.
    /// </summary>
    public enum DemodOsr
    {
        x2,
        x4
    }

    /// <summary>
    /// IQ32bits is the only member, and the matching DemodOutputWidth property in HgController is
    /// get-only.
    /// </summary>
    public enum DemodOutputWidthEnum
    {
        IQ32bits = 0
    }

    /// <summary>
    /// ResetDemod is 0, so OR-ing it into a mix of the other bits (2, 4, 8) leaves that value
    /// unchanged. A combined value of 0 can only read as ResetDemod.
    /// </summary>
    public enum DemodResetEnum
    {
        ResetDemod = 0,
        ResetRawPilot = 2,
        ResetParameters = 4,
        ResetErrorReport = 8
    }

    public enum DemodTestSelect
    {
        NormalMode,
        OutputCodePreceedDemod,
        OutputInputDataAfterScaling,
        OutputIntermediate,
        SpecifyFrameStart
    }

    public enum GainType
    {
        High,
        Low,
        Gain0
    }

    /// <summary>
    /// The implicit values run from NoHdlc = 0 through Invalid = 6, so the named rates R240kbps to
    /// R3840kbps are 1 to 5.
    /// </summary>
    public enum HdlcRate
    {
        NoHdlc,
        R240kbps,
        R480kbps,
        R960kbps,
        R1920kbps,
        R3840kbps,
        Invalid
    }

    /// <summary>
    /// Declares Dispose without extending IDisposable, so a using statement will not accept a
    /// variable typed as HgController. Asynchronous transfers use paired methods: each Begin method
    /// returns an IAsyncResult, and its End counterpart takes one.
    /// </summary>
    public interface HgController
    {
        N5101AResource CurrentN5101A { get; set; }
        string GetHgBarCode();
        void GetCpriInfo(out string barcode, out string serialNum, out string version);
        int AllocBuffer(int size, out int offset, out StreamingBuffer b);
        void AllocBuffer(int size, out StreamingBuffer b);
        void Dispose();
        bool ResetGasket();
        bool ResetSandbox();
        bool InitializeBoard();
        void PrepareDirectStreamToRam(long Length);
        /// <summary>
        /// This property is write-only, as are RequestReResetDL, SdiAlarmDL and RaiAlarmDL, so
        /// their current values cannot be read back through this interface.
        /// </summary>
        bool EnableCaptureSource { set; }
        bool FIFODataAvail { get; }
        ulong ValidSamplesBeforeOverflow { get; }
        uint DRAMSize64 { get; set; }
        OverSamplingRatio OverSamplingRatio { get; set; }
        void ClearDram();
        void SendDownlinkWaveformBlock(byte[] dataBlock);
        /// <summary>
        /// The total length is a uint, which limits one waveform described this way to
        /// 4,294,967,295 bytes. The data itself arrives as separate byte arrays through
        /// SendDownlinkWaveformBlock.
        /// </summary>
        void PreSendDownlinkWaveform(uint TotalByteLen);
        void PostSendDownlinkWaveform();
        ulong PlaybackNumberOfSamples { get; }
        void SetEndingPowerLevel();
        bool ZeroLastSample { get; set; }
        bool HWTriggerEnable { get; set; }
        void StartPlayback();
        void StopPlayback();
        ulong Smb0Routing { get; set; }
        bool Smb0Polarity { get; set; }
        ulong Smb1Routing { get; set; }
        bool Smb1Polarity { get; set; }
        ulong Smb2Routing { get; set; }
        bool Smb2Polarity { get; set; }
        ushort SmbDirection { get; set; }
        string CpriVersion { get; }
        DateTime CpriTimeStamp { get; }
        /// <summary>
        /// Sets in one call the values that LinkRate, ReferenceFrequency, ReferenceFrequencySource
        /// and ReferenceClockSource expose as separate properties. serdesType has no matching
        /// property.
        /// </summary>
        void ClockSetup(Rate linkRate, SerdesType serdesType, ReferenceFrequencyOption referenceFrequency, InternalExternalType referenceFrequencySource, InternalExternalType referenceClockSource);
        bool IsRec { get; set; }
        bool LinkReset { get; set; }
        Rate LinkRate { get; set; }
        SfpModuleOption LinkSfp { get; set; }
        ushort LinkRxWidth { get; set; }
        ushort RxStartPosition { get; set; }
        uint LinkTxBfn { get; }
        ushort LinkTxHfn { get; }
        uint LinkRxBfn { get; }
        ushort LinkRxHfn { get; }
        bool RequestReResetUL { get; }
        bool SdiAlarmUL { get; }
        /// <summary>
        /// The downlink flags are write-only, while their uplink counterparts RequestReResetUL and
        /// SdiAlarmUL are read-only.
        /// </summary>
        bool RequestReResetDL { set; }

        bool SdiAlarmDL { set; }

        bool RaiAlarmDL { set; }
        bool LosAlarm { get; }
        bool LofAlarm { get; }
        bool RaiAlarm { get; }
        HdlcRate HdlcCurrentRate { get; }
        HdlcRate HdlcMaxRate { get; set; }
        /// <summary>
        /// The ulong result is available only from EndBerDataAvail, which takes the IAsyncResult
        /// returned here.
        /// </summary>
        IAsyncResult BeginBerDataAvail();
        ulong EndBerDataAvail(IAsyncResult iasr);
        void LinkStatus();
        uint Sfp1Address { get; set; }
        RateOption Sfp1Rate { get; set; }
        bool Sfp1Enable { get; set; }
        ushort Sfp1Data { get; }
        uint Sfp2Address { get; set; }
        RateOption Sfp2Rate { get; set; }
        bool Sfp2Enable { get; set; }
        ushort Sfp2Data { get; }
        bool Sfp1Present { get; }
        bool Sfp1Los { get; }
        bool Sfp1TxFault { get; }
        bool Sfp2Present { get; }
        bool Sfp2Los { get; }
        bool Sfp2TxFault { get; }
        bool IsReferenceClockLocked { get; }
        InternalExternalType ReferenceClockSource { get; set; }
        InternalExternalType ReferenceFrequencySource { get; set; }
        ReferenceFrequencyOption ReferenceFrequency { get; set; }
        bool Serdes1State { get; set; }
        bool Serdes1DspPreEmp { get; set; }
        bool Serdes1DspEqualization { get; set; }
        bool Serdes1Loopback { get; set; }
        ushort Serdes1Status { get; }
        uint Serdes1MdioControl { get; set; }
        uint Serdes1MdioWrite { get; set; }
        /// <summary>
        /// The MDIO read value is get-only, while the control, write and address values are
        /// settable.
        /// </summary>
        uint Serdes1MdioRead { get; }
        uint Serdes1MdioAddress { get; set; }
        int AmplitudeControl { get; set; }
        uint Serdes2Control { get; set; }
        bool Serdes2State { get; set; }
        bool Serdes2Loopback { get; set; }
        bool Serdes2LOS { get; }
        MarkerEventType MarkerSelect1 { get; set; }
        PolarityType MarkerPolarity1 { get; set; }
        MarkerModeType MarkerMode1 { get; set; }
        uint MarkerDelay1 { get; set; }
        MarkerEventType MarkerSelect2 { get; set; }
        PolarityType MarkerPolarity2 { get; set; }
        MarkerModeType MarkerMode2 { get; set; }
        uint MarkerDelay2 { get; set; }
        bool TriggerMode { get; set; }
        TriggerSource StartTriggerSource { get; set; }
        PolarityType StartTriggerPolarity { get; set; }
        uint StartTriggerDelay { get; set; }
        TriggerSource StopTriggerSource { get; set; }
        PolarityType StopTriggerPolarity { get; set; }
        uint StopTriggerDelay { get; set; }
        void SetTimingMeasurementClock(SfpModuleOption sfp, Rate rate);
        void StartTimingMeasurement();
        void StopTimingMeasurement();
        bool IsTimingMeasurementCompleted();
        double GetTimingMeasurementResult();
        /// <summary>
        /// The buffer is passed by ref, so an implementation may replace the caller's
        /// StreamingBuffer reference itself, not only fill it. The same holds for BeginCmUplink and
        /// BeginUplink.
        /// </summary>
        IAsyncResult BeginCmDownlink(ref StreamingBuffer buf, int offset, int count);
        void EndCmDownlink(IAsyncResult result);
        IAsyncResult BeginCmUplink(ref StreamingBuffer buf, int offset, int count);
        void EndCmUplink(IAsyncResult result);
        /// <summary>
        /// Takes the IAsyncResult returned by BeginCmUplink, the same object that EndCmUplink
        /// accepts.
        /// </summary>
        void CancelCmUplink(IAsyncResult iasr);
        void PreCmDownlink();
        void PostCmDownlink();
        void StartCmSend();
        void StartCmCaptureOnly();
        CmUplinkTriggerMode CmTriggerMode { get; set; }
        bool CmUplinkState { get; set; }
        ushort CmUplinkTriggerPattern { get; set; }
        ulong CmUplinkSize { get; set; }
        void PreCmUplink(CmUplinkTriggerMode trigMode, ushort trigPattern);
        void PostCmUplink();
        void ResetCm();
        ushort CmProtocolVersion { get; set; }
        /// <summary>
        /// Both methods take ulong arrays. DemodScrambleCodeSelect and DemodPilotBitSelect each
        /// choose between Downloaded and Internal.
        /// </summary>
        void InitScramblingCode(ulong[] scrambingCode);
        void InitPilotBits(ulong[] pilotBits);
        PVD_Mask StreamOutput { get; set; }
        PVD_Mask StreamInput { get; set; }
        PVD_Mask PvdControl { get; set; }
        PVD_Mask AuxInControl { get; set; }
        PVD_Mask AuxOutControl { get; set; }
        PVD_Mask SmbControl { get; set; }
        ulong DemodSmbControl { get; set; }
        ulong DemodGpioControl { get; set; }
        void StartDemod();
        void StopDemod();
        void DemodResetErrorReport();
        void DemodResetPilotRawBER();
        ulong DemodReg103L { get; set; }
        ulong DemodReg104L { get; set; }
        ulong DemodReg105L { get; set; }
        ulong DemodReg103H { get; set; }
        ulong DemodReg104H { get; set; }
        ulong DemodReg105H { get; set; }
        uint[] DemodPilotBer { get; }
        DemodInput DemodInputSelect { get; set; }
        DemodChannel DemodChannelSelect { get; set; }
        DemodOsr DemodOsrSelect { get; set; }
        DemodInputWidthEnum DemodInputWidth { get; set; }
        DemodOutputWidthEnum DemodOutputWidth { get; }
        DemodCodeSelect DemodScrambleCodeSelect { get; set; }
        DemodCodeSelect DemodPilotBitSelect { get; set; }
        int DemodDataScaling { get; set; }
        bool DemodDisableFractionalDelay { get; set; }
        bool DemodDisablePhaseCompensation { get; set; }
        uint DemodOutputBufferSize { get; set; }
        uint DemodFrameAccumulationForSync { get; set; }
        bool DemodExternalFrameTrigger { get; set; }
        uint DemodOutputBufferStatusThreshold { get; set; }
        DemodTestSelect DemodTestMode { get; set; }
        uint DemodTestModeData { get; set; }
        uint DemodInputReadAddr { get; }
        uint DemodInputWriteAddr { get; }
        uint[] DemodOutputReadWriteAddr { get; }
        int DemodOutputBufferUsagePercentage { get; }
        double DemodErrorReportPilotBer { get; }
        int DemodNumFramesReadyInput { get; }
        int DemodNumFramesReadyOutput { get; }
        uint DemodAcquMaxLocation { get; }
        uint DemodAcquMaxValue { get; }
        uint DemodDllRefIn { get; }
        uint DemodDllGain { get; }
        uint DemodDllTauFrac { get; }
        uint DemodDllTauInt { get; }
        bool OverflowError { get; set; }
        IAsyncResult BeginUplink(ref StreamingBuffer buf, int offset, int count);
        void EndUplink(IAsyncResult result);
        IAsyncResult BeginStatus();
        ulong EndStatus(IAsyncResult result);
        LinkSetupState LinkState { get; }
    }

    /// <summary>
    /// External = 0 and Internal = 1, so a field of this type that is never assigned reads as
    /// External.
    /// </summary>
    public enum InternalExternalType
    {
        External,
        Internal
    }

    /// <summary>
    /// The four RxSub2W registers are not consecutive: W0 is 0xd4, W1 is 0xd5, W2 is 0xcc and W3 is
    /// 0xd7. W2 sits next to LatchMask (0xcd) and LatchedStatus (0xce) instead.
    /// </summary>
    internal enum LinkManagement : ushort
    {
        StatusCodeAlarm = 0xd0,
        MiscStatus = 0xd1,
        HdlcRate = 0xc6,
        RxSub2W0 = 0xd4,
        RxSub2W1 = 0xd5,
        RxSub2W2 = 0xcc,
        LatchedStatus = 0xce,
        LatchMask = 0xcd,
        RxSub2W3 = 0xd7
    }

    /// <summary>
    /// BFN_TX_NR = 180 is 0xb4, so the three frame-number registers sit at consecutive addresses
    /// 0xb4, 0xb5 and 0xb6.
    /// </summary>
    internal enum LinkSetup : ushort
    {
        LINK_RATE = 0xb3,
        RX_WIDTH = 0xa2,
        BFN_TX_NR = 180,
        BFN_RX_NR = 0xb5,
        HFN_TXRX_NR = 0xb6
    }

    /// <summary>
    /// The values are not contiguous (0, 1, 2, 3, 11, 15). Casting a raw number such as 7 gives a
    /// value equal to no member, and ToString prints it as 7.
    /// </summary>
    public enum LinkSetupState
    {
        ResetState = 0,
        L1Synchronization = 1,
        ProtocolSetup = 2,
        L2SetUp = 3,
        PassiveMode = 11,
        ActiveMode = 15
    }

    /// <summary>
    /// The value 8 is skipped between ULNodeBFrame = 7 and RefClock = 9, so casting 8 to this type
    /// names no member.
    /// </summary>
    public enum MarkerEventType
    {
        TXSync = 0,
        DLBasicFrame = 1,
        DLHyperFrame = 2,
        DLNodeBFrame = 3,
        RXSync = 4,
        ULBasicFrame = 5,
        ULHyperFrame = 6,
        ULNodeBFrame = 7,
        RefClock = 9,
        RFPulseDetect = 10
    }

    public enum MarkerModeType
    {
        Off,
        On
    }

    public enum MarkerOffset
    {
        OffsetMax,
        Offset,
        Uncertainty
    }

    /// <summary>
    /// CPRI_U2_TIME = 160 is 0xa0, which keeps most entries in 0xa0 to 0xc2. CPLD_GPIO_EN sits
    /// apart at 0x51.
    /// </summary>
    internal enum Misc : ushort
    {
        CPRI_U2_TIME = 160,
        CPRI_U2_VER = 0xc1,
        CPRI_U2_TEST = 0xa1,
        STATUS_MONITOR = 0xb2,
        DCM_reset = 0xc2,
        CPLD_GPIO_EN = 0x51
    }

    /// <summary>
    /// Falling sets bit 2 (value 4), and Rising is 0, which is also default(N5101_Trigger_Edge).
    /// </summary>
    internal enum N5101_Trigger_Edge : ulong
    {
        Falling = 4UL,
        Rising = 0UL
    }

    /// <summary>
    /// The members are declared out of numeric order, but their values cover 0 to 6 with no gaps:
    /// FREE 0, ABS 1, I2Q2 2, PCI 3, DSIM1 4, DSIM2 5, DSIM1or2 6.
    /// </summary>
    internal enum N5101_Trigger_SelectTrigger : ulong
    {
        ABS = 1UL,
        DSIM1 = 4UL,
        DSIM1or2 = 6UL,
        DSIM2 = 5UL,
        FREE = 0UL,
        I2Q2 = 2UL,
        PCI = 3UL
    }

    /// <summary>
    /// The explicit values equal the ratio itself, so casting gives 2 or 4 directly.
    /// default(OverSamplingRatio) is 0, which is neither member.
    /// </summary>
    public enum OverSamplingRatio
    {
        Two = 2,
        Four = 4
    }

    public enum PolarityType
    {
        Positive,
        Negative
    }

    /// <summary>
    /// The values are sequential 0 to 3, not bit flags: OR-ing Playback (1) with Capture (2) gives
    /// 3, which is Demod.
    /// </summary>
    public enum PVD_Mask
    {
        Dormant,
        Playback,
        Capture,
        Demod
    }

    /// <summary>
    /// Addresses run from 1 to 0x32. The decimal entries are DynMarkerPulsePeriod = 20 (0x14),
    /// DramSize = 40 (0x28) and BumpSramDcm = 50 (0x32). 0x0f, 0x18 to 0x1f and 0x27 are unused,
    /// and DataReady = 0x16 is declared out of order.
    /// </summary>
    internal enum PlaybackRegs : ushort
    {
        Version = 1,
        Samples = 2,
        SamplesReceived = 3,
        SamplesSent = 4,
        UnderflowCount = 5,
        TestMode = 6,
        Prefill = 7,
        DataReady = 0x16,
        MarkerDataSelect = 8,
        MarkerSelect = 9,
        MarkerInvert = 10,
        EndingPower = 11,
        Delay = 12,
        MarkerDelay = 13,
        ZerosOnWaveformEnd = 14,
        MarkerComparator = 0x10,
        MarkerLimits = 0x11,
        DynMarkerSelect = 0x12,
        DynMarkerPulseOS = 0x13,
        DynMarkerPulsePeriod = 20,
        DynMarkerPulseWidth = 0x15,
        MarkerOnOff = 0x17,
        SmbInputSetup = 0x20,
        SmbOutputSetup = 0x21,
        SmbDelay = 0x22,
        SmbDirection = 0x23,
        Formating = 0x24,
        UpsampleRate = 0x25,
        DramNotSram = 0x26,
        PhaseAdjustDirection = 0x30,
        SramDcm = 0x31,
        BumpSramDcm = 50,
        DramSize = 40,
        DramWriteAddress = 0x29,
        DramReadAddress = 0x2a,
        DramReadNotWrite = 0x2b,
        DramInit = 0x2c,
        DramDcmDir1 = 0x2d,
        DramDcmDir2 = 0x2e,
        DramStatus = 0x2f
    }

    /// <summary>
    /// DRAM = 0x10000000 is 268,435,456 and SRAM = 0x100000 is 1,048,576, a ratio of 256.
    /// </summary>
    internal enum RAMSizes
    {
        DRAM = 0x10000000,
        SRAM = 0x100000
    }

    /// <summary>
    /// The implicit values are R614_4 = 0, R1228_8 = 1 and R2457_6 = 2. Each named rate is double
    /// the one before, so the value counts doublings from 614.4.
    /// </summary>
    public enum Rate
    {
        R614_4,
        R1228_8,
        R2457_6
    }

    public enum RateOption
    {
        Full,
        Reduced
    }

    /// <summary>
    /// REF_CLK_REG = 170 is 0xaa, the address right after REF_DATA_REG.
    /// </summary>
    internal enum ReferenceClock : ushort
    {
        REF_DATA_REG = 0xa9,
        REF_CLK_REG = 170
    }

    /// <summary>
    /// The implicit values 0 to 11 are indexes, not frequencies: MHz1_0000 is 0 and MHz40_0000 is
    /// 11.
    /// </summary>
    public enum ReferenceFrequencyOption
    {
        MHz1_0000,
        MHz1_2288,
        MHz2_0000,
        MHz3_8400,
        MHz5_0000,
        MHz10_0000,
        MHz13_0000,
        MHz19_2000,
        MHz19_6608,
        MHz30_7200,
        MHz38_4000,
        MHz40_0000
    }

    /// <summary>
    /// MDIO_WR_CNTRL = 190 is 0xbe, so the four MDIO registers sit at consecutive addresses 0xbd to
    /// 0xc0.
    /// </summary>
    internal enum Serdes1 : ushort
    {
        SD1_RSTB = 0xa7,
        SD1_STATUS = 0xb1,
        MDIO_INS_CNTRL = 0xbd,
        MDIO_WR_CNTRL = 190,
        MDIO_RD_CNTRL = 0xbf,
        MDIO_ADDR_CNTRL = 0xc0
    }

    internal enum Serdes2 : ushort
    {
        SD2_CNTRL = 0xa8
    }

    public enum SerdesType
    {
        TLK1201,
        PM8358,
        SERDES_1,
        PM8351
    }

    /// <summary>
    /// Each SFP has an address register followed directly by its data register: SFP1 uses 0xa3 and
    /// 0xa4, SFP2 uses 0xa5 and 0xa6. These pairs line up with the Sfp1Address/Sfp1Data and
    /// Sfp2Address/Sfp2Data properties.
    /// </summary>
    internal enum SfpGeneral : ushort
    {
        SFP1_SID_ADDRESS = 0xa3,
        SFP1_SID_DATA = 0xa4,
        SFP2_SID_ADDRESS = 0xa5,
        SFP2_SID_DATA = 0xa6
    }

    public enum SfpModuleOption
    {
        SFP1,
        SFP2,
        Standard_SFP
    }

    public enum TriggerDelayPair
    {
        TXSync_R1,
        DLFrame_R1,
        R4_RXSync,
        R4_ULFrame
    }

    public enum TriggerHoldOff
    {
        Retrigger,
        OnFirst
    }

    /// <summary>
    /// Each marker has three consecutive registers for control, delay MSB and delay LSB: 0xab to
    /// 0xad and 0xb8 to 0xba. The interface exposes one uint MarkerDelay per marker.
    /// </summary>
    internal enum TrigMark : ushort
    {
        MARKER1_CONTROL = 0xab,
        Marker1_DELAY_MSB = 0xac,
        Marker1_DELAY_LSB = 0xad,
        Marker2_CONTROL = 0xb8,
        Marker2_DELAY_MSB = 0xb9,
        Marker2_DELAY_LSB = 0xba
    }

    public enum TriggerProperty
    {
        Delay,
        Uncertainty
    }

    public enum TriggerSource
    {
        ExtTrigger1,
        ExtTrigger2,
        RFPulseDetector,
        TXSync,
        DLBasicFrame,
        DLHyperFrame,
        DLNodeBFrame,
        RXSync,
        ULBasicFrame,
        ULHyperFrame,
        ULNodeBFrame
    }

    /// <summary>
    /// TRIG_START_PHASE = 230 is 0xe6, so all twelve registers sit at consecutive addresses from
    /// 0xe0 to 0xeb.
    /// </summary>
    internal enum Timing : ushort
    {
        TRIG_CONTROL_1 = 0xe0,
        TRIG_CONTROL_2 = 0xe1,
        TRIG_START_DLY_MSB = 0xe2,
        TRIG_START_DLY_LSB = 0xe3,
        TRIG_STOP_DLY_MSB = 0xe4,
        TRIG_STOP_DLY_LSB = 0xe5,
        TRIG_START_PHASE = 230,
        TRIG_STOP_PHASE = 0xe7,
        TIME_RESULT_MSB = 0xe8,
        TIME_RESULT_LSB = 0xe9,
        TIME_START_RESET = 0xea,
        TIME_COUNTER_STATUS = 0xeb
    }

    /// <summary>
    /// Holds eight uint fields, 32 bytes in all, in declaration order, since a C# struct defaults
    /// to sequential layout. Reordering the fields changes where each value sits in memory.
    /// </summary>
    public struct _MEMORYSTATUS
    {
        public uint dwLength;
        public uint dwMemoryLoad;
        public uint dwTotalPhys;
        public uint dwAvailPhys;
        public uint dwTotalPageFile;
        public uint dwAvailPageFile;
        public uint dwTotalVirtual;
        public uint dwAvailVirtual;
    }
}
