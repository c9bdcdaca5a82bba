using System;
using System.IO;

namespace WpfApplication16
{
    /// <summary>
    /// Holds the application folders and the extended licence value for the current run.
    /// </summary>
    public class AppPrimaryCurrentContext
    {
        private static AppPrimaryCurrentContext instance;

        private string workingFolder;
        private string licenseFileFolder;
        private string primaryA;

        public string WorkingFolder
        {
            get { return workingFolder; }
            set { workingFolder = value; }
        }

        public string LicenseFileFolder
        {
            get { return licenseFileFolder; }
            set { licenseFileFolder = value; }
        }

        public string PrimaryA
        {
            get { return primaryA; }
            set { primaryA = value; }
        }

        private AppPrimaryCurrentContext()
        {
        }

        public static AppPrimaryCurrentContext GetInstance()
        {
            if (instance == null)
            {
                instance = new AppPrimaryCurrentContext();
            }
            return instance;
        }

        /// <summary>
        /// Called by App.OnStartup after FOLDER_ADD_ONS is set. FOLDER_ADD_ONS starts with a
        /// backslash, so it is appended rather than combined.
        /// </summary>
        public void CallToInitialize()
        {
            workingFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                AppPrimaryDefs.FOLDER_ADD_ONS;
            licenseFileFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                AppPrimaryDefs.FOLDER_ADD_ONS;
            primaryA = string.Empty;
        }

        /// <summary>
        /// Tells whether the user's Startup folder holds the application's shortcut or batch file.
        /// </summary>
        public bool GetStatusOfRunningOnStartUp()
        {
            string startupFolder = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            return File.Exists(Path.Combine(startupFolder, AppPrimaryDefs.APPLICATION_STARTUP_SHORTCUT_NAME)) ||
                File.Exists(Path.Combine(startupFolder, AppPrimaryDefs.APPLICATION_STARTUP_SHORTCUT_NAME_BAT));
        }
    }
}
