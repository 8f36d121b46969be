/*
 * Forwards pinning setup to the shared MelvoVan.ServicePoint.Manager singleton. Start passes the
 * pinned hosts together with the base64 public-key hashes, and AddPublicKeyHashes supplies further
 * hashes.
 */
using System;
using System.Collections.Generic;

namespace MelvoVan.Fico.Services.ServicePoint
{
    public class Manager_Droid : IManager
    {
        public void Start(IEnumerable<Uri> pinningHosts, IEnumerable<string> hashesAsBase64)
        {
            MelvoVan.ServicePoint.Manager.Instance.Start(pinningHosts, hashesAsBase64);
        }

        public void AddPublicKeyHashes(IEnumerable<string> hashesAsBase64)
        {
            MelvoVan.ServicePoint.Manager.Instance.AddPublicKeyHashes(hashesAsBase64);
        }

    }
}
