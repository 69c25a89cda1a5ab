/*
 * Decides whether the program may run. It uses a trial start date stored in the registry under
 * SOFTWARE\Microsoft\<product code> in HKEY_LOCAL_MACHINE and, when present, the signed
 * license.licx file checked by LicenseBase.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.IO;

namespace SalaryMessenger
{
    public class Register
    {
        public Register() { }

        /// <summary>
        /// On first use, stores today as whole days since DateTime.MinValue in a DWORD named after
        /// the product code. It returns true once more than 30 days have passed or the stored date
        /// lies in the future. Example: a date stored 31 days ago gives t.Days 31 and true; 30 days
        /// ago gives false.
        /// </summary>
        [RegistryPermission(SecurityAction.PermitOnly, Read = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft"),
        RegistryPermission(SecurityAction.PermitOnly, Read = "HKEY_LOCAL_MACHINE\\SOFTWARE")]
        public bool mustRegisted()
        {
            Microsoft.Win32.RegistryKey localMach =
              Microsoft.Win32.Registry.LocalMachine;
            Microsoft.Win32.RegistryKey software = localMach.OpenSubKey("SOFTWARE", true);
            Microsoft.Win32.RegistryKey microsoft = software.OpenSubKey("Microsoft", true);
            Microsoft.Win32.RegistryKey salaryMessenger = microsoft.OpenSubKey(Program.productCode, true);
            if (salaryMessenger == null)
            {
                salaryMessenger = microsoft.CreateSubKey(Program.productCode);
                salaryMessenger.SetValue(Program.productCode, (DateTime.Now - DateTime.MinValue).Days,
                    Microsoft.Win32.RegistryValueKind.DWord);
            }
            salaryMessenger = microsoft.OpenSubKey(Program.productCode);
            long v = Convert.ToInt64(salaryMessenger.GetValue(Program.productCode, 0));
            //返回确定计划结束日期
            DateTime FinalDate = DateTime.MinValue.AddDays(v);
            TimeSpan t = DateTime.Now - FinalDate;

            return (t.Days > 30 || FinalDate > DateTime.Now);
        }

        /// <summary>
        /// Returns 1 when license.licx validates or, with no file, while the trial is within its 30
        /// days. It returns 0 when the file fails Validate, and -1 when there is no file and the
        /// trial has ended.
        /// </summary>
        public int findLicense()
        {
            int returnValue = -1;
            if (!File.Exists(Program.EnvPath() + "license.licx"))
            {
                if (!mustRegisted())
                {
                    returnValue = 1;
                }
            }
            else
            {
                LicenseBase license = new LicenseBase();
                returnValue = Math.Abs(Convert.ToInt16(license.Validate()));
            }
            return returnValue;
        }
    }
}
