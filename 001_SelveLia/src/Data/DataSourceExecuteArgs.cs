/*
 * Event delegates and data carrying the SQL text that Execute built. The parameterless constructor
 * leaves Statement null.
 */
using System;

namespace SelveLia.Data
{
    public delegate void DataSourceExecutingHander(object sender,DataSourceExecutingArgs e);
    public delegate void DataSourceExecutedHander(object sender, DataSourceExecuteArgs e);

    public class DataSourceExecuteArgs : EventArgs
    {
        string statement;

        public String Statement
        {
            get { return statement; }
        }

        public DataSourceExecuteArgs()
        {

        }

        public DataSourceExecuteArgs(string _statement)
            : this()
        {
            statement = _statement;
        }
    }
    
}
