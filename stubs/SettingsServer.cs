// Stand-in for the game's settings server, which can't be had here: serves the files of a folder
// over http on 127.0.0.1, at the port that SETTINGS_SERVER_PORT names (8089 when unset).
// "{server}" in a file becomes the server's address, so the first file can point at the second.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class SettingsServer
{
    public static string Start(string folder)
    {
        string address = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("SETTINGS_SERVER_PORT") ?? "8089");
        var listener = new HttpListener();
        listener.Prefixes.Add(address + "/");
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                string file = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
                if (File.Exists(file)) context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("{server}", address)));
                else context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return address;
    }
}
