/*
 * Value type holding parsed Public-Key-Pins header values; HashedPins stays null unless it is set.
 */
using System.Collections.Generic;

namespace MelvoVan.Core.Communication.RestSharp
{
    public struct PublicKeyPins
    {
        public bool IncludeSubDomains;
        public int MaxAge;
        public IEnumerable<string> HashedPins;
    }
}
