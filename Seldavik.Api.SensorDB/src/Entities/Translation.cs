using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Seldavik.Api.SensorDB.Entities
{
    /// <summary>
    /// Instances of this class represent the translation of a description in another language.
    /// </summary>
    [Serializable]
    public class Translation
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="Translation"/> class.
        /// </summary>
        public Translation()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Translation"/> class.
        /// </summary>
        /// <param name="translationID">The translation id.</param>
        /// <param name="twoLetterISOLanguageName">Name of the two letter ISO language.</param>
        /// <param name="description">The description.</param>
        public Translation(int translationID, string twoLetterISOLanguageName, string description)
        {
            // This constructor accepts any id, including 0. [ReadOnly(true)] on TranslationID is
            // metadata only, and the setter stays public.
            this.TranslationID = translationID;
            // The code is not checked against existing languages here. LanguageNotFoundException
            // is the exception type for a translation with an unknown language.
            this.TwoLetterISOLanguageName = twoLetterISOLanguageName;
            this.Description = description;
        }
        #endregion

        #region Public PROPERTY declarations
        /// <summary>
        /// The translation id.
        /// <para>Every translation-description gets its id by this property</para>
        /// </summary>
        [Key]
        [ReadOnly(true)]
        public int TranslationID { get; set; }

        /// <summary>
        /// The two-letter name of the language.
        /// </summary>
        public string TwoLetterISOLanguageName { get; set; }

        /// <summary>
        /// The description of the translation.
        /// </summary>
        public string Description { get; set; }
        #endregion
    }
}
