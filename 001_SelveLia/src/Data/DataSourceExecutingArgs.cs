/*
 * Event data that holds the statement about to be run before data is entered.
 */
using System;

namespace SelveLia.Data
{
    /// <summary>
    /// 数据录入之前触发的方法
    /// </summary>
    public partial class DataSourceExecutingArgs
    {
        private string statement;
        /// <summary>
        /// Read-only: it can only be set through the constructor.
        /// </summary>
        public string Statement { get { return statement; } }

        public DataSourceExecutingArgs() { }

        public DataSourceExecutingArgs(string _statement)
            : this() 
        {
            statement = _statement;
        }
    }
}
