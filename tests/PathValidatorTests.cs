/*
 * Asserts what PathValidator.IsValidPath must refuse and accept. The cases are a placeholder
 * label, an empty string, a missing path, an existing folder, its file URI and an HTTP address.
 */
using LinkOtter.actionXaml;
using Xunit;

namespace LinkOtter.actionXaml.Tests
{
    public class PathValidatorTests
    {
        [Fact]
        public void Refuses_placeholder_empty_and_missing_parent()
        {
            Assert.False(PathValidator.IsValidPath("Select Directory Path"));
            Assert.False(PathValidator.IsValidPath(""));
            // A new GUID folder under the temp path does not exist, so this child's parent is
            // missing.
            Assert.False(PathValidator.IsValidPath(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "child")));
        }

        [Fact]
        public void Accepts_existing_folder_its_file_uri_and_http_address()
        {
            Assert.True(PathValidator.IsValidPath(Path.GetTempPath()));
            Assert.True(PathValidator.IsValidPath(new Uri(Path.GetTempPath()).AbsoluteUri));
            Assert.True(PathValidator.IsValidPath("http://localhost:5000"));
        }
    }
}
