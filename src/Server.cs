using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;

namespace LinkOtter.actionXaml
{
    /// <summary>
    /// The back end: shares one folder over HTTP on port 5000, with a directory listing at / and
    /// in every subfolder, and every file for download.
    /// </summary>
    public class Server
    {
        private WebApplication app;

        /// <summary>
        /// Raised for each request with the requesting client's address, before it is served.
        /// </summary>
        public event Action<string> ClientConnected;

        /// <summary>
        /// Builds the web app that serves the folder at path. Throws when the folder does not
        /// exist. A server that is still running is stopped first, so it is never lost.
        /// </summary>
        public Task File_server_init(string path)
        {
            var fileProvider = new PhysicalFileProvider(path);
            Stop_Server();

            var builder = WebApplication.CreateBuilder();
            // Every address of this computer, so other devices reach it at http://<IPv4>:5000.
            builder.WebHost.UseUrls("http://0.0.0.0:5000");
            builder.Services.AddDirectoryBrowser();
            app = builder.Build();
            app.Use(async (context, next) =>
            {
                ClientConnected?.Invoke(context.Connection.RemoteIpAddress?.ToString());
                await next();
            });
            app.UseFileServer(new FileServerOptions
            {
                FileProvider = fileProvider,
                EnableDirectoryBrowsing = true,
                StaticFileOptions = { ServeUnknownFileTypes = true }
            });
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts the server built by File_server_init. Completes once connections are accepted.
        /// </summary>
        public Task Start_Server()
        {
            return app.StartAsync();
        }

        /// <summary>
        /// Stops the server and frees the port. Does nothing when no server was built.
        /// </summary>
        public void Stop_Server()
        {
            if (app == null)
            {
                return;
            }
            var stopping = app;
            app = null;
            // Run off the caller's thread, so the UI's synchronization context cannot deadlock it.
            Task.Run(async () =>
            {
                await stopping.StopAsync();
                await stopping.DisposeAsync();
            }).GetAwaiter().GetResult();
        }
    }
}
