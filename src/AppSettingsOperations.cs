/*
 * Saves the current settings as key=value lines in the working folder. Any failure is shown to the
 * user in a message box, and the application keeps running.
 */
using System;
using System.IO;

namespace WpfApplication16
{
    public class AppSettingsOperations
    {
        public AppSettingsOperations()
        {
        }

        /// <summary>
        /// Writes the saved picture, sound and count of AppCurrentContext to the settings file in
        /// the working folder, one key and value a line, as App.OnStartup reads them back.
        /// </summary>
        public void SaveApplicationSettings()
        {
            AppCurrentContext context = AppCurrentContext.GetInstance();
            // Uses the working folder as it is at the time of the call. The folder must already
            // exist, or the writer throws and the catch below reports it.
            string settingsFile = Path.Combine(AppPrimaryCurrentContext.GetInstance().WorkingFolder,
                AppDefs.FILES_APPLICATION_SETTINGS_FILE);
            try
            {
                // Creates the file or overwrites an earlier one, so only the three lines below
                // remain.
                StreamWriter sw = new StreamWriter(settingsFile);
                sw.Write(AppDefs.APPLICATION_SETTINGS_DEFAULT_IMAGE_PATH + AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR +
                    context.SavedImagePath + AppDefs.NEWLINE);
                sw.Write(AppDefs.APPLICATION_SETTINGS_DEFAULT_SONG_PATH + AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR +
                    context.SavedSongPath + AppDefs.NEWLINE);
                sw.Write(AppDefs.APPLICATION_SETTINGS_IMAGE_COUNT + AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR +
                    context.ImageCount + AppDefs.NEWLINE);
                sw.Close();
            }
            catch (Exception ex)
            {
                // The four-argument constructor gives the error type, so the message shows the
                // error icon; the file path goes under the details so the user sees which file
                // failed.
                AppError error = new AppError(AppPrimaryDefs.ERROR_MAIN_WHILE_SAVING_APPLICATION_SETTINGS,
                    AppPrimaryDefs.ERROR_MAIN_WHILE_SAVING_APPLICATION_SETTINGS_DETAILS + AppPrimaryDefs.NEWLINE + settingsFile,
                    ex.StackTrace + " " + ex.Message,
                    AppPrimaryDefs.ERROR_MAIN_WHILE_SAVING_APPLICATION_SETTINGS_TEXT);
                error.HandleError(true, false);
            }
        }
    }
}
