// Stand-in for the game's server, on 127.0.0.1 port 80.
// GET / answers the server-info text given as the argument ("version:domain,version:domain");
// POST /config/gameConfig answers the GameConfigResponseDto JSON of gameConfig.json.
using System;
using System.IO;
using System.Net;
using System.Text;

string config = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "gameConfig.json"));
HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:80/");
listener.Start();
while (true)
{
    HttpListenerContext context = listener.GetContext();
    string path = context.Request.Url.AbsolutePath;
    string text = path == "/" ? args[0] : path == "/config/gameConfig" ? config : null;
    try
    {
        if (text == null) context.Response.StatusCode = 404;
        else context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(text));
        context.Response.Close();
    }
    catch (ObjectDisposedException)
    {
        // already answered by the listener (e.g. 411)
    }
}
