/*
 * Keeps a cached model of two reference-clock PLLs and the clock routing around them, and writes
 * each change to hardware as soon as it is made. Public setters (LinkRate, Serdes,
 * ReferenceFrequency, the two source selections, REF_CNTR_R, ADI_N) feed private properties that
 * derive divider values and then call register setters. Each register setter does a
 * read-modify-write through read and write, which alias addresses 152-155 to real ports and
 * tri-state the drivers around every access. Register 154 acts as a selector: its low two bits
 * choose which counter word the next write to 155 lands in. The fields double as the last value
 * sent, so SendAllRegisters can replay the whole state after clearing register 153.
 */
using System;
using System.Threading;
using Agilent.BasebandStudio.N5101A;

namespace Agilent.BasebandStudio.N5103.Hardware
{
    public class ReferenceClockControl
    {
        #region Variable Declaration

        /// <summary>
        /// Serdes sets 10 only for SerdesType.PM8351 and 20 for any other type; example: a 1228.8
        /// MHz link divided by 20 gives a 61.44 MHz reference clock.
        /// </summary>
        private int _kRateValue = 10; // default is 10, but some serdes are 20

        private Rate _linkRate;
        /// <summary>
        /// Stays 0 until LinkRate is set, so a Serdes change made before then gives a 0 Hz
        /// reference clock, which matches no divider case, and a VCOFrequencyDivide of positive
        /// infinity from double division.
        /// </summary>
        private double _linkRateValue;

        private SerdesType _serdes;

        /// <summary>
        /// The option and its Hz value start in agreement with the 200 dividers below;
        /// ReferenceFrequency rewrites both together with the R dividers.
        /// </summary>
        private ReferenceFrequencyOption _referenceFrequency = ReferenceFrequencyOption.MHz40_0000;
        private double _referenceFrequencyValue = 40000000; // Hz
        /// <summary>
        /// Mirrored into bit 2 of register 153 by REF_FREQ_SRC_SEL_REG: Internal gives 1, any other
        /// value 0.
        /// </summary>
        private InternalExternalType _referenceFrequencySource;

        /// <summary>
        /// While this is External, LinkRate changes leave ActiveVCO alone, so the external clock
        /// path stays selected.
        /// </summary>
        private InternalExternalType _referenceClockSource;
        // this is the reference clock to serdes which is this frequency divide by serdes type equals the link rate
        private double _referenceClockFrequency = 61440000; // Hz

        // these three things are affected by the frequency select (main or aux) and the source select (internal or external)
        private ActiveVCOType _activeVCO;
        /// <summary>
        /// No member of this class changes this 614.4 MHz value, so it is the fixed numerator of
        /// VCOFrequencyDivide and of the ADI_N formula.
        /// </summary>
        private double _vcoFrequencyValue = 614400000.0; // Hz
        /// <summary>
        /// Only cached by the VCOFrequencyDivide setter and never sent to hardware; the constructor
        /// computes 614.4 MHz / 61.44 MHz = 10.
        /// </summary>
        private double _vcoFrequencyDivide = 10; // # steps in main divider

        // charge pump gain and polarity selections
        private GainType _mainGain;
        private GainType _auxGain;
        private PolarityType _mainPolarity;
        private PolarityType _auxPolarity;

        // AUX_R_REG is set to four choices
        // HighOutput --- This is the HI pin selecter
        // LowOut ----- LO pin
        // MainLockDetect --- the main pll is locked (wd dac vco very highoutput oe)
        // AuxLockDetect --- the aux pll is locked (program only)
        private AUX_R_REGType _aux_R_REG = AUX_R_REGType.MainLockDetect;
        // the auxiliary reference divider. 
        private int _aux_R = 200;
        // controls the divide vco frequency (determined by the link rate selection (1.2288 or 614.4))
        private int _aux_N_REG = 11520;
        // the charge pump gain and polarity settings
        private int _cp_WD = 0x0f;
        // the main reference clock divider
        private int _main_R = 200;
        // the main vco frequency divider and also the vco frequency divide
        private int _main_N_REG = 3072;
        // a one in here turns on the aux pll. only one can be enabled at one time
        private int _aux_PLL_ENABLE_REG = 0;
        // this turns on the main pll. only one can be on at once
        private int _main_PLL_ENABLE_REG = 1;
        // this is programmed in the MCU. 
        private int _ref_CLK_RESET_REG = 1;
        // this is the main/aux source to the clock distribution. 
        private int _ref_CLK_SOURCE_REG = 0;
        /// <summary>
        /// Bits 8-9 of register 153; ReferenceClockFrequency rewrites it as 3 on every change.
        /// </summary>
        private int _vco_OUT_DIV1_B_REG = 3;
        /// <summary>
        /// Bits 10-11 of register 153; the default 1 matches the 61.44 MHz case that the default
        /// reference clock falls into.
        /// </summary>
        private int _vco_OUT_DIV2_A_REG = 1;
        // 1 is internal, 0 is external
        private int _ref_FREQ_SRC_SEL_REG = 1;
        
        // ADF register settings

        private int _ref_CNTR_R = 200;
        /// <summary>
        /// Default 3072 equals 614.4 MHz × 200 / 40 MHz, the value ReferenceFrequency computes for
        /// the default 40 MHz option.
        /// </summary>
        private int _adi_N = 3072;

        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Only derives VCOFrequencyDivide; no register is touched until a property is set or
        /// SendAllRegisters runs.
        /// </summary>
        public ReferenceClockControl()
        {
            VCOFrequencyDivide = _vcoFrequencyValue / _referenceClockFrequency;
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Setting this writes hardware in a chain: LinkRateValue recomputes the reference clock
        /// and its output divider bits, and for an internal clock source ActiveVCO rewrites the PLL
        /// enables and the lock-detect mode.
        /// </summary>
        public Rate LinkRate
        {
            get
            {
                return _linkRate;
            }
            set
            {
                _linkRate = value;
                // A value outside the three listed rates is stored in _linkRate but changes
                // nothing else.
                switch (_linkRate)
                {
                    // Example with KRate 10: 614.4 MHz / 10 = 61.44 MHz reference clock, VCO
                    // divide 10, VCO_OUT_DIV2_A_REG 1.
                    case Agilent.BasebandStudio.N5103.Hardware.Rate.R614_4:
                        LinkRateValue = 614400000.0;
                        if (_referenceClockSource == InternalExternalType.Internal)
                            ActiveVCO = ActiveVCOType.Main;
                        break;
                    case Agilent.BasebandStudio.N5103.Hardware.Rate.R1228_8:
                        // With KRate 10 this gives 122.88 MHz and VCO_OUT_DIV2_A_REG 0; with KRate
                        // 20 it gives 61.44 MHz and 1.
                        LinkRateValue = 1228800000.0;
                        if (_referenceClockSource == InternalExternalType.Internal)
                            ActiveVCO = ActiveVCOType.Main;
                        break;
                    case Agilent.BasebandStudio.N5103.Hardware.Rate.R2457_6:
                        LinkRateValue = 2457600000.0;
                        // LinkRateValue is set first, so the reference clock is computed once with
                        // the old KRate and again when Serdes forces KRate 20. Example from KRate
                        // 10: 2457.6 MHz / 10 = 245.76 MHz matches no divider case, then / 20
                        // gives 122.88 MHz and VCO_OUT_DIV2_A_REG 0.
                        Serdes = SerdesType.PM8358;
                        if (_referenceClockSource == InternalExternalType.Internal)
                            ActiveVCO = ActiveVCOType.Main;
                        break;
                }

            }
        }

        /// <summary>
        /// Private so the Hz value always follows the Rate enum; every set recomputes
        /// ReferenceClockFrequency with the current KRate.
        /// </summary>
        private double LinkRateValue
        {
            get
            {
                return _linkRateValue;
            }
            set
            {
                _linkRateValue = value;
                ReferenceClockFrequency = _linkRateValue / _kRateValue;
            }
        }

        public SerdesType Serdes
        {
            get
            {
                return _serdes;
            }
            set
            {
                _serdes = value;
                // Setting the same type again still reruns KRate, which recomputes the reference
                // clock and rewrites register 153.
                if (_serdes == SerdesType.PM8351)
                    KRate = 10;
                else
                    KRate = 20;
            }
        }

        /// <summary>
        /// Uses the same formula as LinkRateValue, so a change on either side keeps
        /// ReferenceClockFrequency equal to link rate / KRate.
        /// </summary>
        private int KRate
        {
            get
            {
                return _kRateValue;
            }
            set
            {
                _kRateValue = value;
                ReferenceClockFrequency = _linkRateValue / _kRateValue;
            }
        }

        public ReferenceFrequencyOption ReferenceFrequency
        {
            get
            {
                return _referenceFrequency;
            }
            set
            {
                _referenceFrequency = value;
                // Each case gives the aux, main and ADF reference counters one shared R; an option
                // outside the switch leaves the dividers and the Hz value unchanged, but the three
                // N values are still rewritten below.
                switch (_referenceFrequency)
                {
                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz1_0000:
                        // AUX_R, MAIN_R and REF_CNTR_R each recompute their N counter at once, but
                        // with the previous _referenceFrequencyValue, because the new Hz value is
                        // stored only after them.
                        AUX_R = 5;
                        MAIN_R = 5;
                        REF_CNTR_R = 5;
                        _referenceFrequencyValue = 1000000;
                        break;

                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz1_2288:
                        AUX_R = 4;
                        MAIN_R = 4;
                        REF_CNTR_R = 4;
                        _referenceFrequencyValue = 1228800;
                        break;

                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz2_0000:
                        AUX_R = 10;
                        MAIN_R = 10;
                        REF_CNTR_R = 10;
                        _referenceFrequencyValue = 2000000;
                        break;

                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz3_8400:
                        AUX_R = 20;
                        MAIN_R = 20;
                        REF_CNTR_R = 20;
                        _referenceFrequencyValue = 3840000;
                        break;

                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz5_0000:
                        AUX_R = 25;
                        MAIN_R = 25;
                        REF_CNTR_R = 25;
                        _referenceFrequencyValue = 5000000;
                        break;

                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz10_0000:
                        AUX_R = 50;
                        MAIN_R = 50;
                        REF_CNTR_R = 50;
                        _referenceFrequencyValue = 10000000;
                        break;

                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz13_0000:
                        AUX_R = 65;
                        MAIN_R = 65;
                        REF_CNTR_R = 65;
                        _referenceFrequencyValue = 13000000;
                        break;

                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz19_2000:
                        AUX_R = 100;
                        MAIN_R = 100;
                        REF_CNTR_R = 100;
                        _referenceFrequencyValue = 19200000;
                        break;

                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz19_6608:
                        AUX_R = 64;
                        MAIN_R = 64;
                        REF_CNTR_R = 64;
                        _referenceFrequencyValue = 19660800;
                        break;

                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz30_7200:
                        AUX_R = 160;
                        MAIN_R = 160;
                        REF_CNTR_R = 160;
                        _referenceFrequencyValue = 30720000;
                        break;

                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz38_4000:
                        AUX_R = 200;
                        MAIN_R = 200;
                        REF_CNTR_R = 200;
                        _referenceFrequencyValue = 38400000;
                        break;

                    // For 40 MHz with R 200 the lines below give aux N 2880, main N 3072 and ADI_N
                    // 3072.
                    case Agilent.BasebandStudio.N5103.Hardware.ReferenceFrequencyOption.MHz40_0000:
                        AUX_R = 200;
                        MAIN_R = 200;
                        REF_CNTR_R = 200;
                        _referenceFrequencyValue = 40000000;
                        break;
                }

                // Repeats the N calculations with the new Hz value, overwriting what the R setters
                // wrote from the old one; the int casts truncate. Example for MHz19_6608 (R 64):
                // aux N = 576 MHz × 64 / 19.6608 MHz = 1875, main N and ADI_N = 614.4 MHz × 64 /
                // 19.6608 MHz = 2000.
                AUX_N_REG = (int)(576000000.0 * _aux_R / _referenceFrequencyValue);
                MAIN_N_REG = (int)(614400000.0 * _main_R / _referenceFrequencyValue);
                ADI_N = (int)(_vcoFrequencyValue * _ref_CNTR_R / _referenceFrequencyValue);
            }
        }

        public InternalExternalType ReferenceFrequencySource
        {
            get
            {
                return _referenceFrequencySource;
            }
            set
            {
                _referenceFrequencySource = value;
                // Writes only bit 2 of register 153; no divider or N counter is recomputed.
                if (_referenceFrequencySource == InternalExternalType.Internal)
                    REF_FREQ_SRC_SEL_REG = 1;
                else
                    REF_FREQ_SRC_SEL_REG = 0;
            }
        }

        public InternalExternalType ReferenceClockSource
        {
            get
            {
                return _referenceClockSource;
            }
            set
            {
                _referenceClockSource = value;
                // Only External selects the external path; every other value selects the main VCO.
                if (_referenceClockSource == InternalExternalType.External)
                    ActiveVCO = ActiveVCOType.External;
                else
                    ActiveVCO = ActiveVCOType.Main;
            }
        }


        /// <summary>
        /// The comparisons below cast to int, so only the listed whole-Hz frequencies change
        /// VCO_OUT_DIV2_A_REG; any other frequency keeps the last setting.
        /// </summary>
        private double ReferenceClockFrequency
        {
            get
            {
                return _referenceClockFrequency;
            }
            set
            {
                _referenceClockFrequency = value;
                // this is the vco frequency divided by the reference clock frequency to determine the division ratio
                VCOFrequencyDivide = _vcoFrequencyValue / _referenceClockFrequency;
                // Rewritten to 3 on every call, so bits 8-9 of register 153 hold 3 after any
                // reference clock change.
                VCO_OUT_DIV1_B_REG = 3;
                // 122.88 or 153.6 MHz selects 0, 61.44 or 76.8 MHz selects 1, and 30.72 or 38.4
                // MHz selects 2; example: a 614.4 MHz link with KRate 20 gives 30.72 MHz, so 2.
                if ((int)_referenceClockFrequency == 122880000 || (int)_referenceClockFrequency == 153600000) // PM8358
                {
                    // this is 2457, divide by 2
                    VCO_OUT_DIV2_A_REG = 0;
                }
                else if ((int)_referenceClockFrequency == 61440000 || (int)_referenceClockFrequency == 76800000)// PM8351
                {
                    // this is link rate of 1228 divide by 2
                    VCO_OUT_DIV2_A_REG = 1;
                }
                else if ((int)_referenceClockFrequency == 30720000 || (int)_referenceClockFrequency == 38400000) // PM8351
                {
                    // this is link rate of 614 divide by 2
                    VCO_OUT_DIV2_A_REG = 2;
                }
            }
        }

        private ActiveVCOType ActiveVCO
        {
            get
            {
                return _activeVCO;
            }
            set
            {
                _activeVCO = value;
                // Each mode sets the lock-detect source, both PLL enables and the clock source bit
                // together, so at most one PLL is enabled at a time; the AUX_R_REG write also
                // rewrites the aux R word. A value outside the switch is stored only.
                switch (_activeVCO)
                {
                    case Agilent.BasebandStudio.N5103.Hardware.ActiveVCOType.Main:
                        AUX_R_REG = AUX_R_REGType.MainLockDetect;
                        AUX_PLL_ENABLE_REG = 0;
                        MAIN_PLL_ENABLE_REG = 1;
                        REF_CLK_SOURCE_REG = 0;
                        break;
                    case Agilent.BasebandStudio.N5103.Hardware.ActiveVCOType.Aux:
                        AUX_R_REG = AUX_R_REGType.AuxLockDetect;
                        AUX_PLL_ENABLE_REG = 1;
                        MAIN_PLL_ENABLE_REG = 0;
                        REF_CLK_SOURCE_REG = 0;
                        break;
                    case Agilent.BasebandStudio.N5103.Hardware.ActiveVCOType.External:
                        AUX_R_REG = AUX_R_REGType.HighOutput;
                        AUX_PLL_ENABLE_REG = 0;
                        MAIN_PLL_ENABLE_REG = 0;
                        REF_CLK_SOURCE_REG = 1;
                        break;
                }
            }
        }

        private double VCOFrequencyDivide
        {
            get
            {
                return _vcoFrequencyDivide;
            }
            set
            {
                _vcoFrequencyDivide = value;
                
            }
        }

       

        private GainType MainGain
        {
            get
            {
                return _mainGain;
            }
            set
            {
                _mainGain = value;
                // Gain0 sets bit 2 (0x04), any other gain clears it; the mask 0x0b also clears
                // everything above bit 3, keeping CP_WD within four bits. Each change rewrites the
                // shared CP_WD/MAIN_R word.
                if (_mainGain == GainType.Gain0)
                    CP_WD = CP_WD | 0x04;
                else
                    CP_WD = CP_WD & 0x0b;
            }
        }

        private GainType AUXGain
        {
            get
            {
                return _auxGain;
            }
            set
            {
                _auxGain = value;
                // Gain0 sets bit 3 (0x08); any other gain clears it with 0x07.
                if (_auxGain == GainType.Gain0)
                    CP_WD = CP_WD | 0x08;
                else
                    CP_WD = CP_WD & 0x07;
            }
        }

        private PolarityType MainPolarity
        {
            get
            {
                return _mainPolarity;
            }
            set
            {
                _mainPolarity = value;
                // Positive sets bit 0; any other polarity clears it with 0x0e.
                if (_mainPolarity == PolarityType.Positive)
                    CP_WD = CP_WD | 0x01;
                else
                    CP_WD = CP_WD & 0x0e;
            }
        }

        private PolarityType AUXPolarity
        {
            get
            {
                return _auxPolarity;
            }
            set
            {
                _auxPolarity = value;
                // Positive sets bit 1; any other polarity clears it with 0x0d. Example: from the
                // default 0x0f, Negative leaves 0x0d.
                if (_auxPolarity == PolarityType.Positive)
                    CP_WD = CP_WD | 0x02;
                else
                    CP_WD = CP_WD & 0x0d;
            }
        }

        private AUX_R_REGType AUX_R_REG
        {
            get
            {
                return _aux_R_REG;
            }
            set
            {
                _aux_R_REG = value;
                ulong val = read(154); // first write to the control register to set bits
                val = val & 0xfffc;// these are the bits to master the user selected bits
                write(154, val);

                val = read((ushort)ReferenceClock.REF_DATA_REG);
                // The value read is replaced: the word is rebuilt from the low 12 bits of aux R
                // plus one mode flag. Example: MainLockDetect with R 200 writes 0x2000 | 0xC8 =
                // 0x20C8; a mode outside the switch gets no flag bit.
                val = (ulong)(_aux_R & 0x0fff);
                switch (_aux_R_REG)
                {
                    case AUX_R_REGType.HighOutput:
                        val = val | 0x1000;
                        break;
                    case AUX_R_REGType.MainLockDetect:
                        val = val | 0x2000;
                        break;
                    case AUX_R_REGType.AuxLockDetect:
                        val = val | 0x4000;
                        break;
                }
                write((ushort)ReferenceClock.REF_DATA_REG, val);
            }
        }

        private int AUX_R
        {
            get
            {
                return _aux_R;
            }
            set
            {
                // need to set the divider value for the aux and the N counters
                _aux_R = value;
                // Clearing the low two bits of register 154 selects word 0, the aux R word, for
                // the data write that follows.
                ulong val = read(154); // first write to the control register to set bits
                val = val & 0xfffc;// these are the bits to master the user selected bits
                write(154, val);

                val = read((ushort)ReferenceClock.REF_DATA_REG);
                val = val & 0xf000; // this is the top four to mask off the aux
                // For a mode outside the switch, val keeps the register's current top four bits;
                // the listed modes replace them with their single flag.
                switch (_aux_R_REG)
                {
                    case AUX_R_REGType.HighOutput:
                        val = 0x1000;
                        break;
                    case AUX_R_REGType.MainLockDetect:
                        val = 0x2000;
                        break;
                    case AUX_R_REGType.AuxLockDetect:
                        val = 0x4000;
                        break;
                }
                // R above 0xfff reaches hardware as its low 12 bits, while the full value stays
                // cached and feeds the N formula below.
                val = val | (ulong)(_aux_R & 0x0fff);
                write((ushort)ReferenceClock.REF_DATA_REG, val);

                // Uses _referenceFrequencyValue as it stands; when called from ReferenceFrequency,
                // that is still the old frequency.
                AUX_N_REG = (int)(576000000.0 * _aux_R / _referenceFrequencyValue);
            }
        }

        private int AUX_N_REG
        {
            get
            {
                return _aux_N_REG;
            }
            set
            {
                _aux_N_REG = value;
                // Selector 1 in the low bits of register 154 routes the following write to 155
                // into the aux N counter; the whole int is written unmasked.
                ulong val = read(154);
                val = val & 0xfffc;
                val |= 1; // these are the bits to master the user selected bits
                write(154, val);

                write(155, (ulong)_aux_N_REG);
            }
        }

        private int CP_WD
        {
            get
            {
                return _cp_WD;
            }
            set
            {
                // Selector 2 shares one data word with MAIN_R: CP_WD in bits 12-15 and main R in
                // bits 0-11, rebuilt from the cached fields each time. Example with defaults: 0x0f
                // << 12 | 200 = 0xF0C8.
                _cp_WD = value;
                ulong val = read(154); // writing to control register first to access the divider
                val = val & 0xfffc;// these are the bits to master the user selected bits
                val = val | 2;
                write(154, val);

                val = read(155);
                val = val & 0x0fff;
                val = (ulong)(_cp_WD << 12); // set the cp_wd bits
                val |= (ulong)(_main_R) & 0x0fff;
                write(155, val);
            }
        }

        private int MAIN_R
        {
            get
            {
                return _main_R;
            }
            set
            {
                _main_R = value;
                ulong val = read(154); // writing to control register first to access the divider
                val = val & 0xfffc;// these are the bits to master the user selected bits
                val = val | 2;
                write(154, val);

                // set the reference divider
                val = read(155);
                // Uses the same packing as CP_WD, so the gain and polarity bits survive a divider
                // change.
                val = (ulong)(_cp_WD << 12); // set the cp_wd bits
                val |= (ulong)(_main_R) & 0x0fff;
                write(155, val);
                // Example: R 200 at 40 MHz gives 614.4 MHz × 200 / 40 MHz = 3072.
                MAIN_N_REG = (int)(614400000.0 * _main_R / _referenceFrequencyValue);
            }
        }

        private int MAIN_N_REG
        {
            get
            {
                return _main_N_REG;
            }
            set
            {
                _main_N_REG = value;
                // Selector 3 routes the following write to 155 into the main N counter.
                ulong val = read(154);
                val = val & 0xfffc;
                val |= 3; // these are the bits to master the user selected bits
                write(154, val);

                write(155, (ulong)_main_N_REG);
            }
        }

        private int AUX_PLL_ENABLE_REG
        {
            get
            {
                return _aux_PLL_ENABLE_REG;
            }
            set
            {
                _aux_PLL_ENABLE_REG = value;
                // Bit 4 of register 153; expects 0 or 1, since the value is shifted in unmasked.
                ulong val = read(153);
                val = val & 0xffef;
                val = val | (ulong)(_aux_PLL_ENABLE_REG << 4);
                write(153, val);
            }
        }

        private int MAIN_PLL_ENABLE_REG
        {
            get
            {
                return _main_PLL_ENABLE_REG;
            }
            set
            {
                _main_PLL_ENABLE_REG = value;
                // Bit 3 of register 153; expects 0 or 1, since the value is shifted in unmasked.
                ulong val = read(153);
                val = val & 0xfff7;
                val = val | (ulong)(_main_PLL_ENABLE_REG << 3);
                write(153, val);
            }
        }

        private int REF_CLK_RESET_REG
        {
            get
            {
                return _ref_CLK_RESET_REG;
            }
            set
            {
                _ref_CLK_RESET_REG = value;
                ulong val = read(153);
                val = val & 0xfffc;
                // Bits 0-1 get 3 minus the value: 1 writes binary 10 and 0 writes 11, so the value
                // must stay within 0 to 3.
                val = val | ((ulong)(3 - _ref_CLK_RESET_REG));
                write(153, val);
            }
        }

        private int REF_CLK_SOURCE_REG
        {
            get
            {
                return _ref_CLK_SOURCE_REG;
            }
            set
            {
                _ref_CLK_SOURCE_REG = value;
                ulong val = read(153);
                // Bit 12 of register 153; the mask also drops any bits above bit 15 read back from
                // the register.
                val = val & 0xefff;
                val = val | (ulong)(_ref_CLK_SOURCE_REG << 12);
                write(153, val);
            }
        }

        private int VCO_OUT_DIV1_B_REG
        {
            get
            {
                return _vco_OUT_DIV1_B_REG;
            }
            set
            {
                _vco_OUT_DIV1_B_REG = value;
                // Bits 8-9 of register 153; values 0 to 3 fit the field.
                ulong val = read(153);
                val = val & 0xfcff;
                val = val | (ulong)(_vco_OUT_DIV1_B_REG << 8);
                write(153, val);
            }
        }

        private int VCO_OUT_DIV2_A_REG
        {
            get
            {
                return _vco_OUT_DIV2_A_REG;
            }
            set
            {
                _vco_OUT_DIV2_A_REG = value;
                // Bits 10-11 of register 153; values 0 to 3 fit the field.
                ulong val = read(153);
                val = val & 0xf3ff;
                val = val | (ulong)(_vco_OUT_DIV2_A_REG << 10);
                write(153, val);
            }
        }

        private int REF_FREQ_SRC_SEL_REG
        {
            get
            {
                return _ref_FREQ_SRC_SEL_REG;
            }
            set
            {
                _ref_FREQ_SRC_SEL_REG = value;
                // Bit 2 of register 153; expects 0 or 1.
                ulong val = read(153);
                val = val & 0xfffb;
                val = val | (ulong)(_ref_FREQ_SRC_SEL_REG << 2);
                write(153, val);
            }
        }

        public int REF_CNTR_R
        {
            get
            {
                return _ref_CNTR_R;
            }
            set
            {
                // Only recomputes ADI_N, which resends the ADF sequence with this R; the aux and
                // main R dividers are unaffected.
                _ref_CNTR_R = value;
                ADI_N = (int)(_vcoFrequencyValue * _ref_CNTR_R / _referenceFrequencyValue);
            }
        }

        public int ADI_N
        {
            get
            {
                return _adi_N;
            }
            set
            {
                _adi_N = value;
                write(195, 0x000c); // first start this baby 
                write(202, 0xe024); // lock detect mode
                // After the fixed 195/202 pair, a second pair sends 0 to 195 and the R counter to
                // 202; 195 is also the port that read and write reach for address 154.
                write(195, 0x000);
                write(202, (ulong)_ref_CNTR_R);
                ulong n = (ulong)_adi_N;

                // Example with n = 3072: 3072 >> 13 = 0, so the word becomes ((0 << 2) | 1) << 2 =
                // 0x4 and is written to 195.
                ulong nhibits = n >> 13;
                nhibits = nhibits << 2;

                // add 01 as lower order bits
                nhibits = nhibits | 0x01;

                // now there are two more reserved bits to be added
                nhibits = nhibits << 2; //(second bit is for odd divider, always 0 in this case)

                // kick it off now
                write(195, nhibits);

                // The low three bits stay in place while bits 3 and up move up three positions.
                // Example with n = 3072: low bits 0, middle 3072 << 3 = 0x6000, so 0x6000 goes to
                // 202.
                ulong nlowbits = n & 0x0007;

                // the rest of bits shift up by three
                ulong middlebits = n & 0xfff8;
                middlebits = middlebits << 3;

                // and other lower order bits here
                middlebits = middlebits | nlowbits;

                write(202, middlebits);
            }
        } 

        #endregion





        #region RegisterAccess

        /// <summary>
        /// Waits the ten ticks (1 us) that the drivers take to settle; Thread.Sleep cannot wait less than a millisecond.
        /// </summary>
        private static void settle()
        {
            // Busy-waits on the high-resolution timestamp, so the calling thread spins for the
            // whole wait instead of yielding.
            long start = System.Diagnostics.Stopwatch.GetTimestamp();
            while (System.Diagnostics.Stopwatch.GetElapsedTime(start) < TimeSpan.FromTicks(10))
            {
            }
        }

        private ulong read(UInt16 address)
        {
            // Starts with a settle that write lacks, so each read costs three waits and two
            // CPLD_GPIO_EN writes.
            settle();
            HgRealHw.U2Write((ushort)Misc.CPLD_GPIO_EN, 1); // tri-state all drivers by default
            settle();
            ulong returnValue;

            // Addresses 152-155 are aliases: 155 reads REF_DATA_REG, 154 reads port 195, 153 reads
            // REF_CLK_REG, 152 reads STATUS_MONITOR, and any other address is read directly.
            if (address == 155)
                returnValue =  HgRealHw.U2Read((ushort)ReferenceClock.REF_DATA_REG);
            else if (address == 154)
                returnValue = HgRealHw.U2Read(195);
            else if (address == 153)
                returnValue = HgRealHw.U2Read((ushort)ReferenceClock.REF_CLK_REG);
            else if (address == 152)
                returnValue = HgRealHw.U2Read((ushort)Misc.STATUS_MONITOR);
            else
                returnValue = HgRealHw.U2Read(address);
            // An exception from the access skips the final write of 0 to CPLD_GPIO_EN.
            settle();
            HgRealHw.U2Write((ushort)Misc.CPLD_GPIO_EN, 0); // enable all drivers
            return returnValue;
        }

        private void write(ushort address, ulong val)
        {
            HgRealHw.U2Write((ushort)Misc.CPLD_GPIO_EN, 1); // tri-state all drivers by default
            settle();
            // Uses the same aliases as read, so a caller may pass either the alias or the real
            // address.
            if (address == 155)
            {
                HgRealHw.U2Write((ushort)ReferenceClock.REF_DATA_REG, val);
            }
            else if (address == 154)
            {
                HgRealHw.U2Write(195, val);
            }
            else if (address == 153)
            {
                HgRealHw.U2Write((ushort)ReferenceClock.REF_CLK_REG, val);
            }
            else if (address == 152)
            {
                HgRealHw.U2Write((ushort)Misc.STATUS_MONITOR, val);
            }
            else
            {
                HgRealHw.U2Write(address, val);
            }
            settle();
            HgRealHw.U2Write((ushort)Misc.CPLD_GPIO_EN, 0); // enable all drivers
        }

        public void SendAllRegisters()
        {
            // Zeroing register 153 first makes the read-modify-write setters that follow build its
            // bits from zero.
            write(153, 0);
            AUX_R_REG = _aux_R_REG;
            // AUX_R and MAIN_R recompute their N counters from the current reference frequency, so
            // the AUX_N_REG and MAIN_N_REG assignments resend the recomputed values: with
            // defaults, aux N becomes 2880 rather than the initial 11520. CP_WD and MAIN_R both
            // rewrite the shared selector-2 word.
            AUX_R = _aux_R;
            AUX_N_REG = _aux_N_REG;
            CP_WD = _cp_WD;
            MAIN_R = _main_R;
            MAIN_N_REG = _main_N_REG;
            AUX_PLL_ENABLE_REG = _aux_PLL_ENABLE_REG;
            MAIN_PLL_ENABLE_REG = _main_PLL_ENABLE_REG;
            REF_CLK_RESET_REG = _ref_CLK_RESET_REG;
            REF_CLK_SOURCE_REG = _ref_CLK_SOURCE_REG;
            VCO_OUT_DIV1_B_REG = _vco_OUT_DIV1_B_REG;
            VCO_OUT_DIV2_A_REG = _vco_OUT_DIV2_A_REG;
            REF_FREQ_SRC_SEL_REG = _ref_FREQ_SRC_SEL_REG;
            ADI_N = _adi_N;
        }
        #endregion
    }
}
