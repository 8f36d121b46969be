/*
 * Extension that wraps any object in a POST request with the object serialized as its JSON body;
 * no resource path is set.
 */
using RestSharp.Portable;

namespace MelvoVan.Core.Communication.RestSharp
{
    public static class RestRequestExtensionMethods
    {
        public static IRestRequest ToRestRequest(this object body)
        {
            var request = new RestRequest()
            {
                Method = Method.POST
            };

            request.AddJsonBody(body);

            return request;
        }
    }
}
