/*
 * Builds SafetyLabelData instances from a LabelDefinition layout. CreateNewLabel first resolves
 * the default pictogram from the symbol catalogus into the defaultSymbol field. It then creates
 * the label with a new GUID reorder id and one default view definition. Finally it walks the
 * layout's nested composite panels and turns each leaf panel into a data part, wiring views and
 * view clients to that view definition. ChangeLayoutOfLabel builds a fresh label for another
 * layout and, when the label types match, moves the old label's parts with matching keys into it.
 * The defaultSymbol field is shared state written by every CreateNewLabel call and read while its
 * parts are built.
 */
namespace Valrozo.LabelGen.Infrastructure.Repositories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using Valrozo.LabelGen.Model;

    public class LabelFactory : ILabelFactory
    {
        /// <summary>
        /// Catalogus id used by SetDefaultPictogram when the layout metadata gives no default
        /// pictogram id; the catalogus must contain it, or label creation throws.
        /// </summary>
        private const string DefaultSymbolInfoId = "123a2908-8c33-454d-9c29-4862dce86484";
        /// <summary>
        /// Sample text written into the primary language of text parts when a label is created in
        /// sample mode; its three lines are joined with CRLF.
        /// </summary>
        private const string STR_LoremIpsumText = 
            "Lorem ipsum dolor sit amet." + "\r\n" + 
            "Volutpat gravida maecenas, eget eu sit, est aliquam purus." + "\r\n" + 
            "Dolor at parturient, aptent ut hac, rhoncus tempus mauris.";

        /// <summary>
        /// Written at the start of each CreateNewLabel call and handed to every SymbolResourceData
        /// built in that call, so it always holds the symbol of the most recent call on this
        /// instance.
        /// </summary>
        private SymbolInfo defaultSymbol;
        private ICatalogusProvider<SymbolInfo> symbolCatalogusProvider;

        /// <summary>
        /// Only stores the provider; the catalogus is first read when a label is created.
        /// </summary>
        public LabelFactory(ICatalogusProvider<SymbolInfo> symbolCatalogusProvider)
        {
            if (symbolCatalogusProvider == null)
            {
                throw new ArgumentNullException("symbolCatalogus", "symbolCatalogus is null.");
            }

            this.symbolCatalogusProvider = symbolCatalogusProvider;
        }

        /// <summary>
        /// Old parts whose keys are missing from the new layout are dropped. Parts of the new
        /// layout that have no old counterpart keep the fresh defaults CreateNewLabel gave them.
        /// </summary>
        public SafetyLabelData ChangeLayoutOfLabel(SafetyLabelData labelData, LabelDefinition newLayout)
        {
            // The new label takes the old label's standard and language; its other defaults are
            // replaced below only when the label types match.
            var newLabel = CreateNewLabel(newLayout, labelData.LeadingStandard, labelData.PrimairyLanguage, false);
            // A different label type has an incompatible region set, so the returned label is
            // blank apart from the old label's standard and language.
            if (labelData.PanelLayout.MetaData.LabelType != newLayout.MetaData.LabelType)
            {
                return newLabel;
            }

            // Replaces the fresh GUID that CreateNewLabel assigned with the old label's reorder
            // id.
            newLabel.ReorderInformation = labelData.ReorderInformation;
            newLabel.PrimairyLanguage = labelData.PrimairyLanguage;
            newLabel.LeadingStandard = labelData.LeadingStandard;

            // Entries are appended to the new label's own list, so the old list instance is not
            // shared.
            if (labelData.SecondaryLanguages != null)
            {
                foreach (Language secondaryLanguage in labelData.SecondaryLanguages)
                {
                    newLabel.SecondaryLanguages.Add(secondaryLanguage);
                }
            }

            foreach (KeyValuePair<string, ILabelPartData> keyValuePair in labelData.Parts)
            {
                var key = keyValuePair.Key;
                var value = keyValuePair.Value;

                if (!newLabel.Parts.ContainsKey(key))
                {                    
                    continue;
                }

                var newLabelPart = newLabel.Parts[key];

                // The old part's views are cleared and refilled with the new part's views, whose
                // clients hold the new layout's panels and the new view definition id. This
                // changes the old label's part in place.
                if (null != (value as IViewEnabled) && null != (newLabelPart as IViewEnabled))
                {
                    var viewsList = (value as IViewEnabled).Views;
                    var newPartViewsList = (newLabelPart as IViewEnabled).Views;

                    viewsList.Clear();
                    foreach (var newView in newPartViewsList)
                    {
                        viewsList.Add(newView.Key, newView.Value);
                    }
                }

                // The old part, now carrying the new views, replaces the freshly created part
                // under the same key, so its content survives the layout change.
                newLabel.Parts[key] = value;
            }    
     
            return newLabel;
        }

        public SafetyLabelData CreateNewLabel(LabelDefinition layout)
        {
            // Defaults used when no standard, language or sample mode is given;
            // ChangeLayoutOfLabel passes the old label's values instead.
            return CreateNewLabel(layout, StandardCode.ISO3864V1, Language.Dutch, false);
        }

        /// <summary>
        /// Throws if layout is null or if the default pictogram id is not in the catalogus.
        /// CreateParts also throws on an unhandled panel type, or on a signal word panel under a
        /// standard other than ISO3864V1 or SEMIS10701V1.
        /// </summary>
        public SafetyLabelData CreateNewLabel(LabelDefinition layout, StandardCode leadingStandard, Language primairyLanguage, bool sampleMode)
        {
            if (layout == null)
            {
                throw new ArgumentNullException("layout", "layout is null.");
            }
           
            // find the default symbol
            SetDefaultPictogram(layout.MetaData.DefaultPictogramId);

            // The role is simply the layout's label type string.
            var newLabel = new SafetyLabelData(layout)
            {
                ReorderInformation = CreateNewId(),
                Role = GetRoleForSafetyLabel(layout),
                PrimairyLanguage = primairyLanguage,
                LeadingStandard = leadingStandard
            };

            // CreateParts takes ViewDefinitions.First(), which throws on an empty collection, so
            // this step must come first.
            CreateDefaultViewDefinition(newLabel);
            CreateParts(newLabel, layout, sampleMode);
            return newLabel;
        }        

        private static void CreateDefaultViewDefinition(SafetyLabelData label)
        {
            var viewDefinition = new ViewDefinition(CreateNewId(), null);
            label.AddViewDefinition(viewDefinition);
        }

        private static string CreateNewId()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Compares the exact runtime type, so any other type, including a subclass of
        /// ClpNominalQuantityPanel, yields null.
        /// </summary>
        private static string GetRoleforTextCustomData(Type dataType)
        {
            if (dataType == typeof(ClpNominalQuantityPanel))
            {
                return "ClpNominalQuantityPanel";
            }

            return null;
        }

        /// <summary>
        /// Scales the layout-wide base by the panel's ratio and rounds to whole units. For example,
        /// base 170 with ratio 0.1 gives 17. Math.Round rounds halves to even by default, so 12.5
        /// becomes 12.
        /// </summary>
        private static double CalculateTextSize(double baseSize, LeafPanel item)
        {
            var result = baseSize * item.TextSizeRatio;
            return Math.Round(result, 0);
        }

        /// <summary>
        /// Uses the panel's own largest side instead of a shared base: a largest side of 40 with
        /// ratio 0.3 gives 12.
        /// </summary>
        private static double CalculateTextSize(LeafPanel item)
        {
            return Math.Round(item.Size.GetLargestSide() * item.TextSizeRatio);
        }

        /// <summary>
        /// Leaves are collected in depth-first order; the capacity of 5 only presizes the list.
        /// </summary>
        private List<LeafPanel> CreatePartList(LabelDefinition layout)
        {
            var result = new List<LeafPanel>(5);
            InspectContainerRecursiveForParts(layout, result);
            return result;
        }

        /// <summary>
        /// Each leaf panel becomes a part keyed by its shared data id, or by its panel id when it
        /// has none. Panels with the same key share one part and one View, and each panel adds its
        /// own ViewClient keyed by its panel id. Symbol panels get one part per panel and no View.
        /// </summary>
        private void CreateParts(SafetyLabelData label, LabelDefinition layout, bool sampleMode)
        {
            var partList = CreatePartList(layout);

            var viewDefinitionId = label.ViewDefinitions.First().Key;

            // CreateDefaultViewDefinition must be created before this call is made.

            var idViewClientLookUp = new Dictionary<string, View>();

            // Base for the CLP panels' text sizes: 0.85 times the layout area. For example, a 10
            // by 20 layout gives 170.
            double baseTextSize = (layout.Size.Height * layout.Size.Width) * 0.85;

            foreach (var labelPart in partList)
            {
                var sourceData = labelPart as LeafWithSharedDataPanel;

                bool sourceDataExists = sourceData != null;

                var panelId = labelPart.PanelId;
                // A LeafWithSharedDataPanel with a non-empty SharedDataId uses that id as its key.
                // Every other panel, including one whose shared id is empty, uses its panel id and
                // so gets a part of its own.
                var idValue = (sourceDataExists && !string.IsNullOrEmpty(sourceData.SharedDataId))
                                       ? sourceData.SharedDataId
                                       : panelId;

                // Branches are tested in order with is, so a panel matching more than one listed
                // type takes the first matching branch.
                if (labelPart is WordMessagePanel)
                {
                    View view;
                    if (idViewClientLookUp.ContainsKey(idValue))
                    {
                        view = idViewClientLookUp[idValue];
                    }
                    else
                    {
                        var data = new TextCustomData(idValue, new TranslatableText())
                            {
                                Role = GetRoleforTextCustomData(labelPart.GetType())
                            };
                        
                        // Only the primary language gets sample text; other languages stay empty.
                        if (sampleMode)
                        {
                            data.Text[label.PrimairyLanguage.LanguageCode] = STR_LoremIpsumText;
                        }

                        label.Parts.Add(idValue, data);
                        view = new View { RefId = viewDefinitionId };
                        data.Views.Add(viewDefinitionId, view);
                        idViewClientLookUp.Add(idValue, view);
                    }

                    // Word message text is sized from the panel's own largest side, not from the
                    // layout-wide base. The same value is passed for both size arguments.
                    view.ViewClients.Add(panelId, new ViewClient(labelPart, label.PrimairyLanguage.LanguageCode, CalculateTextSize(labelPart), CalculateTextSize(labelPart)));
                }
                else if (labelPart is ClpNominalQuantityPanel)
                {
                    View view;
                    if (idViewClientLookUp.ContainsKey(idValue))
                    {
                        view = idViewClientLookUp[idValue];
                    }
                    else
                    {
                        var data = new TextCustomData(idValue, new TranslatableText())
                        {
                            Role = GetRoleforTextCustomData(labelPart.GetType())
                        };
                        if (sampleMode)
                        {
                            // Sample nominal quantity shown in sample mode.
                            data.Text[label.PrimairyLanguage.LanguageCode] = "50L";
                        }
                        label.Parts.Add(idValue, data);
                        view = new View { RefId = viewDefinitionId };
                        data.Views.Add(viewDefinitionId, view);
                        idViewClientLookUp.Add(idValue, view);
                    }

                    var textSize = CalculateTextSize(baseTextSize, labelPart);
                    view.ViewClients.Add(panelId, new ViewClient(labelPart, label.PrimairyLanguage.LanguageCode, textSize, textSize));
                }
                else if (labelPart is ClpSupplierInfoPanel)
                {
                    View view;
                    if (idViewClientLookUp.ContainsKey(idValue))
                    {
                        view = idViewClientLookUp[idValue];
                    }
                    else
                    {
                        // Supplier details are loaded once per shared part, not once per panel;
                        // the three tuple items go to ContactData in order.
                        Tuple<string, string, string> supplierInfo = SupplierRepository.LoadSupplierInfo();

                        var data = new ContactData(idValue, supplierInfo.Item1, supplierInfo.Item2, supplierInfo.Item3)
                        {
                            Role = "ClpSupplierInfoPanel"
                        };
                        label.Parts.Add(idValue, data);
                        view = new View { RefId = viewDefinitionId };
                        data.Views.Add(viewDefinitionId, view);
                        idViewClientLookUp.Add(idValue, view);
                    }

                    var textSize = CalculateTextSize(baseTextSize, labelPart);
                    var viewClient = new ViewClient(labelPart, label.PrimairyLanguage.LanguageCode, textSize, textSize);

                    view.ViewClients.Add(panelId, viewClient);
                }
                else if (labelPart is ClpProductIdentifiersPanel)
                {
                    View view;
                    if (idViewClientLookUp.ContainsKey(idValue))
                    {
                        view = idViewClientLookUp[idValue];
                    }
                    else
                    {
                        var data = new ClpProductIdentificationsData(idValue);
                        // A new identifiers part starts with the one empty substance entry its constructor adds.
                        label.Parts.Add(idValue, data);
                        view = new View { RefId = viewDefinitionId };
                        data.Views.Add(viewDefinitionId, view);
                        idViewClientLookUp.Add(idValue, view);
                    }

                    var textSize = CalculateTextSize(baseTextSize, labelPart);
                    var viewClient = new ViewClient(labelPart, label.PrimairyLanguage.LanguageCode, textSize, textSize);

                    view.ViewClients.Add(panelId, viewClient);
                }
                else if (labelPart is ClpMessagePanel)
                {
                    View view;
                    if (idViewClientLookUp.ContainsKey(idValue))
                    {
                        view = idViewClientLookUp[idValue];
                    }
                    else
                    {
                        // A new CLP text part starts with the danger signal word and three empty
                        // texts for hazard statements, precautionary statements and supplemental
                        // information.
                        var data = new ClpLabelTextData(idValue, ClpSignalWordData.CreateDangerSignalWord, new TranslatableText(), new TranslatableText(), new TranslatableText());
                        label.Parts.Add(idValue, data );
                     
                        if (sampleMode)
                        {
                            data.HazardStatements[label.PrimairyLanguage.LanguageCode] = STR_LoremIpsumText;
                            data.PrecautionaryStatements[label.PrimairyLanguage.LanguageCode] = STR_LoremIpsumText;
                            data.SupplementalInformation[label.PrimairyLanguage.LanguageCode] = STR_LoremIpsumText;
                        }

                        view = new View { RefId = viewDefinitionId };
                        data.Views.Add(viewDefinitionId, view);
                        idViewClientLookUp.Add(idValue, view);
                    }

                    var textSize = CalculateTextSize(baseTextSize, labelPart);
                    var viewClient = new ViewClient(labelPart, label.PrimairyLanguage.LanguageCode, textSize, textSize);

                    view.ViewClients.Add(panelId, viewClient);
                }
                else if (labelPart is SymbolPanel)
                {
                    // Keyed by panel id even when a shared data id exists, and given no View. The
                    // part starts with the default symbol that SetDefaultPictogram resolved for
                    // this call.
                    label.Parts.Add(panelId, new SymbolResourceData(labelPart, defaultSymbol));
                }
                else if (labelPart is SignalWordPanel)
                {
                    View view;
                    if (idViewClientLookUp.ContainsKey(idValue))
                    {
                        view = idViewClientLookUp[idValue];
                    }
                    else
                    {
                        HazardSeverityLevel warning;
                        // The initial severity is the Warning level of the label's leading
                        // standard. Any other standard throws, which aborts CreateNewLabel.
                        switch (label.LeadingStandard)
                        {
                            case StandardCode.ISO3864V1: warning = IsoSeverityLevel.Warning;
                                break;
                            case StandardCode.SEMIS10701V1: warning = AnsiSeverityLevel.Warning;
                                break;
                            default:
                                throw new ArgumentException("unknown standard code");
                        }

                        var data = new SignalWordData(idValue) {HazardSeverityLevel = warning};
                        label.Parts.Add(idValue, data);
                        view = new View { RefId = viewDefinitionId };
                        data.Views.Add(viewDefinitionId, view);
                        idViewClientLookUp.Add(idValue, view);
                    }

                    // Signal word clients are created without text sizes, unlike the other text
                    // panels.
                    var viewClient = new ViewClient(labelPart, label.PrimairyLanguage.LanguageCode);
                    view.ViewClients.Add(panelId, viewClient);
                }
                else
                {
                    // Any leaf panel type not handled above stops label creation with a plain
                    // Exception.
                    throw new Exception("unknown label part discovered in layout definition");
                }
            }
        }

        private static string GetRoleForSafetyLabel(LabelDefinition labelDefinition)
        {
            return labelDefinition.MetaData.LabelType;
        }

        private void InspectContainerRecursiveForParts(CompositeContentPanel container, List<LeafPanel> partList)
        {
            // Recursively get all of the LeafPanel child panels.
            // LeafPanels will be converted to elements of the corresponding type in the safety label.
            foreach (BasePanel childPanel in container.ChildPanels)
            {
                // Panels that are neither leaf nor composite are skipped. A nested composite is
                // walked before its later siblings.
                if (childPanel is LeafPanel)
                {
                    partList.Add(childPanel as LeafPanel);
                }
                else if (childPanel is CompositeContentPanel)
                {
                    InspectContainerRecursiveForParts(childPanel as CompositeContentPanel, partList);
                }
            }
        }

        private void SetDefaultPictogram(string symbolId)
        {
            // A null or empty id from the layout metadata falls back to the class default.
            if (String.IsNullOrEmpty(symbolId))
            {
                symbolId = LabelFactory.DefaultSymbolInfoId;
            }

            // The id's presence is checked before the lookup, so a missing symbol fails here with
            // a plain Exception before any label object is built.
            if (!this.symbolCatalogusProvider.Catalogus.HasItemWithId(symbolId))
            {
                throw new Exception("Can not find default symbol");
            }

            this.defaultSymbol = this.symbolCatalogusProvider.Catalogus.FindWithKey(symbolId);
        }
    }
}
