using System;
using System.Collections.Generic;

namespace MelvoVan.Fico.Services.ServicePoint
{
    /// <summary>
    /// Certificate pinning: connections to the pinned hosts are accepted only with a pinned key.
    /// </summary>
    public interface IManager
    {
        void Start(IEnumerable<Uri> pinningHosts, IEnumerable<string> hashesAsBase64);

        void AddPublicKeyHashes(IEnumerable<string> hashesAsBase64);
    }
}
