// STAND-IN: the licence key check is not part of this source and can't be had. This stand-in
// refuses every licence, so every run of the program is unlicensed, and passes the stored texts
// through unchanged.
using System;

namespace WpfApplication16
{
    public class AppLicenseOperations
    {
        private AppError error;

        public AppError Error
        {
            get { return error; }
        }

        public AppLicenseOperations()
        {
            error = new AppError();
        }

        public AppLicenseOperations(int a, int b)
            : this()
        {
        }

        public bool CheckLicense(string license)
        {
            return Refuse();
        }

        public bool CheckLicenseSP(string license)
        {
            return Refuse();
        }

        public string CheckLicenseExtendedR(string license)
        {
            return license;
        }

        public string CheckLicenseExtendedR1(string license)
        {
            return license;
        }

        public string CheckLicenseExtendedW(string license)
        {
            return license;
        }

        public string CheckLicenseExtendedW1(string license)
        {
            return license;
        }

        private bool Refuse()
        {
            error = new AppError(AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID, AppPrimaryDefs.ERROR_TYPE_WARNING,
                                 AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                                 AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_DETAILS,
                                 AppPrimaryDefs.ERROR_ENTER_LICENSE_LICENSE_NOT_VALID_TEXT);
            return false;
        }
    }
}
