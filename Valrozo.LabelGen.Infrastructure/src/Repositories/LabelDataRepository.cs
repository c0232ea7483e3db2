namespace Valrozo.LabelGen.Infrastructure.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Valrozo.LabelGen.Model;

    /// <summary>
    /// Gives the label editor its layouts, symbols and severity levels, and loads and saves label
    /// files as plain XML through <see cref="LabelReader"/> and <see cref="LabelWriter"/>.
    /// </summary>
    public class LabelDataRepository : ILabelDataRepository
    {
        private readonly ICatalogusProvider<LabelDefinition> layoutCatalogusProvider;
        private readonly ICatalogusProvider<SymbolInfo> symbolCatalogusProvider;

        public LabelDataRepository(ICatalogusProvider<SymbolInfo> symbolCatalogusProvider, ICatalogusProvider<LabelDefinition> layoutCatalogusProvider)
        {
            if (symbolCatalogusProvider == null)
            {
                throw new ArgumentNullException("symbolCatalogusProvider", "symbolCatalogusProvider is null.");
            }

            if (layoutCatalogusProvider == null)
            {
                throw new ArgumentNullException("layoutCatalogusProvider", "layoutCatalogusProvider is null.");
            }

            this.symbolCatalogusProvider = symbolCatalogusProvider;
            this.layoutCatalogusProvider = layoutCatalogusProvider;
        }

        /// <summary>
        /// Symbols carry no watermark of their own; the evaluation watermark is added when a label
        /// is output.
        /// </summary>
        public void AddWatermarkToSymbols()
        {
        }

        public IList<LabelDefinition> GetAvailableLayouts()
        {
            return this.layoutCatalogusProvider.Catalogus.AllItems().ToList();
        }

        public IList<HazardSeverityLevel> GetHazardSeverityLevels(StandardCode standardCode)
        {
            switch (standardCode)
            {
                case StandardCode.ISO3864V1:
                    return IsoSeverityLevel.GetListWithAllLevels();
                case StandardCode.SEMIS10701V1:
                    return AnsiSeverityLevel.GetListWithAllLevels();
                default:
                    throw new ArgumentException("unknown standard code");
            }
        }

        public IList<SymbolInfo> GetSymbols()
        {
            return this.symbolCatalogusProvider.Catalogus.AllItems().ToList();
        }

        /// <summary>
        /// Files of an older version are converted while reading; the result then has
        /// ConvertedFromOlderVersionOfLabelGen set.
        /// </summary>
        public SafetyLabelData Load(string fileName)
        {
            using (Stream stream = File.OpenRead(fileName))
            {
                return new LabelReader(this.symbolCatalogusProvider.Catalogus, this.layoutCatalogusProvider.Catalogus).Read(stream);
            }
        }

        /// <summary>
        /// See <see cref="AddWatermarkToSymbols"/>.
        /// </summary>
        public void RemoveWatermarkToSymbols()
        {
        }

        /// <summary>
        /// Writes the label of the project to the project's file name, replacing the file.
        /// </summary>
        public void Save(Project project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project", "project is null.");
            }

            using (Stream stream = File.Create(project.FileName))
            {
                LabelWriter.Write(project.Data, stream);
            }
        }
    }
}
