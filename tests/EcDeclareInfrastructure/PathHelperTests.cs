using System;
using System.IO;
using Valrozo.ecDeclare.Infrastructure;
using Xunit;

namespace Valrozo.Tests.EcDeclareInfrastructure
{
    public class PathHelperTests
    {
        [Fact]
        public void DataFilesLieUnderAppDataAndTheirFolderIsCreated()
        {
            var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            var settings = PathHelper.SettingsPath;
            var directives = PathHelper.CustomDefinedDirectivesPath;

            Assert.StartsWith(appData, settings);
            Assert.EndsWith("Settings.xml", settings);
            Assert.True(Directory.Exists(Path.GetDirectoryName(directives)));
        }

        [Fact]
        public void ShippedFilesLieBesideTheProgramAndUserFilesUnderMyDocuments()
        {
            var documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            Assert.StartsWith(PathHelper.ExecutablePath, PathHelper.GetApplicationTemplatePath("en", "report", "docx"));
            Assert.EndsWith("template.docx", PathHelper.GetApplicationTemplatePath("en", "report", "docx"));
            Assert.StartsWith(documents, PathHelper.GetCustomTemplatePath("en", "report", "docx"));
            Assert.StartsWith(documents, PathHelper.ProjectFolder);
        }
    }
}
