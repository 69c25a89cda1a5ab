using System;
using System.ComponentModel;
using System.Diagnostics;

namespace SelveLia.Data
{
    /// <summary>
    /// Writes the name of an editor step to the trace when it starts and again when it is disposed.
    /// </summary>
    public class Traceing : IDisposable
    {
        private string name;

        public Traceing(ITypeDescriptorContext context, string _name)
        {
            name = _name;
            Trace.WriteLine(name);
        }

        public void Dispose()
        {
            Trace.WriteLine(name);
        }
    }
}
