using System;
using System.ComponentModel;

namespace SelveLia.Data
{
    /// <summary>
    /// Raised before a statement runs; setting Cancel stops execution.
    /// </summary>
    public partial class DataSourceExecutingArgs:CancelEventArgs
    {
    }
}
