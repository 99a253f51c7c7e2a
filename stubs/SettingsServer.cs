// Stand-in for the game's settings server, which can't be had here: serves the files of one
// folder over http on 127.0.0.1, at the port that the setting SETTINGS_SERVER_PORT names (8089
// when unset). "{server}" in a served file becomes the server's own address, so that the first
// settings file can point at the second.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class SettingsServer
{
    /// <summary>Starts serving in the background and returns the server's address.</summary>
    public static string Start(string folder)
    {
        string port = Environment.GetEnvironmentVariable("SETTINGS_SERVER_PORT") ?? "8089";
        string address = "http://127.0.0.1:" + port;
        var listener = new HttpListener();
        listener.Prefixes.Add(address + "/");
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                string file = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
                if (File.Exists(file))
                {
                    byte[] body = Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("{server}", address));
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                else context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return address;
    }
}
