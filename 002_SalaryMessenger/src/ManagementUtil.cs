using System;
using System.Management;

namespace SalaryMessenger
{
    public class ManagementUtil
    {
        /// <summary>
        /// The first Win32_PhysicalMedia's SerialNumber, or "" when WMI cannot answer.
        /// </summary>
        public string getMainHardDiskPhysicalMedia()
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_PhysicalMedia"))
                {
                    foreach (ManagementObject media in searcher.Get())
                    {
                        return Convert.ToString(media["SerialNumber"]);
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
    }
}
