// Stand-in for the app's push backend, which can't be had: an HTTP server on 127.0.0.1 that
// accepts a device registration (a POST whose JSON body holds a DeviceToken), prints it and
// refuses anything else with 400.
// Usage: dotnet run --project stubs/PushBackend -- [port]
using System;
using System.IO;
using System.Net;
using System.Text.Json;

var url = $"http://127.0.0.1:{(args.Length > 0 ? args[0] : "5080")}/";
var listener = new HttpListener();
listener.Prefixes.Add(url);
listener.Start();
Console.WriteLine("Push backend listening on " + url);
while (true)
{
    var context = listener.GetContext();
    var request = context.Request;
    var body = new StreamReader(request.InputStream).ReadToEnd();
    var accepted = false;
    try
    {
        accepted = request.HttpMethod == "POST"
            && JsonDocument.Parse(body).RootElement.GetProperty("DeviceToken").GetString()?.Length > 0;
    }
    catch (Exception)
    {
        // Not JSON, not an object, or no DeviceToken string: refused.
    }
    Console.WriteLine($"{(accepted ? "Registration received" : "Refused")}: {request.HttpMethod} {request.Url.AbsolutePath} {body}");
    context.Response.StatusCode = accepted ? 200 : 400;
    context.Response.Close();
}
