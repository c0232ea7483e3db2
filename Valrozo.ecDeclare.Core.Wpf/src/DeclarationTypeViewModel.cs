/*
 * Pairs each supported declaration type with a localized display name through two shared static
 * instances, Machine and PartlyCompletedMachine, which GetValues enumerates.
 */
using System.Collections.Generic;
using Valrozo.ecDeclare.Model;
using Valrozo.Infrastructure;
using Valrozo.Infrastructure.UI.Wpf;
using Microsoft.Practices.Prism.Commands;

namespace Valrozo.ecDeclare.Core.Wpf
{
    public class DeclarationTypeViewModel
    {
        public static DeclarationTypeViewModel Machine = new DeclarationTypeViewModel { DeclarationType = DeclarationType.Machine, DisplayName = Source.Views.DataInput.Identification.IdentificationViewModelResource.Machinery };
        public static DeclarationTypeViewModel PartlyCompletedMachine = new DeclarationTypeViewModel { DeclarationType = DeclarationType.Machinery2006PartlyCompletedMachine, DisplayName = Source.Views.DataInput.Identification.IdentificationViewModelResource.PartlyCompletedMachine };

        /// <summary>
        /// With a private constructor, only the two static instances can exist, so items can be
        /// compared by reference.
        /// </summary>
        private DeclarationTypeViewModel()
        { }

        public DeclarationType DeclarationType { get; private set; }

        public string DisplayName { get; private set; }

        /// <summary>
        /// Lazily yields Machine and then PartlyCompletedMachine, returning the same two objects on
        /// every enumeration.
        /// </summary>
        public static IEnumerable<DeclarationTypeViewModel> GetValues()
        {
            yield return Machine;
            yield return PartlyCompletedMachine;
        }
    }
}
