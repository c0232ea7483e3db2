/*
 * Checks that each new Declaration gets its own full list of 129 essential requirements with
 * distinct ids, none of them fulfilled. It also checks that Clone copies the items, so a change on
 * either side stays separate.
 */
using System.Linq;
using Valrozo.ecDeclare.Model;
using Xunit;

namespace Valrozo.Tests.Model
{
    public class EssentialRequirementsTests
    {
        [Fact]
        public void EachDeclarationGetsTheWholeListAndClonesAreDeep()
        {
            var declaration = new Declaration();
            var requirements = declaration.FulfilledEssentialRequirements;

            Assert.Equal(129, requirements.Count);
            // Ids are compared in upper case, so two ids differing only in case count as
            // duplicates.
            Assert.Equal(requirements.Count, requirements.Select(x => x.Id.ToUpperInvariant()).Distinct().Count());
            Assert.DoesNotContain(requirements, x => x.Fulfilled);
            Assert.NotSame(requirements[0], new Declaration().FulfilledEssentialRequirements[0]);

            requirements[0].Fulfilled = true;
            var clone = requirements.Clone();
            clone[1].Fulfilled = true;

            Assert.True(clone[0].Fulfilled);
            Assert.False(requirements[1].Fulfilled);
            Assert.Equal(requirements.Select(x => x.Number), clone.Select(x => x.Number));
        }
    }
}
