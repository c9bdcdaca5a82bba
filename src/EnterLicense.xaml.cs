/*
 * A WPF window that takes pasted license text, validates it in two parts and stores the result
 * where the rest of the program reads it. The accept handler splits the text around the assembly
 * description marker into a key before it and an extended part after it, and checks each part with
 * AppLicenseOperations. It then writes a converted form of the key to the license file, saves
 * prefixed values in two current-user registry keys, and updates the AppPrimaryCurrentContext and
 * AppCurrentContext singletons. PopulateLicenseStatus reads those same singletons to color the
 * status label, so it has to run after they change.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Navigation;

namespace WpfApplication16
{
    /// <summary>
    /// Interaction logic for EnterLicense.xaml
    /// </summary>
    public partial class EnterLicense : Window
    {
        /// <summary>
        /// Holds the most recently reported error; each failure path replaces it with a new
        /// AppError before calling HandleError.
        /// </summary>
        private AppError error;

        public EnterLicense()
        {
            InitializeComponent();
            Title = AppPrimaryDefs.APPLICATION_NAME + " - " + AppPrimaryDefs.APPLICATION_VERSION;
            error = new AppError();
            // Sets the status label from whatever the shared contexts already hold when the window
            // opens, before the user enters anything.
            PopulateLicenseStatus();
        }

        private void btnClearField_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reading the text comes first inside the try, so if it throws, the document is
                // left exactly as it was instead of being half cleared.
                string debug = new TextRange(richTextBox1.Document.ContentStart, richTextBox1.Document.ContentEnd).Text;  // This is just in case it happens to throw an exception.
                richTextBox1.Document.Blocks.Clear();
                // Adds one empty paragraph after clearing so the document still has a block to
                // type into.
                richTextBox1.Document.Blocks.Add(new Paragraph(new Run("")));
            }
            catch (Exception)
            {
                // Nop, nothing serious in this case.
            }
        }

      

        /// <summary>
        /// Every failure is reported through AppError and ends the handler, so a later step only
        /// runs once every earlier check has passed.
        /// </summary>
        private void btnAcceptLicense_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string licenseTxt = new TextRange(richTextBox1.Document.ContentStart, richTextBox1.Document.ContentEnd).Text;

                if (licenseTxt.Equals(string.Empty))
                {
                    error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID, AppPrimaryDefs.ERROR_TYPE_WARNING, 
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS, 
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS, 
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT);
                    error.HandleError(true,false);
                    return;
                }

                // The marker must be present, which guarantees that the IndexOf calls below return
                // a valid position and the Substring calls cannot fail.
                if (!licenseTxt.Contains(AppPrimaryDefs.ASSEMBLY_DESCRIPTION))
                {
                    error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID, AppPrimaryDefs.ERROR_TYPE_WARNING, 
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS, 
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS, 
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT);
                    error.HandleError(true, false);
                    return;
                }

                int appDescrAIndex = licenseTxt.IndexOf(AppPrimaryDefs.ASSEMBLY_DESCRIPTION);
                // Only the first occurrence of the marker counts. For example, with a 5-character
                // marker D and the text "AB" + D + "CD", the marker starts at 2 and ends at 7,
                // which gives the key "AB" and the extended part "CD".
                int appDescrBIndex = licenseTxt.IndexOf(AppPrimaryDefs.ASSEMBLY_DESCRIPTION) + AppPrimaryDefs.ASSEMBLY_DESCRIPTION.Length;
                string licenseKey = licenseTxt.Substring(0, appDescrAIndex); 
                string licenseKeyExtended = licenseTxt.Substring(appDescrBIndex);

                AppLicenseOperations appLic = new AppLicenseOperations();
                bool chk = appLic.CheckLicense(licenseKey);

                if (!chk)
                {
                    int errNo = appLic.Error.ErrorNumber;
                    error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID, AppPrimaryDefs.ERROR_TYPE_WARNING,
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT);
                    error.HandleError(true,false);
                    return;
                }

                // The extended part is checked by its own instance, using CheckLicenseSP instead
                // of CheckLicense.
                AppLicenseOperations appLicA = new AppLicenseOperations(1, 1);
                bool chkA = appLicA.CheckLicenseSP(licenseKeyExtended);

                if (!chkA)
                {
                    int errNo = appLicA.Error.ErrorNumber;
                    error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID, AppPrimaryDefs.ERROR_TYPE_WARNING,
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                                         AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT);
                    error.HandleError(true,false);
                    return;
                }

                // The suffix is added only after validation, so CheckLicenseSP saw the text
                // without it, while the registry value and PrimaryA both carry it.
                licenseKeyExtended += "B/";

                string licFolder = AppPrimaryCurrentContext.GetInstance().LicenseFileFolder;
                string finalLicFolder = licFolder;
                string licFile = System.IO.Path.Combine(finalLicFolder, AppPrimaryDefs.LICENSE_FILE);
                string pureLicenseKey = licenseKey;
                // The license file receives the value returned by CheckLicenseExtendedW for the
                // key, not the text that was pasted.
                if (!licenseTxt.Equals(string.Empty))
                {
                    AppLicenseOperations appLicExt = new AppLicenseOperations();

                    licenseTxt = appLicExt.CheckLicenseExtendedW(licenseKey);
                }

                // Creating the StreamWriter this way overwrites any existing license file. If the
                // write fails, the outer catch reports it.
                System.IO.TextWriter textWriter = new System.IO.StreamWriter(licFile);
                textWriter.Write(licenseTxt);
                textWriter.Close();

                // Both keys are declared outside the try so the finally block can close whichever
                // ones were opened.
                Microsoft.Win32.RegistryKey registryKey = null, registryKey1 = null;
                
                try
                {
                        AppLicenseOperations appLic1 = new AppLicenseOperations();
                        // The registry stores the result of CheckLicenseExtendedW1, and the same
                        // converted value later becomes ActiveLicenseKey.
                        pureLicenseKey = appLic1.CheckLicenseExtendedW1(pureLicenseKey);

                        // Opened writable. OpenSubKey returns null when the key does not exist,
                        // and that case falls through to CreateSubKey.
                        registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\EldeVik\\Sound Game\\StartEntry", true);

                        if (registryKey == null)
                        {
                            registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\EldeVik\\Sound Game\\StartEntry");
                            if (registryKey == null)
                            {
                                error = new AppError(AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY, 
                                                     AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS, 
                                                     AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS, 
                                                     AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_TEXT);
                                error.HandleError(true, false);
                                return;
                            }
                        }
                        if (registryKey != null)
                        {
                            // An empty value name writes the key's default value. Next(1, 9)
                            // yields a digit from 1 to 8, and adding it to a string concatenates,
                            // so 5 with "XYZ" stores "5XYZ".
                            registryKey.SetValue(string.Empty, new System.Random().Next(1, 9) + pureLicenseKey);
                            registryKey.Flush();
                        }

                        registryKey1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\EldeVik\\Sound Game\\InfoMadeBy", true);

                        if (registryKey1 == null)
                        {
                            registryKey1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\EldeVik\\Sound Game\\InfoMadeBy");
                            if (registryKey1 == null)
                            {
                                error = new AppError(AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY,
                                                     AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS,
                                                     AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_DETAILS,
                                                     AppPrimaryDefs.ERROR_GUI_COULD_NOT_CREATE_LICENSE_REGISTRY_KEY_TEXT);
                                error.HandleError(true, false);
                                return;
                            }
                        }
                        if (registryKey1 != null)
                        {
                            registryKey1.SetValue(string.Empty, new System.Random().Next(1, 9) + licenseKeyExtended);
                            registryKey1.Flush();
                            // The in-memory value is stored without the random digit, and
                            // PopulateLicenseStatus requires it to be non-empty.
                            AppPrimaryCurrentContext.GetInstance().PrimaryA = licenseKeyExtended;
                        }
                }
                catch (Exception regEx)
                {
                    // A registry failure returns before the success message and before
                    // ActiveLicenseKey is set, but the license file has already been written by
                    // this point.
                    error = new AppError(AppPrimaryDefs.ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY, 
                                         AppPrimaryDefs.ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_DETAILS, 
                                         regEx.StackTrace + " " + regEx.Message, 
                                         AppPrimaryDefs.ERROR_GUI_COULD_NOT_HANDLE_LICENSE_REGISTRY_KEY_TEXT);
                    error.HandleError(true, false);
                    return;
                }
                finally
                {
                    // This also runs on the early returns inside the try, so a key opened before a
                    // failed create is still closed.
                    if (registryKey != null)
                    {
                        registryKey.Close();
                    }
                    if (registryKey1 != null)
                    {
                        registryKey1.Close();
                    }
                }
                   
                // Success is reported through the same AppError path, using the info type instead
                // of warning.
                error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY, 
                                     AppPrimaryDefs.ERROR_TYPE_INFO, 
                                     AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_DETAILS, 
                                     AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_DETAILS, 
                                     AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_IS_NOW_THE_NEW_LICENSE_KEY_TEXT);
                error.HandleError(true, false);
                // Set only after both registry values are stored, and immediately before the label
                // refresh that reads it.
                AppCurrentContext.GetInstance().ActiveLicenseKey = pureLicenseKey;
                PopulateLicenseStatus();
            }
            catch (Exception licenseState)
            {
                // Catches anything thrown outside the registry block, such as license checks, path
                // lookup or the file write, and passes the stack trace and message along as
                // details.
                error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE, 
                                     AppPrimaryDefs.ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_DETAILS, 
                                     licenseState.StackTrace + " " + licenseState.Message, 
                                     AppPrimaryDefs.ERROR_ENTER_LICENSE_COULD_NOT_CHECK_LICENSE_TEXT);
                error.HandleError(true, false);
            }
        }

        /// <summary>
        /// The program shows as licensed only when both ActiveLicenseKey and PrimaryA are neither
        /// null nor empty. If either one is missing, the label turns red.
        /// </summary>
        private void PopulateLicenseStatus()
        {
            if (AppCurrentContext.GetInstance().ActiveLicenseKey != null &&
                   !AppCurrentContext.GetInstance().ActiveLicenseKey.Equals("") &&
                   AppPrimaryCurrentContext.GetInstance().PrimaryA != null &&
                   !AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(""))
            {
                lblLicenseValidInfo.Content = AppPrimaryDefs.APPLICATION_NAME.ToUpper() + " IS LICENSED";
                lblLicenseValidInfo.Foreground = Brushes.Green;
            }
            else
            {
                lblLicenseValidInfo.Content = AppPrimaryDefs.APPLICATION_NAME.ToUpper() + " IS NOT LICENSED";
                lblLicenseValidInfo.Foreground = Brushes.Red;
            }
        }

        private void btnPurchase_Click(object sender, RoutedEventArgs e)
        {
            // Process.Start is given the purchase address directly and leaves it to the system to
            // open.
            Process.Start(AppPrimaryDefs.PURCHASE_PAGE);
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e) 
        { 
            // Opens the link's absolute URI in an external process. Setting Handled stops the
            // Hyperlink from also trying to navigate inside the window.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));  
            e.Handled = true; 
        }

    }
}
