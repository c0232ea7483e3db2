/*
 * Supplies a fixed catalogue of European countries, each with a display name, the languages used
 * there and a flag for membership of the EU. Instances can only be made inside the class. Every
 * static property builds a new Country from a resource string and a language list created inline.
 * CreateCollection gathers these properties into one read-only list. Nothing is cached, and the
 * class does not override Equals, so two reads of the same property give distinct objects that
 * compare unequal.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Valrozo.ecDeclare.Model.Source.Declaration;

namespace Valrozo.ecDeclare.Model
{
    /// <summary>
    /// Immutable from outside: every setter is private and the language list is exposed only
    /// through a read-only wrapper.
    /// </summary>
    public class Country
    {
        #region Constructors

        /// <summary>
        /// Shortcut for EU member states. It forwards to the full constructor with
        /// isMemberStateInEU set to true, so only the non-member properties pass false explicitly.
        /// </summary>
        private Country(string name, List<Language> languages)
            : this(name, languages, true)
        {
        }

        /// <summary>
        /// Validates both arguments before assigning anything, so a failed call leaves no partly
        /// built object. An empty language list passes the checks; only null is rejected.
        /// </summary>
        private Country(string name, List<Language> languages, bool isMemberStateInEU)
        {
            // Every caller passes a resource lookup here, so a null or blank CountryResource
            // string surfaces as an ArgumentException at the moment the property is read.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("name is null or empty.", "name");
            }
            if (null == languages)
            {
                throw new ArgumentNullException("languages", "languages is null.");
            }
	        this.Name = name;
            // Wraps the caller's list rather than copying it. Each static property passes a list
            // it creates inline and keeps no reference to, so the wrapped list cannot change
            // afterwards.
            this.Languages = new ReadOnlyCollection<Language>(languages);
            this.IsMemberStateInEU = isMemberStateInEU;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set only by the constructor. It is true on the two-argument path and false for Iceland,
        /// Liechtenstein, Norway, Switzerland and Turkey.
        /// </summary>
        public bool IsMemberStateInEU { get; private set; }
        public ReadOnlyCollection<Language> Languages { get; private set; }
        public string Name { get; private set; }
        #endregion

        #region Static Methods

        /// <summary>
        /// Returns a new read-only list on each call, built by reading each listed property once,
        /// so every element is a fresh Country. The member states come first, then the non-member
        /// states, in the order written in the initializer.
        /// </summary>
        public static ReadOnlyCollection<Country> CreateCollection()
        {
            List<Country> list = new List<Country>()
            {
                Austria,
                Belgium,
                Bulgaria,
                Czech_Republic,
                Denmark,
                Estonia,
                Finland,
                France,
                Germany,
                Greece,
                Hungary,
                Ireland,
                Italy,
                Latvia,
                Lithuania,
                Luxembourg,
                Malta,
                Netherland,
                Poland,
                Portugal,
                Romania,
                Slovakia,
                Slovenia,
                Spain,
                Sweden,
                United_Kingdom,
                //Non -member States
                Iceland,
                Liechtenstein,
                Norway,
                Switzerland,
                Turkey
            };

            // The local list is reachable only through this wrapper once the method returns, so
            // callers cannot add, remove or replace entries.
            return new ReadOnlyCollection<Country>(list);
        }

        #endregion

        #region Static Properties
        /// <summary>
        /// Uses a regional Language built inline with the culture tag de-AT instead of the shared
        /// Language.German. Belgium, Ireland, Liechtenstein, Luxembourg, Switzerland and Finland
        /// build regional entries the same way.
        /// </summary>
        public static Country Austria
        {
            get { return new Country(CountryResource.Austria, new List<Language>() { new Language(LanguagesResource.German, "de-AT", true) }); }
        }

        public static Country Belgium
        {
            // The Languages collection keeps the order written here, so Belgium yields nl-BE first
            // and then fr-BE.
            get { return new Country(CountryResource.Belgium, new List<Language>() { new Language(LanguagesResource.Dutch, "nl-BE", true), new Language(LanguagesResource.French, "fr-BE", true) }); }
        }

        public static Country Bulgaria
        {
            get { return new Country(CountryResource.Bulgaria, new List<Language>() { Language.Bulgarian }); }
        }

        public static Country Cyprus
        {
            get { return new Country(CountryResource.Cyprus, new List<Language>() { Language.English, Language.Greek }); }
        }

        public static Country Czech_Republic
        {
            get { return new Country(CountryResource.CzechRepublic, new List<Language>() { Language.Czeck }); }
        }

        public static Country Denmark
        {
            get { return new Country(CountryResource.Denmark, new List<Language>() { Language.Danish }); }
        }

        public static Country Estonia
        {
            get { return new Country(CountryResource.Estonia, new List<Language>() { Language.Estonian }); }
        }

        public static Country Finland
        {
            // Mixes the shared Language.Finnish with an inline sv-FI entry. The inline entry uses
            // the two-argument Language constructor, unlike the three-argument regional entries
            // elsewhere.
            get { return new Country(CountryResource.Finland, new List<Language>() { Language.Finnish, new Language(LanguagesResource.Swedish, "sv-FI") }); }
        }

        public static Country France
        {
            get { return new Country(CountryResource.France, new List<Language>() { Language.French }); }
        }

        public static Country Germany
        {
            get { return new Country(CountryResource.Germany, new List<Language>() { Language.German }); }
        }

        public static Country Greece
        {
            get { return new Country(CountryResource.Greece, new List<Language>() { Language.Greek }); }
        }

        public static Country Hungary
        {
            get { return new Country(CountryResource.Hungary, new List<Language>() { Language.Hungarian }); }
        }

        public static Country Iceland
        {
            // The trailing false goes through the three-argument constructor and marks the country
            // as outside the EU. The other non-members follow the same pattern.
            get { return new Country(CountryResource.Iceland, new List<Language>() { Language.Icelandic }, false); }
        }

        public static Country Ireland
        {
            get { return new Country(CountryResource.Ireland, new List<Language>() { new Language(LanguagesResource.English, "en-IE", true) }); }
        }

        public static Country Italy
        {
            get { return new Country(CountryResource.Italy, new List<Language>() { Language.Italian }); }
        }

        public static Country Latvia
        {
            get { return new Country(CountryResource.Latvia, new List<Language>() { Language.Latvian }); }
        }

        public static Country Liechtenstein
        {
            get { return new Country(CountryResource.Liechtenstein, new List<Language>() { new Language(LanguagesResource.German, "de-LI", true) }, false); }
        }

        public static Country Lithuania
        {
            get { return new Country(CountryResource.Lithuania, new List<Language>() { Language.Lithuanian }); }
        }

        public static Country Luxembourg
        {
            get { return new Country(CountryResource.Luxembourg, new List<Language>() { new Language(LanguagesResource.French, "fr-LU", true), new Language(LanguagesResource.German, "de-LU", true) }); }
        }

        public static Country Malta
        {
            get { return new Country(CountryResource.Malta, new List<Language>() { Language.Maltese }); }
        }

        public static Country Netherland
        {
            get { return new Country(CountryResource.TheNetherlands, new List<Language>() { Language.Dutch }); }
        }

        public static Country Norway
        {
            get { return new Country(CountryResource.Norway, new List<Language>() { Language.Norwegian }, false); }
        }

        public static Country Poland
        {
            get { return new Country(CountryResource.Poland, new List<Language>() { Language.Polish }); }
        }

        public static Country Portugal
        {
            get { return new Country(CountryResource.Portugal, new List<Language>() { Language.Portuguese }); }
        }

        public static Country Romania
        {
            get { return new Country(CountryResource.Romania, new List<Language>() { Language.Romanian }); }
        }

        public static Country Slovakia
        {
            get { return new Country(CountryResource.Slovakia, new List<Language>() { Language.Slovak }); }
        }

        public static Country Slovenia
        {
            get { return new Country(CountryResource.Slovenia, new List<Language>() { Language.Slovenian }); }
        }

        public static Country Spain
        {
            get { return new Country(CountryResource.Spain, new List<Language>() { Language.Spanish }); }
        }

        public static Country Sweden
        {
            get { return new Country(CountryResource.Sweden, new List<Language>() { Language.Swedish }); }
        }

        public static Country Switzerland
        {
            // The only entry with three languages. fr-CH and de-CH use the three-argument Language
            // constructor with true, it-CH uses the two-argument form, and the country is marked
            // as a non-member.
            get { return new Country(CountryResource.Switzerland, new List<Language>() { new Language(LanguagesResource.French, "fr-CH", true), new Language(LanguagesResource.German, "de-CH", true), new Language(LanguagesResource.Italian, "it-CH") }, false); }
        }

        public static Country Turkey
        {
            get { return new Country(CountryResource.Turkey, new List<Language>() { Language.Turkish }, false); }
        }

        public static Country United_Kingdom
        {
            get { return new Country(CountryResource.UnitedKingdom, new List<Language>() { Language.English }); }
        }

        #endregion

    }
}
