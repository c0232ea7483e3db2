namespace Valrozo.Infrastructure.UI
{
    /// <summary>
    /// The action chosen in the evaluation form.
    /// </summary>
    public enum EvaluationFormResult
    {
        ExitApplication,
        ContinueEvaluation,
        Register
    }
}
