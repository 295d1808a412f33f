/*
 * Runs the real Server against a temporary folder holding a text file, a binary file and a
 * subfolder. xUnit creates a new instance for each test, so each test gets its own folder and
 * server, and Dispose stops the server and deletes the folder afterwards. Every test that serves
 * calls File_server_init before Start_Server, because Start_Server uses the app that init builds.
 */
using System.Net;
using System.Net.Http;
using LinkOtter.actionXaml;
using Xunit;

namespace LinkOtter.actionXaml.Tests
{
    /// <summary>
    /// Runs the real server on port 5000 over loopback. The tests of this class run one at a time.
    /// </summary>
    public class ServerTests : IDisposable
    {
        private const string Root = "http://127.0.0.1:5000/";
        private readonly Server server = new Server();
        private readonly HttpClient client = new HttpClient();
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public ServerTests()
        {
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "plain text");
            // The unmapped extension is only served because ServeUnknownFileTypes is set;
            // otherwise static files answer 404.
            File.WriteAllBytes(Path.Combine(folder, "data.xyz123"), new byte[] { 0, 1, 2, 255 });
            Directory.CreateDirectory(Path.Combine(folder, "photos"));
        }

        public void Dispose()
        {
            // Returns at once when no app exists, as after the missing-folder test.
            server.Stop_Server();
            client.Dispose();
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task Serves_listing_files_and_404()
        {
            await server.File_server_init(folder);
            await server.Start_Server();

            string listing = await client.GetStringAsync(Root);
            Assert.Contains("notes.txt", listing);
            Assert.Contains("data.xyz123", listing);
            Assert.Contains("photos", listing);
            Assert.Equal("plain text", await client.GetStringAsync(Root + "notes.txt"));
            Assert.Equal(new byte[] { 0, 1, 2, 255 }, await client.GetByteArrayAsync(Root + "data.xyz123"));
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync(Root + "missing.txt")).StatusCode);
        }

        [Fact]
        public async Task Init_on_missing_folder_throws()
        {
            // PhysicalFileProvider throws before any app is built.
            await Assert.ThrowsAnyAsync<Exception>(() => server.File_server_init(Path.Combine(folder, "absent")));
        }

        [Fact]
        public async Task Stop_frees_the_port_and_start_serves_again()
        {
            await server.File_server_init(folder);
            await server.Start_Server();
            server.Stop_Server();
            // Nothing listens on the port now, so the request fails with an exception rather than
            // a status code.
            await Assert.ThrowsAsync<HttpRequestException>(() => client.GetAsync(Root));

            // Stop_Server set app to null, so the app must be built again.
            await server.File_server_init(folder);
            await server.Start_Server();
            Assert.Equal("plain text", await client.GetStringAsync(Root + "notes.txt"));
        }

        [Fact]
        public async Task Request_raises_ClientConnected_with_client_address()
        {
            var clients = new List<string>();
            server.ClientConnected += clients.Add;
            await server.File_server_init(folder);
            await server.Start_Server();

            await client.GetStringAsync(Root);
            Assert.Contains("127.0.0.1", clients);
        }
    }
}
