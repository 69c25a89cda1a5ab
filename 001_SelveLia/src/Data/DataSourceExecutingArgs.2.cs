using System;
using System.ComponentModel;

namespace SelveLia.Data
{
    /// <summary>
    /// Raised before a statement runs; setting Cancel stops execution.
    /// </summary>
    public class DataSourceExecutingArgs:CancelEventArgs
    {
        string statement;

        public String Statement
        {
            get { return statement; }
        }

        public DataSourceExecutingArgs()
        {

        }

        /// <summary>
        /// Statement is fixed at construction and cannot be changed later.
        /// </summary>
        public DataSourceExecutingArgs(string _statement)
            : this()
        {
            statement = _statement;
        }
    }
}
