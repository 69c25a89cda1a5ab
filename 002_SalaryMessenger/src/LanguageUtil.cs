/*
 * Looks up localized text from the Resource class's resources for the current thread's culture,
 * and returns the key itself when no text is found.
 */
using System.Text;
using SalaryMessenger;
using System.ComponentModel;
using System.Threading;
using System.Data;

namespace SalaryMessenger
{
    /// <summary>
    /// 言語判別するユーティリティクラス
    /// </summary>
    public class LanguageUtil
    {
        /// <summary>
        /// 言語判定用enm
        /// </summary>
        #region Property
        public Languages Language { get; set; }
        #endregion

        public LanguageUtil()
        {
        }

        /// <summary>
        /// リソースに一致する文字列を返却する
        /// </summary>
        /// <param name="_strName">リソースに定義する文字</param>
        /// <returns>リソースから該当する文字列</returns>
        public static string getString(string _strName)
        {
            //現在のスレッドCultureに対応する文字列を返却
            string returnValue;
            // A new manager is created on every call, so nothing is cached between lookups.
            ComponentResourceManager res = new ComponentResourceManager(typeof(Resource));
            // ResourceManager falls back through parent cultures to the neutral resources when the
            // current culture has no entry.
            returnValue = res.GetString(_strName, Thread.CurrentThread.CurrentCulture);
            // A missing or empty resource returns the key unchanged; for example,
            // getString("Save") gives "Save" when no entry exists.
            if (string.IsNullOrEmpty(returnValue))
            {
                return _strName;
            }
            else
            {
                return returnValue;
            }
        }
    }
}
