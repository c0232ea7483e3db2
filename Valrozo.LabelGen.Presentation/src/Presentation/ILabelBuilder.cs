/*
 * Declares a builder that turns a LabelLayout into a WPF Canvas according to a build mode and an
 * evaluation-period flag, along with enums for build modes and statement kinds.
 */
using System.Windows;
using System.Windows.Controls;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public interface ILabelBuilder
    {
        Canvas Build(LabelLayout labelLayout, LabelBuilderMode buildMode, bool inEvaluationPeriod);
    }
    public enum LabelBuilderMode { Preview, Edit, Output }
    public enum SentencesTypeEnum { HazardStatement, PrecautionaryStatement, SupplementalInformation }
}
