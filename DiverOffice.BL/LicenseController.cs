using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Principal;

using System.Windows.Forms;
using System.Security.AccessControl;

namespace DiverOffice.BL
{
    /// <summary>
    /// This class validates license keys and stores valid ones in the registry.
    /// </summary>
    public class LicenseController
    { 

        #region Local variables

        private static LicenseController licenseController;
        private const string APPLICATIONNAMEINDICATION = "DO";
        private const string PROVERSIONINDICATION = "0";
        private const string BASICVERSIONINDICATION = "1";
        /// <summary>
        /// Layout after conversion: characters 0-1 are the application code, 2 is the major
        /// version, 3 is the minor version, and 4 is the edition. Characters 0-9 are hashed into
        /// the 5-character key at 10-14.
        /// </summary>
        private const int LICENSESTRINGLENGTH = 15;
        private ApplicationController applicationController;
        #endregion

        #region Singleton

        /// <summary>
        /// This is the singleton pattern.
        /// </summary>
        protected LicenseController()
        {
            applicationController = ApplicationController.GetInstance();
        }

        public static LicenseController GetInstance()
        {
            if (licenseController == null)
            {
                licenseController = new LicenseController();
            }

            return licenseController;
        }

        #endregion

        #region Property & Methods
        /// <summary>
        /// Send this function for validation and saving in registry during insertion
        /// </summary>
        /// <returns>Validates the inserted license key</returns>
        public bool ValidateLicenseFromGui(string strLicense)
        {
            // The license is written only when validation passes.
            if (ValidateLicense(strLicense))
            {
                MachineInformation.WriteLicenseFromRegistry(strLicense);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Trim the Licensestring and validate it
        /// </summary>
        private bool ValidateLicense(string strLicense)
        {
            // Dashes and surrounding spaces are removed and letters are uppercased, so grouped or
            // lower-case input is accepted. A null string throws here.
            string licence =ConvertLicense(strLicense);

            //must be 15
            if (licence.Length != LICENSESTRINGLENGTH)
            {
                return false;
            }
            // Must have correct application name indicator
            if (licence.Substring(0, 2) != APPLICATIONNAMEINDICATION)
            {
                return false;
            }
            // Must have correct major version indicator;
            if (licence.Substring(2, 1) != applicationController.MajorVersionNumber)
            {
                return false;
            }
            // Must have correct minor version indicator
            if (licence.Substring(3, 1) != applicationController.MinorVersionNumber)
            {
                return false;
            }
            // Check Pro / Basic indicator
            string proOrBasic = licence.Substring(4, 1);
            // Basic builds require '1' at position 4, and every other edition requires '0'.
            if (ApplicationController.ProgramVersion == ProgramVersion.Basic)
            {
                if (proOrBasic != BASICVERSIONINDICATION)
                {
                    return false;
                }
            }
            else
            {
                if (proOrBasic != PROVERSIONINDICATION)
                {
                    return false;
                }
            }
            // Validate key
            return ValidateKey(licence);
        }

        private string ConvertLicense(string strLicense)
        {
            return strLicense.Replace("-", "").Trim().ToUpper();
        }

        /// <summary>
        /// Genarates key for given source data and check with license key
        /// </summary>
        private bool ValidateKey(string strLicense)
        {
            // The key is recomputed from the first 10 characters and must match the last 5
            // exactly.
            string strActualKey = GetKey(strLicense.Substring(0, 10));
            string strEnteredKey = strLicense.Substring(10, 5);
            return (strActualKey == strEnteredKey);
        }

        /// <summary>
        /// This functions generates the key from input source and certain fixed value
        /// </summary>
        private string GetKey(string strSource)
        {
            strSource = ConvertLicense(strSource);
            string strPrivate = "SOMEVALUE";
            strSource = strSource + strPrivate; //security (private code used here)
            byte[] bytesSource = new UTF7Encoding().GetBytes(strSource);
            byte[] hashedSource = new SHA1Managed().ComputeHash(bytesSource);
            char c;
            string strCheckSum = "";
            for (int i = 0; i < hashedSource.Length; i++)
            {
                // Each hash byte is mapped to a letter A-Z. For example, byte 200 gives 200 % 26 =
                // 18, which is 'S'.
                c = (char)(hashedSource[i] % 26);
                c = (char)(((int)'A') + (byte)c);
                strCheckSum = strCheckSum + c;
            }
            // SHA-1 yields 20 bytes and therefore 20 letters, so PadRight never adds anything
            // here.
            strCheckSum = strCheckSum.Substring(0, 5);
            strCheckSum = strCheckSum.PadRight(5, 'A');
            return strCheckSum;
        }

        #endregion
    }
}
