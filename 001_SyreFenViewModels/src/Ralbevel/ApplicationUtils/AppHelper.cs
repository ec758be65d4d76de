using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using Ralbevel.Localization;

namespace Ralbevel.ApplicationUtils
{
    /// <summary>
    /// Application-wide services: the trace source, the common data folder and the help files.
    /// </summary>
    public class AppHelper
    {
        static readonly AppHelper instance = new AppHelper();

        public static AppHelper Instance
        {
            get { return instance; }
        }

        readonly Assembly application = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();

        AppHelper()
        {
            Tracer = new TraceSource(application.GetName().Name, SourceLevels.Warning);
        }

        public TraceSource Tracer { get; private set; }

        /// <summary>
        /// The application's folder below the common application data folder.
        /// </summary>
        public string CommonApplicationDataPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), application.GetName().Name);
            }
        }

        /// <summary>
        /// CommonApplicationDataPath, or its sub folder when one is given; created on request.
        /// </summary>
        public string GetCommonProgramDataFolder(string subFolder, bool create)
        {
            string folder = String.IsNullOrEmpty(subFolder) ? CommonApplicationDataPath : Path.Combine(CommonApplicationDataPath, subFolder);
            if (create)
                Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Opens a help file of the application folder's Help directory with its viewer; the file
        /// of the language's own folder (Help\de\...) is preferred. Without a language the current
        /// one is used.
        /// </summary>
        public void CallHelp(object language, string helpFile, bool waitForExit)
        {
            CultureInfo culture = language as CultureInfo ?? TranslationManager.Instance.CurrentLanguage;
            string helpFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help");
            string path = Path.Combine(Path.Combine(helpFolder, culture.TwoLetterISOLanguageName), helpFile);
            if (!File.Exists(path))
                path = Path.Combine(helpFolder, helpFile);
            if (!File.Exists(path))
            {
                Tracer.TraceEvent(TraceEventType.Warning, 0, "Help file not found: " + helpFile);
                return;
            }
            using (Process viewer = Process.Start(new ProcessStartInfo(path) { UseShellExecute = true }))
            {
                if (waitForExit && viewer != null)
                    viewer.WaitForExit();
            }
        }
    }
}
