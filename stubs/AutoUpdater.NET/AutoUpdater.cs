// A plain stand-in for the AutoUpdater.NET package (an update service that can't be had here),
// written for this project with the members it calls. Every check reports that no update is
// available; nothing is downloaded or installed.
using System;
using System.Reflection;

namespace AutoUpdaterDotNET
{
    public enum Mode
    {
        Normal,
        Forced,
        ForcedDownload
    }

    public class UpdateInfoEventArgs : EventArgs
    {
        public Exception Error { get; set; }

        public bool IsUpdateAvailable { get; set; }
    }

    public static class AutoUpdater
    {
        public delegate void CheckForUpdateEventHandler(UpdateInfoEventArgs args);

        public static event CheckForUpdateEventHandler CheckForUpdateEvent;

        public static string AppCastURL { get; set; }

        public static bool Mandatory { get; set; }

        public static bool Synchronous { get; set; }

        public static bool ReportErrors { get; set; }

        public static Mode UpdateMode { get; set; }

        public static void Start()
        {
            Start(AppCastURL, Assembly.GetEntryAssembly());
        }

        public static void Start(string appCast, Assembly myAssembly)
        {
            AppCastURL = appCast;
            CheckForUpdateEvent?.Invoke(new UpdateInfoEventArgs { IsUpdateAvailable = false });
        }

        public static bool ShowUpdateForm(UpdateInfoEventArgs args)
        {
            return false;
        }
    }
}
