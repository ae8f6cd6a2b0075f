using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;

namespace Seldavik.Api.SensorDB.Entities
{
    /// <summary>
    /// A descriptor of a sensor. A descriptor may hold a description as well as a file attachment that belongs to a sensor.
    /// </summary>
    [Serializable]
    public class Descriptor
    {
        #region Public PROPERTY declarations
        /// <summary>
        /// Gets the descriptor id.
        /// </summary>
        [Key]
        [ReadOnly(true)]
        public int DescriptorID { get; set; }

        /// <summary>
        /// Gets the id of the sensor that owns this descriptor.
        /// </summary>
        [ReadOnly(true)]
        public int SensorID { get; set; }

        /// <summary>
        /// Gets or sets the descriptor description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets the content type of the file in upper case without a leading dot. This property gets derived from property <see cref="FileName"/>.
        /// </summary>
        public string ContentType
        {
            // Only the last extension counts: "report.v2.pdf" gives "PDF". A name without an
            // extension, or no name, gives an empty string. ToUpper uses the current culture.
            get { return (Path.GetExtension(FileName) ?? "").Replace(".", "").ToUpper(); }
        }
        #endregion
    }
}
