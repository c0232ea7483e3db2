/*
 * Contract for building SafetyLabelData from a LabelDefinition and for moving existing label data
 * onto another layout.
 */
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Infrastructure.Repositories
{
   public interface ILabelFactory
   {
      SafetyLabelData CreateNewLabel(LabelDefinition layout);

      /// <summary>
      /// Overload that takes an explicit leading standard, language and sample-mode flag.
      /// </summary>
      SafetyLabelData CreateNewLabel(
            LabelDefinition layout,
            StandardCode leadingStandard,
            Language primairyLanguage,
            bool sampleMode);

      SafetyLabelData ChangeLayoutOfLabel(SafetyLabelData labelData, LabelDefinition newLayout);
   }
}
