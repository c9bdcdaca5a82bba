using System;

namespace WpfApplication16
{
    /// <summary>
    /// Holds the saved settings and the active licence key for the current run.
    /// </summary>
    public class AppCurrentContext
    {
        private static AppCurrentContext instance;

        private string savedImagePath;
        private string savedSongPath;
        private int imageCount;
        private string activeLicenseKey;

        public string SavedImagePath
        {
            get { return savedImagePath; }
            set { savedImagePath = value; }
        }

        public string SavedSongPath
        {
            get { return savedSongPath; }
            set { savedSongPath = value; }
        }

        public int ImageCount
        {
            get { return imageCount; }
            set { imageCount = value; }
        }

        public string ActiveLicenseKey
        {
            get { return activeLicenseKey; }
            set { activeLicenseKey = value; }
        }

        private AppCurrentContext()
        {
        }

        public static AppCurrentContext GetInstance()
        {
            if (instance == null)
            {
                instance = new AppCurrentContext();
            }
            return instance;
        }

        /// <summary>
        /// Sets the defaults that stay in use when no settings file is found.
        /// </summary>
        public void CallToInitialize()
        {
            savedImagePath = "img/ban4.png";
            savedSongPath = "sunet/chime_up.wav";
            imageCount = 20;
            activeLicenseKey = string.Empty;
        }
    }
}
