// Stand-in for the handheld's barcode scanner and its SDK, a device that can't be had here.
// It holds only the types and members the program uses. The settings are kept and ignored.
// While EnableScanner is true, each non-empty line of the program's standard input is one
// scan, raised as OnRead on the thread that enabled the scanner (the UI thread).
using System;
using System.ComponentModel;
using System.Threading;

namespace Symbol
{
    public enum Results { SUCCESS, FAILURE }
}

namespace Symbol.Barcode
{
    public class ReaderData
    {
        public ReaderData(string text) { Text = text; }
        /// <summary>
        /// Every scan reports SUCCESS in this stub, while the scanner SDK sets Result for each read
        /// and can report a read that did not succeed.
        /// </summary>
        public Results Result = Results.SUCCESS;
        public string Text;
    }

    public class I2OF5 { public enum CheckDigitSchemes { None } }
    public class MSI
    {
        public enum CheckDigitCounts { One }
        public enum CheckDigitSchemes { Mod_11_10 }
    }
    public class UPC { public enum Preambles { None, System } }
}

namespace Barcode
{
    public enum DisabledEnabled { Disabled, Enabled, Default }
    public enum AIM_MODE { AIM_MODE_DEFAULT }
    public enum AIM_TYPE { AIM_TYPE_DEFAULT }
    public enum DPM_MODE { DPM_MODE_DEFAULT }
    public enum FOCUS_MODE { FOCUS_MODE_DEFAULT }
    public enum FOCUS_POSITION { FOCUS_POSITION_DEFAULT }
    public enum ILLUMINATION_MODE { ILLUMINATION_DEFAULT }
    public enum INVERSE1D_MODE { INVERSE_DEFAULT }
    public enum LINEAR_SECURITY_LEVEL { SECURITY_DEFAULT }
    public enum PICKLIST_MODE { PICKLIST_DEFAULT }
    public enum VIEWFINDER_FEEDBACK { VIEWFINDER_FEEDBACK_DEFAULT }
    public enum VIEWFINDER_MODE { VIEWFINDER_MODE_DEFAULT }
    public enum DBP_MODE { DBP_DEFAULT }
    public enum RASTER_MODE { RASTER_MODE_DEFAULT }
    public enum CodeIdTypes { None }
    public enum ScanTypes { Foreground }

    public class Barcode : Component
    {
        public delegate void ScannerReadEventHandler(object sender, Symbol.Barcode.ReaderData readerData);
        public event ScannerReadEventHandler OnRead;

        public int BufferSize;
        public string DeviceName;
        public DecoderSettings DecoderParameters = new DecoderSettings();
        public ReaderSettings ReaderParameters = new ReaderSettings();
        public ScanSettings ScanParameters = new ScanSettings();

        // One reader of standard input for the whole program, handing each line to the
        // scanners that are enabled at that moment.
        private static event Action<string> LineRead;
        private static Thread Reader;
        private SynchronizationContext Context;

        public bool EnableScanner
        {
            get { return Context != null; }
            set
            {
                if (value == EnableScanner)
                    return;
                if (!value)
                {
                    LineRead -= Scan;
                    Context = null;
                    return;
                }
                Context = SynchronizationContext.Current ?? new SynchronizationContext();
                LineRead += Scan;
                lock (typeof(Barcode))
                {
                    if (Reader == null)
                    {
                        Reader = new Thread(ReadInput) { IsBackground = true };
                        Reader.Start();
                    }
                }
            }
        }

        private static void ReadInput()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                Action<string> handler = LineRead;
                if (line.Length > 0 && handler != null)
                    handler(line);
            }
        }

        private void Scan(string text)
        {
            SynchronizationContext context = Context;
            if (context != null)
                context.Post(state =>
                {
                    if (EnableScanner && OnRead != null)
                        OnRead(this, new Symbol.Barcode.ReaderData(text));
                }, null);
        }

        protected override void Dispose(bool disposing)
        {
            EnableScanner = false;
            base.Dispose(disposing);
        }
    }

    public class DecoderSettings
    {
        public DisabledEnabled CODABAR, CODE128, CODE39, CODE93, D2OF5, EAN13, EAN8, I2OF5, KOREAN_3OF5, MSI, UPCA, UPCE0;
        public Params CODABARParams = new Params(), CODE128Params = new Params(), CODE39Params = new Params(),
            CODE93Params = new Params(), D2OF5Params = new Params(), EAN8Params = new Params(), UPCAParams = new Params(),
            UPCE0Params = new Params();
        public I2OF5Settings I2OF5Params = new I2OF5Settings();
        public MSISettings MSIParams = new MSISettings();
    }

    public class Params
    {
        public bool ClsiEditing, NotisEditing, Redundancy, EAN128, ISBT128, Other128, Code32Prefix, Concatenation,
            ConvertToCode32, FullAscii, ReportCheckDigit, VerifyCheckDigit, ConvertToEAN13, ConvertToUPCA;
        public Symbol.Barcode.UPC.Preambles Preamble;
    }

    public class I2OF5Settings : Params
    {
        public Symbol.Barcode.I2OF5.CheckDigitSchemes CheckDigitScheme;
    }

    public class MSISettings : Params
    {
        public Symbol.Barcode.MSI.CheckDigitCounts CheckDigitCount;
        public Symbol.Barcode.MSI.CheckDigitSchemes CheckDigitScheme;
    }

    public class ReaderSettings
    {
        public ReaderSpecificSettings ReaderSpecific = new ReaderSpecificSettings();
    }

    public class ReaderSpecificSettings
    {
        public ContactSettings ContactSpecific = new ContactSettings();
        public ImagerSettings ImagerSpecific = new ImagerSettings();
        public LaserSettings LaserSpecific = new LaserSettings();
    }

    public class ContactSettings
    {
        public int InitialScanTime, PulseDelay, QuietZoneRatio;
    }

    public class BeamSettings
    {
        public int AimDuration, BeamTimer, PointerTimer;
        public AIM_MODE AimMode;
        public AIM_TYPE AimType;
        public LINEAR_SECURITY_LEVEL LinearSecurityLevel;
    }

    public class ImagerSettings : BeamSettings
    {
        public int ImageCaptureTimeout, ImageCompressionTimeout, VFFeedbackTime;
        public DPM_MODE DPMMode;
        public FOCUS_MODE FocusMode;
        public FOCUS_POSITION FocusPosition;
        public ILLUMINATION_MODE IlluminationMode;
        public INVERSE1D_MODE Inverse1DMode;
        public DisabledEnabled PicklistMode, PoorQuality1DMode;
        public PICKLIST_MODE PicklistModeEx;
        public VIEWFINDER_FEEDBACK VFFeedback;
        public VIEWFINDER_MODE VFMode;
        public Position VFPosition = new Position();
    }

    public class Position
    {
        public int Bottom, Left, Right, Top;
    }

    public class LaserSettings : BeamSettings
    {
        public int RasterHeight;
        public DisabledEnabled BidirRedundancy, ControlScanLed, KlasseEinsEnable, NarrowBeam, ScanLedLogicLevel;
        public DBP_MODE DBPMode;
        public RASTER_MODE RasterMode;
    }

    public class ScanSettings
    {
        public int BeepFrequency, BeepTime, LedTime;
        public CodeIdTypes CodeIdType;
        public ScanTypes ScanType;
        public string WaveFile;
    }
}
