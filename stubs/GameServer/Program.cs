// Stand-in for the game server, which this machine lacks: listens on PEBBLE_SERVER (loopback), prints
// one line per message it receives (its type, then its JSON body) and answers 200.
using System;
using System.IO;
using System.Net;

string prefix = Environment.GetEnvironmentVariable("PEBBLE_SERVER") ?? "http://localhost:5080/";
HttpListener listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("Game server stand-in listening on " + prefix);
while (true)
{
  HttpListenerContext context = listener.GetContext();
  string body = new StreamReader(context.Request.InputStream).ReadToEnd();
  string[] segments = context.Request.Url.Segments;
  Console.WriteLine(segments[segments.Length - 1] + " " + body);
  context.Response.StatusCode = 200;
  context.Response.Close();
}
