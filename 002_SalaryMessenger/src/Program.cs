using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace SalaryMessenger
{
    public static class Program
    {
        /// <summary>
        /// Name of the key under HKLM\SOFTWARE\Microsoft that holds the trial's first day.
        /// </summary>
        public static string productCode = "SalaryMessenger";

        /// <summary>
        /// The program's folder (the one that holds SalaryMessenger.exe), ending in a separator.
        /// </summary>
        public static string EnvPath()
        {
            return Path.GetDirectoryName(typeof(Program).Assembly.Location) + Path.DirectorySeparatorChar;
        }

        [STAThread]
        static void Main()
        {
            // The last chosen language becomes the culture of this and every later thread.
            Languages language;
            if (Enum.TryParse(new Option().Read().LastLanguage, out language))
            {
                CultureInfo culture = new CultureInfo(language == Languages.Chinese ? "zh-CN" : "en-US");
                CultureInfo.DefaultThreadCurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (new Register().findLicense() != 1)
            {
                using (RegisterForm form = new RegisterForm())
                {
                    form.ShowDialog();
                }
                if (new Register().findLicense() != 1)
                {
                    return;
                }
            }
            Application.Run(new frmMain());
        }
    }
}
