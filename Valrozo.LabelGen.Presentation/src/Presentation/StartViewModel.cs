/*
 * Start-screen view model that requires a non-null project controller at construction and stores
 * it, declaring no public members of its own.
 */
using System;
using Valrozo.LabelGen.Model;

namespace Valrozo.LabelGen.Presentation
{
    public class StartViewModel : NotifyChangedBase
    {
        private IProjectController projectController;

        public StartViewModel(IProjectController projectController)
        {
            if (projectController == null)
            {
                throw new ArgumentNullException("projectController", "projectController is null.");
            }

            this.projectController = projectController;
        }
    }
}
