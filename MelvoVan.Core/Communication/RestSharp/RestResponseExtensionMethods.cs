/*
 * Parses the Public-Key-Pins HTTP response header into a PublicKeyPins value. The header's first
 * value is split on semicolons, and each trimmed part is matched against known prefixes. Pin
 * hashes, max-age and the includeSubDomains flag are gathered into one struct. A struct is
 * returned only when at least one pin-sha256 entry is found; otherwise the method returns null.
 */
using RestSharp.Portable;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelvoVan.Core.Communication.RestSharp
{
    public static class RestResponseExtensionMethods
    {
        private const string PrefixPinSha256 = "pin-sha256";
        private const string PrefixMaxAge = "max-age";
        private const string PrefixIncludeSubdomains = "includeSubDomains";
        private const string HeaderKey = "Public-Key-Pins";

        /// <summary>
        /// Returns null when headers is null, the header is absent or no pin is found. Example:
        /// pin-sha256="abc"; max-age=600; includeSubDomains gives HashedPins [abc], MaxAge 600 and
        /// IncludeSubDomains true.
        /// </summary>
        public static PublicKeyPins? GetPublicKeyPinsFromHeaders(this IHttpHeaders headers)
        {
            // The struct starts at its defaults: MaxAge 0, IncludeSubDomains false and HashedPins
            // null.
            PublicKeyPins result = new PublicKeyPins();
            List<string> pins = new List<string>();

            if (headers != null && headers.Contains(HeaderKey))
            {
                // Header names match in any case, as Contains matches them.
                var pinsString = headers.SingleOrDefault(x => string.Equals(x.Key, HeaderKey, StringComparison.OrdinalIgnoreCase));
                if (pinsString.Value.Any())
                {
                    // Only the first value stored under the header name is parsed; any further
                    // values are ignored.
                    var rawPins = pinsString.Value.FirstOrDefault().Split(';').ToList();

                    if (rawPins.Any())
                    {
                        rawPins = rawPins.Select(x => x.Trim()).ToList();

                        foreach (var rawPin in rawPins)
                        {
                            if (rawPin.StartsWith(PrefixPinSha256))
                            {
                                // Removes the "pin-sha256=" text and every double quote, so
                                // pin-sha256="abc" becomes abc.
                                var rawValue = rawPin.Replace($"{PrefixPinSha256}=", "").Replace(@"""", "");
                                pins.Add(rawValue);
                            }

                            if (rawPin.StartsWith(PrefixMaxAge))
                            {
                                var rawValue = rawPin.Replace($"{PrefixMaxAge}=", "").Replace(@"""", "");
                                // Quotes are removed before parsing; if the text is not an
                                // integer, TryParse writes 0 into MaxAge.
                                int.TryParse(rawValue, out result.MaxAge);
                            }

                            // Unlike the two checks above, this match ignores case and accepts the
                            // word anywhere in the part, not only at its start.
                            if (rawPin.ToLower().Contains(PrefixIncludeSubdomains.ToLower()))
                            {
                                result.IncludeSubDomains = true;
                            }
                        }

                        // Max-age and subdomain settings alone are not enough: without a pin, the
                        // parsed values are discarded and null is returned.
                        if (pins.Any())
                        {
                            result.HashedPins = pins;
                            return result;
                        }
                    }
                }
            }

            return null;
        }
    }
}
