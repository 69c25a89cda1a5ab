/*
 * Holds a serializable set of license details (product, author, user, and a start and end date)
 * together with an RSA public key kept as an XML key string.
 */
using System;

namespace SalaryMessenger
{
    [Serializable]
    public class License
    {
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// 开发者
        /// </summary>
        public string Author { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string User { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime FirstDate { get; set; }
        /// <summary>
        /// 截至日期
        /// </summary>
        public DateTime LastDate { get; set; }
        /// <summary>
        /// RSA公钥
        /// </summary>
        public string licenseKey = "<RSAKeyValue><Modulus>sxL+Pm95YNq7bGrKOlILQS3UCrISvhijHQksRcUGyshPpqyTyHj10RoW7NWpFErt60xxnusc+mp2zlFnmkmXIPy+mZvHydQIYMyyHJhwjXatKnYk8QbmBSCAo8JaQID8nF3kWgT2MHrdL5JeBnKrjY+swoxWZnsW47Zym1MVSsc=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        /// <summary>
        /// The parameterless constructor leaves every property at its default, so FirstDate and
        /// LastDate stay DateTime.MinValue until they are set.
        /// </summary>
        public License() { }
    }
}
