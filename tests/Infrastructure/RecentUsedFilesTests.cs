/*
 * Tests that RecentUsedFilesService keeps files newest first, without duplicates and cut at its
 * maximum, and that a second service reads the stored list back with its own smaller maximum.
 */
using System.IO;
using System.Linq;
using Valrozo.Infrastructure;
using Xunit;

namespace Valrozo.Tests.Infrastructure
{
    public class RecentUsedFilesTests
    {
        [Fact]
        public void FilesAreKeptNewestFirstCutAtTheMaximumAndReadBack()
        {
            var store = Path.GetTempFileName();
            // Deleting the temp file makes the service start with no stored list.
            File.Delete(store);
            var files = Enumerable.Range(0, 4).Select(i => Path.GetTempFileName()).ToArray();
            var service = new RecentUsedFilesService(new RecentUsedFilesAppDataRepository(store), 3);

            foreach (var file in files)
            {
                service.AddItem(file);
            }
            service.AddItem(files[1]);

            // Files 0 to 3 with a maximum of 3 leave 3, 2, 1; adding file 1 again moves it to the
            // front, giving 1, 3, 2.
            var expected = new[] { files[1], files[3], files[2] };
            Assert.Equal(expected, service.RecentUsedFiles.Select(x => x.FilePath));
            var reloaded = new RecentUsedFilesService(new RecentUsedFilesAppDataRepository(store), 2);
            // Reloaded with a maximum of 2, only the first two stored entries, 1 and 3, come back.
            Assert.Equal(expected.Take(2), reloaded.RecentUsedFiles.Select(x => x.FilePath));
        }
    }
}
