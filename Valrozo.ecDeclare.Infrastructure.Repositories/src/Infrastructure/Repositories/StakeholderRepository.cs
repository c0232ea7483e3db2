/*
 * Reads and writes the user-defined stakeholder list as an XML file at
 * PathHelper.StakeholdersLibraryPath. LoadUserDefined maps each "Item" child of the root to a
 * Stakeholder, reading five fields as translatable text and the identification number as a plain
 * string. SaveUserDefined writes the same element names under an "Items" root, so a saved file can
 * be read back by LoadUserDefined. Neither method keeps state between calls, so each call goes
 * straight to the file.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Valrozo.ecDeclare.Model;
using Valrozo.Infrastructure;

namespace Valrozo.ecDeclare.Infrastructure.Repositories
{
	public class StakeholderRepository : IStakeholderRepository
	{
		public IList<Stakeholder> LoadUserDefined()
		{
			string xmlPath = PathHelper.StakeholdersLibraryPath;
			// A missing file yields an empty list instead of an error, so a first run with no
			// saved library starts with no stakeholders.
			if (!File.Exists(xmlPath))
			{
				return new List<Stakeholder>();
			}

			// Any failure while loading or reading the file is passed on to the caller.
			XDocument doc = XDocument.Load(xmlPath);
			// The root, the "Item" element name, a factory for the result collection and a
			// per-element mapping are handed to the helper.
			return RepositoryHelpers.ReadValueAsCollection(
				doc.Root,
				"Item",
				() => new Collection<Stakeholder>(),
				(stakeholderElement) => new Stakeholder
				                        	{
				                        		Address = DeclarationRepositoryHelper.ReadElementAsTranslatableText(stakeholderElement, "Address"),
				                        		CompanyName = DeclarationRepositoryHelper.ReadElementAsTranslatableText(stakeholderElement, "CompanyName"),
												Country = DeclarationRepositoryHelper.ReadElementAsTranslatableText(stakeholderElement, "Country"),
												IndentificationNumber = RepositoryHelpers.ReadElementAsString(stakeholderElement, "IndentificationNumber"),
												Name = DeclarationRepositoryHelper.ReadElementAsTranslatableText(stakeholderElement, "Name"),
												Position = DeclarationRepositoryHelper.ReadElementAsTranslatableText(stakeholderElement, "Position")
				                        	});
		}

		/// <summary>
		/// The whole list replaces the file's contents; an empty list still writes an "Items" root,
		/// with no children.
		/// </summary>
		public void SaveUserDefined(IList<Stakeholder> stakeholders)
		{
			string xmlPath = PathHelper.StakeholdersLibraryPath;
			/* Create XDocument and save it */
			XDocument doc = new XDocument
				(
					new XElement("Items",
								 (from stakeholder in stakeholders
								  select new XElement("Item",
													  DeclarationRepositoryHelper.CreateXElement(stakeholder.Address, "Address"),
													  DeclarationRepositoryHelper.CreateXElement(stakeholder.CompanyName, "CompanyName"),
													  DeclarationRepositoryHelper.CreateXElement(stakeholder.Country, "Country"),
													  RepositoryHelpers.CreateXElement(stakeholder.IndentificationNumber, "IndentificationNumber"),
													  DeclarationRepositoryHelper.CreateXElement(stakeholder.Name, "Name"),
													  DeclarationRepositoryHelper.CreateXElement(stakeholder.Position, "Position"))))
					);
			// Replaces any existing file at this path. A failure here is passed on to the
			// caller.
			doc.Save(xmlPath);
		}
	}
}
