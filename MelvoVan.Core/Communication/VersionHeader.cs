/*
 * Data contract for the device and product details that ServiceClientBase serializes to JSON for
 * the X-SF-Version header. Each public field maps to a lowercase JSON key with the same name.
 */
using System.Runtime.Serialization;

namespace MelvoVan.Core.Communication
{
    [DataContract]
    public class VersionHeader
    {
        [DataMember(Name = "id")]
        public string id;
        [DataMember(Name = "operationsystem")]
        public string operationsystem;
        [DataMember(Name = "osversion")]
        public string osversion;
        [DataMember(Name = "osbuild")]
        public string osbuild;
        [DataMember(Name = "productid")]
        public string productid;
        [DataMember(Name = "productversion")]
        public string productversion;
        [DataMember(Name = "productbuild")]
        public string productbuild;
        [DataMember(Name = "locale")]
        public string locale;
    }
}
