/*
 * Carries an error's number, type and texts, shows them in a message box whose icon follows the
 * type, and can close the application afterwards.
 */
using System;
using System.Windows;

namespace WpfApplication16
{
    /// <summary>
    /// An error, warning or information that can be shown to the user.
    /// </summary>
    public class AppError
    {
        /// <summary>
        /// Type 0 is used by the four-argument constructor, and HandleError shows any type other
        /// than info or warning with the error icon.
        /// </summary>
        private const int ERROR_TYPE_ERROR = 0;

        private int errorNumber;
        private int errorType;
        private string errorDetails;
        private string errorTechnicalDetails;
        private string errorText;

        public int ErrorNumber
        {
            get { return errorNumber; }
        }

        /// <summary>
        /// Leaves the number and the type at 0 and every text null.
        /// </summary>
        public AppError()
        {
        }

        public AppError(int number, int type, string details, string technicalDetails, string text)
        {
            errorNumber = number;
            errorType = type;
            errorDetails = details;
            errorTechnicalDetails = technicalDetails;
            errorText = text;
        }

        /// <summary>
        /// Creates an error of the error type.
        /// </summary>
        public AppError(int number, string details, string technicalDetails, string text)
            : this(number, ERROR_TYPE_ERROR, details, technicalDetails, text)
        {
        }

        public void HandleError(bool showMessage, bool closeApplication)
        {
            if (showMessage)
            {
                MessageBoxImage icon = MessageBoxImage.Error;
                if (errorType == AppPrimaryDefs.ERROR_TYPE_INFO)
                {
                    icon = MessageBoxImage.Information;
                }
                else if (errorType == AppPrimaryDefs.ERROR_TYPE_WARNING)
                {
                    icon = MessageBoxImage.Warning;
                }
                // The text comes first and the details go on the next line; the technical details
                // are kept but not shown.
                MessageBox.Show(errorText + AppPrimaryDefs.NEWLINE + errorDetails,
                    AppPrimaryDefs.APPLICATION_NAME + " - " + AppPrimaryDefs.APPLICATION_VERSION,
                    MessageBoxButton.OK, icon);
            }

            if (closeApplication)
            {
                // Runs only after the modal message box is closed, so the user reads the message
                // before the application ends.
                Application.Current.Shutdown();
            }
        }
    }
}
