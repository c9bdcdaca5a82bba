/*
 * Names the settings file, the separator between key and value, and the three keys.
 * AppSettingsOperations writes each key, the separator and the value as one line ending in
 * NEWLINE.
 */
using System;

namespace WpfApplication16
{
    /// <summary>
    /// Definitions of the application settings file.
    /// </summary>
    public class AppDefs
    {
        public const string NEWLINE = "\r\n";

        public const string FILES_APPLICATION_SETTINGS_FILE = "settings.ini";
        public const char FILES_APPLICATION_SETTINGS_FILE_SEPARATOR = '=';

        public const string APPLICATION_SETTINGS_DEFAULT_IMAGE_PATH = "DefaultImagePath";
        public const string APPLICATION_SETTINGS_DEFAULT_SONG_PATH = "DefaultSongPath";
        public const string APPLICATION_SETTINGS_IMAGE_COUNT = "ImageCount";
    }
}
