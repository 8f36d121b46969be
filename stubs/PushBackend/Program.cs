// Stand-in for the app's push backend, which can't be had: an HTTP server on 127.0.0.1 that
// accepts each device registration and prints what it received.
// Usage: dotnet run --project stubs/PushBackend -- [port]
using System;
using System.IO;
using System.Net;

var url = $"http://127.0.0.1:{(args.Length > 0 ? args[0] : "5080")}/";
var listener = new HttpListener();
listener.Prefixes.Add(url);
listener.Start();
Console.WriteLine("Push backend listening on " + url);
while (true)
{
    var context = listener.GetContext();
    var body = new StreamReader(context.Request.InputStream).ReadToEnd();
    Console.WriteLine($"Registration received: {context.Request.HttpMethod} {context.Request.Url.AbsolutePath} {body}");
    context.Response.ContentType = "application/json";
    using (var writer = new StreamWriter(context.Response.OutputStream))
        writer.Write("{\"registered\":true}");
}
