/*
 * Runs the settings steps for start and close against a fresh temporary folder, then checks that
 * the file written on close reads back as the same three values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WpfApplication16;
using Xunit;

namespace SoundGame.Tests
{
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder, made in the constructor and removed with its
        /// contents in Dispose.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SoundGameTests-" + Guid.NewGuid().ToString("N"));

        public SettingsTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ClosingTheMainWindowSavesWhatTheNextStartReads()
        {
            // As App.OnStartup does.
            AppPrimaryDefs.FOLDER_ADD_ONS = "\\EldeVik\\Sound Game";
            // FOLDER_ADD_ONS has to be set before this call, because the call appends it to the
            // folder paths.
            AppPrimaryCurrentContext.GetInstance().CallToInitialize();
            AppCurrentContext.GetInstance().CallToInitialize();
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\EldeVik\\Sound Game",
                AppPrimaryCurrentContext.GetInstance().WorkingFolder);

            // Sends the save into the temporary folder; the singleton keeps this value for any
            // later test in the same run.
            AppPrimaryCurrentContext.GetInstance().WorkingFolder = folder;
            // As MainWindow.Window_Closing does.
            AppCurrentContext.GetInstance().SavedImagePath = "img/other.png";
            AppCurrentContext.GetInstance().SavedSongPath = "sunet/other.wav";
            AppCurrentContext.GetInstance().ImageCount = 57;
            new AppSettingsOperations().SaveApplicationSettings();

            // Each line splits into key and value, as AppStringOperations.ReadPropertiesFromFileInHashTable
            // takes it; that method shows a MessageBox on failure, so it does not load under Mono.
            Dictionary<string, string> settings = File.ReadAllLines(Path.Combine(folder, AppDefs.FILES_APPLICATION_SETTINGS_FILE))
                .Select(line => line.Split(AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR))
                .ToDictionary(pair => pair[0], pair => pair.Length == 2 ? pair[1] : null);
            // ToDictionary above throws on a repeated key, so reaching these asserts also shows
            // that each key was written once.
            Assert.Equal("img/other.png", settings[AppDefs.APPLICATION_SETTINGS_DEFAULT_IMAGE_PATH]);
            Assert.Equal("sunet/other.wav", settings[AppDefs.APPLICATION_SETTINGS_DEFAULT_SONG_PATH]);
            // The count is written as decimal digits, so 57 reads back as the text 57.
            Assert.Equal(57, Convert.ToInt32(settings[AppDefs.APPLICATION_SETTINGS_IMAGE_COUNT]));
        }
    }
}
