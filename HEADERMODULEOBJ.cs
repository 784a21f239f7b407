using System.Resources;
using System.Runtime.CompilerServices;

    // Class: HEADERMODULEOBJ
internal class HEADERMODULEOBJ
    {
        // Methods
        public HEADERMODULEOBJ()
        {
            string empty = "";
            Id = empty;
            Author = empty;
            Name = empty;
            Desc = empty;
            TypeIN = empty;
            TypeOUT = empty;
            TypePREV = empty;
            Exe = empty;
            INI = empty;
            PAR = empty;
            Path = empty;
            string falsestr;
            // The string flags and the bool flags below are set separately and are not linked, so
            // changing one does not change the other.
            string truestr2 = "true";
            RestartifUpdate = truestr2;
            falsestr = "false";
            RestartifExecute = falsestr;
            RestartifPreview = falsestr;
            AutoStart = truestr2;
            MessageCalculEnCours = empty;
            ShowMode = "2";
            ScaleToOneOnce = falsestr;
            ScaleToOne = falsestr;
            ScaleToFitOnce = falsestr;
            ScaleToFit = falsestr;
            colR = 220;
            colG = 20;
            colB = 50;
            CreateNoWindow = true;
            Graphicmodeshow45likeimage = false;
            Hide = false;
            Update3Dchange = false;
            UpdateLUTchange = false;
            RestartIfUpdate = true;
            RestartIfExecute = false;
            RestartIfPreview = false;
            UpdateOffsetchange = false;
            UpdateScalechange = false;
            StopMouseScale = false;
            StopMouseMove = false;
            FileDir = empty;
            FileName = empty;
            FileNameFull = empty;
            Axe3D = 1;
            Plan3D = 0;
            // LUT starts at -1, while the range 0 to 255 is already set in LUTmin and LUTmax.
            LUT = -1;
            LUTmin = 0;
            LUTmax = 255;
            IN = empty;
            OUT = empty;
            PREV = empty;
            FileExport = empty;
            Folder = empty;
            Time = empty;
            AutoLaunchPreview = true;
            HideShowMode = false;
            HidePreview = false;
            FitonPreview = false;
            OneonPreview = false;
            FitonBack = false;
            OneonBack = false;
            ExitIfExecute = true;
            AlwaysFitonPreview = false;
            AlwaysOneonPreview = false;
            AlwaysDefaultParamOnStart = false;
            ForceDecimalDotPAR = false;
            ForceDecimalDotCUR = false;
            CheckClipboardImage = false;
            FinalResultIsPreview = false;
            MASKBMP = empty;
            MASKTXT = empty;
            MASKPNG = empty;
            MASKFDA = empty;
            // ModeShow 2 is the same setting as ShowMode "2", once as a number and once as a
            // string.
            ModeShow = 2;
            decalX = 0;
            decalY = 0;
            // With scale 1.0 and offsets 0 the view starts unzoomed and unshifted; WPB and HPB
            // give the starting display size of 1027 by 768.
            scale = 1.0;
            WPB = 1027;
            HPB = 768;
            BatchMode = false;
            procExecute = false;
        }

        // Fields
        public string Id;
        public string Name;
        public string Author;
        public string Desc;
        public string Exe;
        public string Path;
        public string INI;
        public string PAR;
        public string TypeIN;
        public string TypeOUT;
        public string TypePREV;
        public string RestartifUpdate;
        public string RestartifExecute;
        public string RestartifPreview;
        public string AutoStart;
        public string MessageCalculEnCours;
        public string ShowMode;
        public string ScaleToOneOnce;
        public string ScaleToOne;
        public string ScaleToFitOnce;
        public string ScaleToFit;
        public bool Hide;
        public int colR;
        public int colG;
        public int colB;
        public bool CreateNoWindow;
        public bool Graphicmodeshow45likeimage;
        public bool Update3Dchange;
        public bool UpdateLUTchange;
        public bool RestartIfUpdate;
        public bool RestartIfExecute;
        public bool RestartIfPreview;
        public bool UpdateScalechange;
        public bool UpdateOffsetchange;
        public bool StopMouseScale;
        public bool StopMouseMove;
        public bool AutoLaunchPreview;
        public bool ExitIfExecute;
        public bool HideShowMode;
        public bool HidePreview;
        public bool FitonPreview;
        public bool OneonPreview;
        public bool FitonBack;
        public bool OneonBack;
        public bool AlwaysFitonPreview;
        public bool AlwaysOneonPreview;
        public bool AlwaysDefaultParamOnStart;
        public bool ForceDecimalDotPAR;
        public bool ForceDecimalDotCUR;
        public bool BatchMode;
        public bool procExecute;
        public bool CheckClipboardImage;
        public bool FinalResultIsPreview;
        public string FileDir;
        public string FileName;
        public string FileNameFull;
        public int Axe3D;
        public int Plan3D;
        public int LUT;
        public int LUTmin;
        public int LUTmax;
        public string IN;
        public string OUT;
        public string PREV;
        public string Time;
        public string FileExport;
        public string Folder;
        public string MASKTXT;
        public string MASKPNG;
        public string MASKFDA;
        public string MASKBMP;
        public int ModeShow;
        public int decalX;
        public int decalY;
        public double scale;
        public int WPB;
        public int HPB;
    }
