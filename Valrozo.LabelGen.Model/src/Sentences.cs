/*
 * Stores one sentence as an Id, a LanguageId and a Text, each kept as a plain settable string.
 */
using System.Resources;
using System.Windows;

namespace Valrozo.LabelGen.Model
{
    /// <summary>
    /// Contains creation of the user sentences
    /// </summary>
    public class Sentences 
    {
        #region Constructors (1) 

        public Sentences(string id, string languageId, string text)
        {
            // Only null is replaced with an empty string here; an empty string is kept as given,
            // and the public setters can still store null later.
            if (id == null)
            {
                this.Id = "";
            }
            else
            {
                this.Id = id;
            }
            if (languageId == null)
            {
                this.LanguageId = "";
            }
            else
            {
                this.LanguageId = languageId;
            }
            if (text == null)
            {
                this.Text = "";
            }
            else
                this.Text = text;
        }

        #endregion Constructors 

        #region Properties (3) 

        public string Id
        {
            get;
            set;
        }

        public string LanguageId
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }

        #endregion Properties 

    }
}
