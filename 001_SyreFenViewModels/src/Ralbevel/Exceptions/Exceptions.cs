using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Ralbevel.ApplicationUtils;

namespace Ralbevel.Exceptions
{
    /// <summary>
    /// What the application does after a component turned out to be missing.
    /// </summary>
    public enum ActionType
    {
        ExitApplication
    }

    public class MissingComponentException : Exception
    {
        public MissingComponentException(string componentName, ActionType action)
            : base("Missing component: " + componentName)
        {
            ComponentName = componentName;
            Action = action;
        }

        public string ComponentName { get; private set; }

        public ActionType Action { get; private set; }
    }

    /// <summary>
    /// Reports an exception on construction: traces it and appends it to the error log in the
    /// common data folder. A missing component that asks for it ends the application.
    /// </summary>
    public class EMExceptionReporter
    {
        public EMExceptionReporter(Exception exception)
        {
            if (exception == null)
                return;
            AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Critical, 0, exception.ToString());
            try
            {
                File.AppendAllText(Path.Combine(AppHelper.Instance.GetCommonProgramDataFolder(null, true), "error.log"),
                    String.Format("{0:u} {1}{2}", DateTime.Now, exception, Environment.NewLine));
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Failed to write the error log: " + ex.Message);
            }

            var missing = exception as MissingComponentException;
            if (missing != null && missing.Action == ActionType.ExitApplication)
                ExitApplication();
        }

        static void ExitApplication()
        {
            if (Application.Current != null)
                Application.Current.Dispatcher.BeginInvoke(new Action(() => Application.Current.Shutdown()));
        }
    }
}
