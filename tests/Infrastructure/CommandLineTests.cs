/*
 * Tests the command-line parser and processor: "/name:value" and "-name value" forms, and how the
 * processor calls the open callback or raises CommandLineError. The open callback and the error
 * handler each add to a list, so the assertions show which path the processor took.
 */
using System.Collections.Generic;
using System.IO;
using Valrozo.Infrastructure;
using Xunit;

namespace Valrozo.Tests.Infrastructure
{
    public class CommandLineTests
    {
        [Fact]
        public void OpenActionWithAnExistingFileOpensIt()
        {
            // GetTempFileName creates the file, so the path exists when the processor checks it.
            var file = Path.GetTempFileName();
            var opened = new List<string>();
            var errors = new List<string>();
            var processor = new CommandLineArgumentsProcessor(
                new CommandLineArgumentsParser(new[] { "/action:open", "/file:" + file }), opened.Add);
            processor.CommandLineError += (s, e) => errors.Add(e.ErrorMessage);

            processor.ExecuteCommandLineCommands();

            Assert.Equal(new[] { file }, opened);
            Assert.Empty(errors);
        }

        [Fact]
        public void ADashParameterKeepsAPathWithADriveAsItsValue()
        {
            // In the dash form the value is a separate argument, so the colon after the drive
            // letter must not split it.
            var parser = new CommandLineArgumentsParser(new[] { "-action", "open", "-file", @"C:\Labels\a.lgf" });

            Assert.Equal(@"C:\Labels\a.lgf", parser["file"]);
            // Two names, "action" and "file", with their values as separate arguments do not add
            // entries.
            Assert.Equal(2, parser.Count);
        }

        [Fact]
        public void MissingValueIsReportedAndNothingOpens()
        {
            var opened = new List<string>();
            var errors = new List<string>();
            var processor = new CommandLineArgumentsProcessor(
                new CommandLineArgumentsParser(new[] { "/action:open", "/file:" }), opened.Add);
            processor.CommandLineError += (s, e) => errors.Add(e.ErrorMessage);

            processor.ExecuteCommandLineCommands();

            Assert.Empty(opened);
            Assert.Single(errors);
            Assert.Contains("action", errors[0]);
        }
    }
}
