/*
 * Tests strings against e-mail address patterns, using one regular expression for a single address
 * and a different one for each entry of a semicolon-separated list.
 */
using System;


namespace SalaryMessenger
{
    public class Common
    {
        public Common()
        {
        }

        public static bool IsEmail(string strEmail)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(strEmail, @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
        }

        public static bool IsEmailList(string strEmail)
        {
            bool b = false;
            if (string.IsNullOrEmpty(strEmail))
            {
                return false;
            }
            string[] emails = strEmail.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in emails)
            {
                b = System.Text.RegularExpressions.Regex.IsMatch(s, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
                if (!b)
                {
                    break;
                }
            }
            return b;
        }

    }
}
