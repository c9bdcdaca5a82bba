/*
 * Startup sequence for the WPF application. It sets the identity strings in AppPrimaryDefs,
 * initializes the AppPrimaryCurrentContext and AppCurrentContext singletons, and stops if another
 * process with the same name is running. It then loads optional settings into AppCurrentContext
 * and decides the licensing state. ActiveLicenseKey receives the license file's contents only when
 * the file check and a registry-based check both pass. A later check on a second registry value
 * can still clear it and also sets PrimaryA. base.OnStartup runs only when neither the
 * duplicate-instance path nor the license exception handler returns early.
 */
using System;
using System.Collections;
using System.Windows;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Win32;
using System.Diagnostics;
using System.Net.Mail;
using System.Security.Cryptography;

namespace WpfApplication16
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Each stage writes its outcome into the shared context singletons instead of returning
        /// it. Later code in this method reads those values back, so the stages must keep their
        /// order.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            //Set application specific settings
            AppPrimaryDefs.FOLDER_ADD_ONS = "\\EldeVik\\Sound Game";
            AppPrimaryDefs.APPLICATION_NAME = "Sound Game";
            AppPrimaryDefs.APPLICATION_VERSION = "1.0";
            AppPrimaryDefs.APPLICATION_STARTUP_SHORTCUT_NAME = "Snd.lnk";
            AppPrimaryDefs.APPLICATION_STARTUP_SHORTCUT_NAME_BAT = "Snd.bat";
            // This name is combined with LicenseFileFolder further down to locate the license
            // file.
            AppPrimaryDefs.LICENSE_FILE = "sndgm.msi";

            // Both contexts are reached through GetInstance, so the objects initialized here are
            // the same ones read and written by every later step of this method.
            AppPrimaryCurrentContext.GetInstance().CallToInitialize();
            AppCurrentContext.GetInstance().CallToInitialize();

            //check if application is running
            Process currentProcess = Process.GetCurrentProcess();
            // The list includes the current process itself, so a count of 1 means only this copy
            // is running. One other running copy gives 2 and takes this branch.
            if (Process.GetProcessesByName(currentProcess.ProcessName).Length > 1)
            {

                MessageBox.Show("Application is already running!",
                    AppPrimaryDefs.APPLICATION_NAME + " - " + AppPrimaryDefs.APPLICATION_VERSION);
                // The return after Shutdown keeps settings, licensing and base.OnStartup from
                // running in the instance being closed.
                Application.Current.Shutdown();
                return;
            }



            string workingFolder = AppPrimaryCurrentContext.GetInstance().WorkingFolder;
            try
            {
                // A failure to create the folder is only shown to the user, and startup goes on.
                // File.Exists below then returns false and the settings step is skipped.
                if (!Directory.Exists(workingFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(workingFolder);

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + AppDefs.NEWLINE + ex.StackTrace,
                            AppPrimaryDefs.APPLICATION_NAME + " - " + AppPrimaryDefs.APPLICATION_VERSION);
                    }
                }


                string settingsFile =
                    Path.Combine(workingFolder, AppDefs.FILES_APPLICATION_SETTINGS_FILE);

                if (File.Exists(settingsFile))
                {
                    AppStringOperations o = new AppStringOperations();
                    // Keys and values come from the file split on the settings separator. A null
                    // result skips all three settings below.
                    Hashtable applicationSettings = o.ReadPropertiesFromFileInHashTable(
                        settingsFile,
                        AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR);
                    if (applicationSettings != null)
                    {
                        // The three keys are handled independently. A missing key leaves the
                        // context property as the context initialized it. A present key whose
                        // conversion throws falls back to the hard-coded default.
                        if (applicationSettings.Contains(AppDefs.APPLICATION_SETTINGS_DEFAULT_IMAGE_PATH))
                        {
                            try
                            {
                                object obj = applicationSettings[AppDefs.APPLICATION_SETTINGS_DEFAULT_IMAGE_PATH];
                                AppCurrentContext.GetInstance().SavedImagePath = obj.ToString();
                            }
                            catch
                            {
                                // A null stored value makes ToString throw, which lands here and
                                // selects the default image path.
                                AppCurrentContext.GetInstance().SavedImagePath = "img/ban4.png";
                            }
                        }

                        if (applicationSettings.Contains(AppDefs.APPLICATION_SETTINGS_DEFAULT_SONG_PATH))
                        {
                            try
                            {
                                object obj = applicationSettings[AppDefs.APPLICATION_SETTINGS_DEFAULT_SONG_PATH];
                                AppCurrentContext.GetInstance().SavedSongPath = obj.ToString();
                            }
                            catch
                            {
                                AppCurrentContext.GetInstance().SavedSongPath = "sunet/chime_up.wav";
                            }
                        }

                        if (applicationSettings.Contains(AppDefs.APPLICATION_SETTINGS_IMAGE_COUNT))
                        {
                            try
                            {
                                object obj = applicationSettings[AppDefs.APPLICATION_SETTINGS_IMAGE_COUNT];
                                // A non-numeric string such as "abc" makes Convert.ToInt32 throw
                                // FormatException, so the count becomes 100. A null value does not
                                // throw here: Convert.ToInt32 returns 0 for null.
                                AppCurrentContext.GetInstance().ImageCount = Convert.ToInt32(obj);
                            }
                            catch
                            {
                                AppCurrentContext.GetInstance().ImageCount = 100;
                            }
                        }
                    }




                }
            }
            catch (Exception ex1)
            {
                // The error is reported but startup continues, so licensing is still evaluated
                // with whatever settings were applied.
                MessageBox.Show("Error reading application settings! " + 
                    ex1.Message + AppDefs.NEWLINE + ex1.StackTrace);
            }


            string licenseFileFolder;
            try
            {
                licenseFileFolder = AppPrimaryCurrentContext.GetInstance().LicenseFileFolder;
                AppPrimaryCurrentContext.GetInstance().GetStatusOfRunningOnStartUp();

                if (!Directory.Exists(licenseFileFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(licenseFileFolder);
                    }
                    catch (Exception ex2)
                    {
                        // A failure here is reported through AppError and then the code carries
                        // on. The license file will not exist, so the else branch leaves the key
                        // empty.
                        AppError error = new AppError(
                            AppPrimaryDefs.ERROR_MAIN_WHILE_CREATING_APPLICATION_FOLDER_FOR_LICENSE_FILE,
                            AppPrimaryDefs.ERROR_TYPE_WARNING,
                            AppPrimaryDefs.ERROR_MAIN_WHILE_CREATING_APPLICATION_FOLDER_FOR_LICENSE_FILE_DETAILS + "" +
                            AppPrimaryDefs.NEWLINE + "Folder NOT created: " + licenseFileFolder,
                            ex2.StackTrace + " " + ex2.Message,
                            AppPrimaryDefs.ERROR_MAIN_WHILE_CREATING_APPLICATION_FOLDER_FOR_LICENSE_FILE_TEXT);
                        error.HandleError(true, false);
                    }
                }
                string photoBookFolder =
                   licenseFileFolder;

                string licenseFile = Path.Combine(photoBookFolder, AppPrimaryDefs.LICENSE_FILE);
                // Without a license file, ActiveLicenseKey ends up empty in the else branch below.
                if (File.Exists(licenseFile))
                {
                    //read the license file
                    StreamReader licenseSR = new StreamReader(licenseFile);
                    String activeLicense = licenseSR.ReadToEnd();
                    licenseSR.Close();
                    // Only non-empty content is passed through CheckLicenseExtendedR, and its
                    // result replaces activeLicense. Empty content reaches CheckLicense unchanged.
                    if (!activeLicense.Equals(string.Empty))
                    {

                        //open new license operations object
                        AppLicenseOperations licenseOps = new AppLicenseOperations();
                        activeLicense = licenseOps.CheckLicenseExtendedR(activeLicense);
                    }



                    //open new license operations object
                    AppLicenseOperations licenseOps2 = new AppLicenseOperations();


                    //check it, if it is not active, deactivate viewing
                    bool valid = licenseOps2.CheckLicense(activeLicense);
                    // The file license failing CheckLicense clears the key and skips the registry
                    // cross-check.
                    if (!valid)
                    {
                        int errorNo = licenseOps2.Error.ErrorNumber;
                        AppCurrentContext.GetInstance().ActiveLicenseKey = string.Empty;
                    }
                    else
                    {

                        // A file license that passes is accepted only if the StartEntry registry
                        // value also passes its own check.
                        string primaryExtra = string.Empty;
                        object regValue2 = null;
                        try
                        {
                            RegistryKey key2;
                            key2 = Registry.CurrentUser.OpenSubKey(@"Software\EldeVik\Sound Game\StartEntry");
                            if (key2 != null)
                            {
                                try
                                {
                                    // GetValue with an empty name reads the key's default value,
                                    // and a missing value becomes an empty string. If the key
                                    // itself is absent, regValue2 stays null and primaryExtra
                                    // stays empty.
                                    regValue2 = key2.GetValue(string.Empty);
                                    if (regValue2 == null)
                                        regValue2 = string.Empty;


                                }
                                catch { }
                                finally
                                {
                                    key2.Close();
                                }
                            }
                        }
                        catch
                        {
                        }

                        if (regValue2 != null)
                        {
                            primaryExtra = regValue2.ToString();
                            // The first character is dropped, so "xABC" becomes "ABC". A
                            // one-character value is kept as is.
                            if (primaryExtra.Length > 1)
                                primaryExtra = primaryExtra.Substring(1);
                        }


                        // The value "NOTFOUND", after the first character is removed, means no
                        // license. Any other value, including an empty one, is transformed by
                        // CheckLicenseExtendedR1 and then checked.
                        if (!primaryExtra.Equals("NOTFOUND"))
                        {
                            AppLicenseOperations licenseOps3 = new AppLicenseOperations();
                            primaryExtra = licenseOps3.CheckLicenseExtendedR1(primaryExtra);
                            bool valid1 = licenseOps3.CheckLicense(primaryExtra);
                            if (!valid1)
                            {
                                int errorNo = licenseOps3.Error.ErrorNumber;
                                AppCurrentContext.GetInstance().ActiveLicenseKey = string.Empty;
                            }
                            if (valid1)
                            {
                                // ActiveLicenseKey stores the license file's contents, not the
                                // registry value that was just checked.
                                AppCurrentContext.GetInstance().ActiveLicenseKey = activeLicense;
                            }
                            else
                            {
                                AppCurrentContext.GetInstance().ActiveLicenseKey = string.Empty;
                            }
                        }
                        else
                        {
                            AppCurrentContext.GetInstance().ActiveLicenseKey = string.Empty;
                        }
                    }

                }
                else
                {
                    AppCurrentContext.GetInstance().ActiveLicenseKey = string.Empty;
                    AppCurrentContext.GetInstance().ActiveLicenseKey = string.Empty;
                }

            }
            catch (Exception ex3)
            {
                // Any exception in the license block is reported, and the return skips the
                // InfoMadeBy check and base.OnStartup.
                AppError error3 = new AppError(
                        AppPrimaryDefs.ERROR_MAIN_WHILE_CHECKING_THE_LICENSE,
                        AppPrimaryDefs.ERROR_TYPE_WARNING,
                        AppPrimaryDefs.ERROR_MAIN_WHILE_CHECKING_THE_LICENSE_DETAILS,
                        AppPrimaryDefs.ERROR_MAIN_WHILE_CHECKING_THE_LICENSE_DETAILS,
                        AppPrimaryDefs.ERROR_MAIN_WHILE_CHECKING_THE_LICENSE_TEXT);
                error3.HandleError(true, false);
                return;
            }



            string aa = string.Empty;
            object regValue1 = null;
            try
            {
                RegistryKey key1;
                // This second registry value is checked on every startup that gets this far,
                // whether or not a license file was found.
                key1 = Registry.CurrentUser.OpenSubKey(@"Software\EldeVik\Sound Game\InfoMadeBy");
                if (key1 != null)
                {
                    try
                    {
                        regValue1 = key1.GetValue(string.Empty);
                        if (regValue1 == null)
                            regValue1 = string.Empty;                        

                        
                    }
                    catch { }
                    finally
                    {
                        key1.Close();
                    }
                }
            }
            catch (Exception e1)
            {
            }
            
            if (regValue1 != null)
            {
                aa = regValue1.ToString();
                // The first character and the last two are removed, so "xABCyz" becomes "ABC" and
                // a three-character value becomes an empty string. Values of length 2 or less are
                // used unchanged.
                if (aa.Length > 2)
                {
                    try
                    {
                        aa = aa.Substring(1);
                        aa = aa.Substring(0, aa.Length - 2);
                    }
                    catch (Exception e1)
                    {
                    }
                }
            }

            // An absent key leaves aa empty, which is not "NOTFOUND", so an empty string goes to
            // CheckLicenseSP.
            if (!aa.Equals("NOTFOUND"))
            {
                AppLicenseOperations licenseOps = new AppLicenseOperations(1, 1);
                bool valid = licenseOps.CheckLicenseSP(aa);
                if (!valid)
                {
                    int errorNo = licenseOps.Error.ErrorNumber;
                    AppPrimaryCurrentContext.GetInstance().PrimaryA = string.Empty;
                    // Failing this check clears ActiveLicenseKey even when the file and StartEntry
                    // checks above set it. A usable license therefore needs all three checks to
                    // pass.
                    AppCurrentContext.GetInstance().ActiveLicenseKey = string.Empty;
                }
                if (valid)
                {
                    AppPrimaryCurrentContext.GetInstance().PrimaryA = aa;
                }
                else
                {
                    AppPrimaryCurrentContext.GetInstance().PrimaryA = string.Empty;
                    AppCurrentContext.GetInstance().ActiveLicenseKey = string.Empty;
                }
            }
            else
            {
                AppPrimaryCurrentContext.GetInstance().PrimaryA = string.Empty;
                AppCurrentContext.GetInstance().ActiveLicenseKey = string.Empty;
            }


            // Reached only when the duplicate-instance check and the license exception handler did
            // not return early.
            base.OnStartup(e);
        }
    }
}
