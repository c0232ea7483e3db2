/*
 * Tests ProjectFileVersion.CanBeOpenedWith, which compares a file's application id and version
 * number with the running application's and returns CanOpen along with a message that says why a
 * file is refused.
 */
using Valrozo.Infrastructure;
using Xunit;

namespace Valrozo.Tests.Infrastructure
{
    public class ProjectFileVersionTests
    {
        private const string AppId = "F9F8B1F1-67F7-45b0-87E7-AD3F82FAC8D2";

        [Fact]
        public void OnlyAFileOfTheSameApplicationAndVersionOpens()
        {
            // The application is at version 2, so 2 opens, while 3 and 1 are refused as newer and
            // previous.
            var application = new ProjectFileVersion(AppId, 2);

            var same = new ProjectFileVersion(AppId, 2).CanBeOpenedWith(application);
            var other = new ProjectFileVersion("other", 2).CanBeOpenedWith(application);
            var newer = new ProjectFileVersion(AppId, 3).CanBeOpenedWith(application);
            var older = new ProjectFileVersion(AppId, 1).CanBeOpenedWith(application);

            Assert.True(same.CanOpen);
            Assert.False(other.CanOpen);
            Assert.Contains("not created by this application", other.Message);
            Assert.False(newer.CanOpen);
            Assert.Contains("newer", newer.Message);
            Assert.False(older.CanOpen);
            Assert.Contains("previous", older.Message);
        }
    }
}
