using System;

namespace BMS.VistaIntegration.VistA
{
    /// <summary>
    /// A connection to a VistA; Dispose closes it.
    /// </summary>
    public interface IVistASession : IDisposable
    {
        void Open(VistAConnectionInfo info);

        IVistAQuery MakeQuery();
    }
}
