namespace Valrozo.LabelGen.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The LabelDataRepository interface.
    /// </summary>
    public interface ILabelDataRepository
    {
        /// <summary>
        /// Adds watermark to symbols.
        /// </summary> 
        void AddWatermarkToSymbols();

        /// <summary>
        /// Getes collection of available label layouts.
        /// </summary>
        /// <returns>Returns collection of available label layouts. </returns>
        IList<LabelDefinition> GetAvailableLayouts();

        /// <summary>
        /// Gets the collection of available hazard severity levels.
        /// </summary>
        /// <param name="standardCode">The standard code.</param>
        /// <returns>Collection of available hazard severity levels.</returns>
        IList<HazardSeverityLevel> GetHazardSeverityLevels(StandardCode standardCode);

        /// <summary>
        /// Gets collection of available symbol items.
        /// </summary>
        /// <returns>Collection of available symbol items. </returns>
        IList<SymbolInfo> GetSymbols();

        /// <summary>
        /// Loads the label data from the file.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>Loaded data.</returns>
        SafetyLabelData Load(string fileName);

        /// <summary>
        /// Removes watermark from symbols.
        /// </summary>
        void RemoveWatermarkToSymbols();

        /// <summary>
        /// Saves the specified project to the file of the project.
        /// </summary>
        /// <param name="project">
        /// The project to be saved.
        /// </param>
        void Save(Project project);
    }
}
