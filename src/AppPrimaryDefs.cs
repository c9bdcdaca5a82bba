/*
 * Holds the application names, the folder suffix and the licence file name as static fields, which
 * stay null until App.OnStartup sets them. Also holds constants: the newline, the purchase page,
 * the message types, and each error's number with its two texts. AppError.HandleError puts an
 * error's TEXT on the first line and its DETAILS under it.
 */
using System;

namespace WpfApplication16
{
    /// <summary>
    /// Application wide definitions. The application specific names are set by App.OnStartup.
    /// </summary>
    public class AppPrimaryDefs
    {
        /// <summary>
        /// AppPrimaryCurrentContext.CallToInitialize appends this to the ApplicationData and
        /// CommonApplicationData folders, so it must be set first and must begin with a backslash.
        /// </summary>
        public static string FOLDER_ADD_ONS;
        /// <summary>
        /// APPLICATION_NAME and APPLICATION_VERSION form the title of every message box and of the
        /// Selection window, as name, a spaced dash, then version.
        /// </summary>
        public static string APPLICATION_NAME;
        public static string APPLICATION_VERSION;
        /// <summary>
        /// Both names are looked for in the user's Startup folder, and finding either one counts as
        /// running on startup.
        /// </summary>
        public static string APPLICATION_STARTUP_SHORTCUT_NAME;
        public static string APPLICATION_STARTUP_SHORTCUT_NAME_BAT;
        public static string LICENSE_FILE;

        /// <summary>
        /// The same carriage return and line feed as AppDefs.NEWLINE.
        /// </summary>
        public const string NEWLINE = "\r\n";

        // Separates the licence key from its extended part in a pasted licence.
        public const string ASSEMBLY_DESCRIPTION = "Sound Game for Windows";

        public const string PURCHASE_PAGE = "http://www.soundgame.example/purchase";

        /// <summary>
        /// Compared with an AppError's type to pick the information or warning icon; the error
        /// type, 0, is kept in AppError.
        /// </summary>
        public const int ERROR_TYPE_INFO = 1;
        public const int ERROR_TYPE_WARNING = 2;

        /// <summary>
        /// Numbers go in hundreds by the middle part of the name: 101 to 103 for MAIN, 201 to 203
        /// for ENTER_LICENSE and 301 to 302 for GUI.
        /// </summary>
        public const int ERROR_MAIN_WHILE_CREATING_APPLICATION_FOLDER_FOR_LICENSE_FILE = 101;
        public const string ERROR_MAIN_WHILE_CREATING_APPLICATION_FOLDER_FOR_LICENSE_FILE_DETAILS =
            "The folder for the licence file could not be created.";
        public const string ERROR_MAIN_WHILE_CREATING_APPLICATION_FOLDER_FOR_LICENSE_FILE_TEXT =
            "Error while creating the application folder for the licence file!";

        public const int ERROR_MAIN_WHILE_CHECKING_THE_LICENSE = 102;
        public const string ERROR_MAIN_WHILE_CHECKING_THE_LICENSE_DETAILS =
            "The licence could not be checked. The application runs unlicensed.";
        public const string ERROR_MAIN_WHILE_CHECKING_THE_LICENSE_TEXT =
            "Error while checking the licence!";

        public const int ERROR_MAIN_WHILE_SAVING_APPLICATION_SETTINGS = 103;
        public const string ERROR_MAIN_WHILE_SAVING_APPLICATION_SETTINGS_DETAILS =
            "The application settings could not be saved.";
        public const string ERROR_MAIN_WHILE_SAVING_APPLICATION_SETTINGS_TEXT =
            "Error while saving the application settings!";

        public const int ERROR_ENTER_LICENSE_LICENSE_NOT_VALID = 201;
        public const string ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS =
            "The licence you entered is not valid. Please check it and try again.";
        public const string ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT =
            "The licence is not valid!";

        /// <summary>
        /// Despite the ERROR prefix, this one reports that a licence was accepted.
        /// </summary>
        public const int ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY = 202;
        public const string ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_DETAILS =
            "The licence you entered is now the active licence key. Thank you!";
        public const string ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_TEXT =
            "The licence is accepted.";

        public const int ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE = 203;
        public const string ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_DETAILS =
            "The licence you entered could not be checked or saved.";
        public const string ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_TEXT =
            "Error while checking the licence!";

        public const int ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY = 301;
        public const string ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS =
            "The registry key for the licence could not be created.";
        public const string ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_TEXT =
            "Error while creating the licence registry key!";

        public const int ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY = 302;
        public const string ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_DETAILS =
            "The registry key for the licence could not be written.";
        public const string ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_TEXT =
            "Error while writing the licence registry key!";
    }
}
