using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Seldavik.Api.SensorDB.Entities
{
    /// <summary>
    /// A language that a sensor's description is supporting.
    /// </summary>
    [Serializable]
    public class Language
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="Language"/> class.
        /// </summary>
        public Language()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Language"/> class.
        /// </summary>
        /// <param name="twoLetterISOLanguageName">Two letter ISO language name.</param>
        /// <param name="description">The description.</param>
        public Language(string twoLetterISOLanguageName, string description)
        {
            // The code is stored exactly as given, with no case normalization or length check. It
            // is the key that translations refer to.
            this.TwoLetterISOLanguageName = twoLetterISOLanguageName;
            this.Description = description;
            // A new language is never the fallback language. IsFallbackLanguage is internal, so
            // only this library can mark one. The parameterless constructor also leaves it false.
            this.IsFallbackLanguage = false;
        }
        #endregion

        #region Public PROPERTY declarations
        /// <summary>
        /// Gets the two letter ISO language name.
        /// </summary>
        [Key]
        [ReadOnly(true)]
        public string TwoLetterISOLanguageName { get; set; }

        /// <summary>
        /// Gets a language description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets a value indicating if the language is the fallback language.
        /// </summary>
        internal bool IsFallbackLanguage { get; set; }
        #endregion
    }
}
