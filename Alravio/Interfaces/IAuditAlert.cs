using System;

namespace Alravio.Interfaces
{
    /// <summary>
    /// Implemented by a listener's plug-in assembly; the configuration window accepts the
    /// assembly when one of its types passes OnTest.
    /// </summary>
    public interface IAuditAlert
    {
        void OnTest(string message);
    }
}
