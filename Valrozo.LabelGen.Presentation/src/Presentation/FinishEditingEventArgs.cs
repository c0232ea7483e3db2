/*
 * Carries an optional yes/no outcome from an editing view model to its window; null means no
 * result was given.
 */
namespace Valrozo.LabelGen.Presentation
{
    using System;
    public class FinishEditingEventArgs : EventArgs
    {
        private readonly bool? result;
        
        public FinishEditingEventArgs(bool? result = null)
        {
            this.result = result;
        }

        public bool? Result
        {
            get
            {
                return result;
            }
        }
    }
}
