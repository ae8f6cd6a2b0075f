using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Seldavik.Api.SensorDB.Enums;
using Newtonsoft.Json;
using Seldavik.Api.SensorDB.Utils;

namespace Seldavik.Api.SensorDB.Entities
{
    /// <summary>
    /// Base class of all sensors. This class is abstract and shall not be used.
    /// </summary>
    [Serializable]
    public abstract class Sensor
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="Sensor"/> class.
        /// </summary>
        public Sensor()
        {
            // This runs before every derived constructor, which then sets ElectricalUnit and
            // Scaling. Each instance gets its own GUID, so two new sensors never share a
            // UniqueName.
            this.UniqueName = GenerateUniqueName();
            this.IsUserDefined = true;
            // Local time from DateTime.Now, not UTC. Copy sets it the same way.
            this.LastModifiedDate = DateTime.Now;
            // Descriptors starts as an empty read-only collection, never null, for a newly
            // constructed sensor.
            this.Descriptors = new ReadOnlyCollection<Descriptor>(new System.Collections.Generic.List<Descriptor>());
        }
        #endregion

        #region ReadOnly PROPERTY declarations
        /// <summary>
        /// Gets the sensor's type. 
        /// </summary>
        public abstract SensorType SensorType { get; }
        #endregion

        #region PUBLIC PROPERTY declarations
        /// <summary>
        /// Gets the sensor id. A sensor with id <code>0</code> is a sensor that is not in the database yet.
        /// <para> You can save it to database using method <see cref="SensorDB.CreateSensor(Sensor)"/></para>
        /// </summary>
        [Key]
        [ReadOnly(true)]
        public int SensorID { get; set; }

        /// <summary>
        /// Gets the unique name of a sensor.
        /// <para>The unique name is the internationalized primary key of a sensor.
        /// It is a unique identifier so sensors in different databases with the same unique name represents the same sensor.
        /// This is useful, if you update a sensor in your database with a new sensor database file.
        /// </para>
        /// <para>If you make a copy of a sensor this property generates a new value.</para>
        /// </summary>
        public string UniqueName { get; set; }

        /// <summary>
        /// Gets or sets a sensor's description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the sensor's category where the sensor is assigned to.
        /// </summary>
        public Category Category { get; set; }

        /// <summary>
        /// Gets or sets the position of a sensor within a category.
        /// This property could be used for sorting sensors within a category.
        /// </summary>
        public int CategoryPositionNo { get; set; }

        /// <summary>
        /// Gets or sets the sensor's manufacturer name.
        /// </summary>
        public string ManufacturerName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this sensor is user defined. This property has no meaning for the client library.
        /// </summary>
        public bool IsUserDefined { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="Scaling"/> of the sensor.
        /// This property is not <code>null</code> if the sensor has been read from any sensor database.
        /// When using method <see cref="SensorDB.GetSensor(int)"/> this property is not <code>null</code> (is totally filled in).
        /// <para>Due to technical reasons it's not possible to get sensors without a valid scaling reference.
        /// This means that </para>
        /// <para>
        /// All sensor DB entries must have exactly three scales.
        ///</para>
        /// </summary>
        public Scaling Scaling { get; set; }

        /// <summary>
        /// Gets or sets the sensors model name.
        /// <para>Normaly it's just an informational text without further meaning.
        /// If property <see cref="IsUserDefined"/> is <code>false</code> this value should be an existing model name in SELDAVIK models hierachy.
        /// </para>
        /// <para>This property is valid for application GEMO CONFIGURATOR if the className of the sensor and the MANUFACTURERNAME are valid!</para>
        /// </summary>
        public string ModelName { get; set; }

        /// <summary>
        /// Gets or sets the calibration date of a sensor.
        /// </summary>
        public DateTime? CalibrationDate { get; set; }

        /// <summary>
        /// Gets or sets the sensor's calibration expiration date.
        /// </summary>
        public DateTime? CalibrationExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the name of a person or org that has calibrated a sensor.
        /// </summary>
        public string CalibratedBy { get; set; }

        /// <summary>
        /// Gets or sets the storage location.
        /// </summary>
        public string StorageLocation { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this is a single usage sensor.
        /// <para>Normally sensors are the owner of such sensors.</para>
        /// </summary>
        public bool IsSingleUse { get; set; }

        /// <summary>
        /// Gets or sets the sensors serial number.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets a comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Gets or sets the name of the preferred channel.
        /// <para>Name of channel that gets assigned to this sensor during assignment of sensors to channel.</para>
        /// </summary>
        public string PreferredChannelName { get; set; }

        /// <summary>
        /// Gets or sets information what's necessary to use the sensor.
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// Gets or sets the expected shunt value.
        /// </summary>
        public decimal ExpectedShuntValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the scaling needs a adaption before use.
        /// </summary>
        public bool NeedsScalingAdaptation { get; set; }

        /// <summary>
        /// Gets or sets the last modified date when the sensor was last changed.
        /// </summary>
        public DateTime LastModifiedDate { get; set; }
        #endregion

        #region PROTECTED PROPERTY declarations
        /// <summary>
        /// Gets the unit of the electrical stuff (what the sensor delivers in the range from 0 ... 100%).
        /// </summary>
        [ReadOnly(true)]
        [XmlIgnore]
        [JsonIgnore]
        public string ElectricalUnit { get; protected internal set; }
        #endregion

        #region INTERNAL PROPERTY declarations
        /// <summary>
        /// Do not use this property.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public ReadOnlyCollection<Descriptor> Descriptors { get; set; }
        #endregion

        #region PUBLIC METHOD declarations
        /// <summary>
        /// Create a deep copy of a sensor.
        /// 
        /// All references and created.
        /// 
        /// Id of created copy is 0 since this attribute is always an identifier of an instance.          
        /// </summary>
        /// <returns>a deep copy of an sensor</returns>
        public Sensor Copy()
        {
            // DeepClone copies the whole graph, including Category, Scaling and Descriptors, so
            // the copy shares no object references with this sensor. Scaling must be non-null
            // here, and every reachable type must stay [Serializable].
            Sensor newSensor = CloningHelper.DeepClone(this);
            // Id 0 marks the copy as not yet in the database, as described for SensorID.
            newSensor.SensorID = 0;
            // set the scaling id to 0 for the copy = not available in database
            newSensor.Scaling.ScalingID = 0;
            // the copy gets a new unique name
            newSensor.UniqueName = this.GenerateUniqueName();
            // A copy is always user defined, even if the source had IsUserDefined set to false.
            newSensor.IsUserDefined = true;
            newSensor.LastModifiedDate = DateTime.Now;
            return newSensor;
        }
        #endregion

        #region PRIVATE METHOD declarations
        private string GenerateUniqueName()
        {
            // The result is 36 characters: lowercase hex digits in 8-4-4-4-12 groups joined by
            // hyphens.
            return Guid.NewGuid().ToString().Replace("{", "").Replace("}", "");
        }
        #endregion
    }
}
