/*
 * Wraps a HazardSeverityLevel model object so its colours, symbol, description and signal word can
 * be bound to a view. The wrapped object is fixed at construction, and the other properties read
 * straight through to it without raising change events. Language is the only setter: changing it
 * notifies both Language and Text, because Text looks up the signal word for the current language
 * code.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Valrozo.LabelGen.Model;
using Valrozo.LabelGen.Presentation.Source.Editors.LabelOptionsEdit.HazardSeverityLevelPanelEdit;

namespace Valrozo.LabelGen.Presentation
{
    public class HazardSeverityLevelProxy : INotifyPropertyChanged
    {
        Language language;

        /// <summary>
        /// The level must not be null, but language is not checked here; Text reads its
        /// LanguageCode.
        /// </summary>
        public HazardSeverityLevelProxy(HazardSeverityLevel hazardSeverityLevel, Language language)
        {
            if(hazardSeverityLevel == null)
            {
                throw new ArgumentNullException("hazardSeverityLevel", "hazardSeverityLevel is null.");
            }

            RealData = hazardSeverityLevel;
            Language = language;
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        protected void FirePropertyChanged(string propertyName)
        {
            // Raises the event only when at least one handler is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion


        public SolidColorBrush BackColor
        {
            get { return RealData.SafetyColorBrush; }
        }

        public string Description
        {
            get
            {
                // Maps the level to a localized signal-word message from the panel's resources;
                // any level other than the three listed gives an empty string.
                switch (RealData.Level)
                {
                    case HazardSeverityLevel.DangerLevel:
                        return HazardSeverityLevelPanelEditResource.DangerSignalWordMessage;
                    case HazardSeverityLevel.WarningLevel:
                        return HazardSeverityLevelPanelEditResource.WarningSignalWordMessage;
                    case HazardSeverityLevel.CautionLevel:
                        return HazardSeverityLevelPanelEditResource.CoutionSignalWordMessage;
                    default:
                        return string.Empty;
                }
            }
        }

        public SolidColorBrush FrontColor
        {
            get { return RealData.ContrastColorBrush; }
        }

        public Language Language
        {
            get { return language; }
            set
            {
                // Events fire only on an actual change, so setting the same language again stays
                // silent.
                if (language != value)
                {
                    language = value;
                    FirePropertyChanged("Language");
                    // Text is derived from Language, so bindings to it must refresh too.
                    FirePropertyChanged("Text");
                }
            }
        }

        public HazardSeverityLevel RealData { get; private set; }

        public ImageSource Symbol
        {
            get { return RealData.SafetyAlertSymbol; }
        }

        public string Text
        {
            // Picks the signal word stored for the current language code.
            get { return RealData.SignalWord[Language.LanguageCode]; }
        }
    }
}
