using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using SELDAVIK.TEDS.Modules;

namespace SELDAVIK.TEDS.Data_Types
{
	///
	/// <summary>
	/// This Class represents a single template and manages the Description/Name
	/// </summary>
	/// 
	[Serializable()]
	public class TedsTemplate
	{
		#region Fields

		/// <summary>
		/// These fields start at 0 and null until set or read from XML.
		/// </summary>
		uint m_Id;
		uint m_ManufacturerId;
		string m_Manufacturer;
		string m_Description;

		#endregion

		#region Property

		///
		/// <summary>
		/// Gets or sets the Identifier
		/// </summary>
		///
		[XmlElement("id")]
		public uint Id
		{
			get { return m_Id; }
			set { m_Id = value; }
		}

		///
		/// <summary>
		/// Gets or sets the ManufacturerId
		/// </summary>
		///
		[XmlElement("manufacturerId")]
		public uint ManufacturerId
		{
			get { return m_ManufacturerId; }
			set { m_ManufacturerId = value; }
		}

		///
		/// <summary>
		/// Gets or sets the Manufacturer
		/// </summary>
		///
		[XmlElement("manufacturer")]
		public string Manufacturer
		{
			get { return m_Manufacturer; }
			set { m_Manufacturer = value; }
		}

		///
		/// <summary>
		/// Gets or sets the Description
		/// </summary>
		///
		[XmlElement("description")]
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		#endregion
	}

	///
	/// <summary>
	/// This Class represents the Templates with Names/Descriptions
	/// </summary>
	/// 
	[Serializable()]
	[XmlRoot("templates")]
	public class TedsTemplates
	{
		#region Fields

		List<TedsTemplate>m_Templates;

		#endregion

		#region Property

		///
		/// <summary>
		/// Gets or sets the List with Templates
		/// </summary>
		///
		[XmlElement("template")]
		public List<TedsTemplate> Templates
		{
			get
			{
				// The getter never returns null. Callers can add to it directly, and XmlSerializer
				// fills list elements through this getter.
				if (m_Templates == null)
				{
					m_Templates = new List<TedsTemplate>();
				}

				return m_Templates;
			}

			set { m_Templates = value; }
		}

		#endregion

		#region Methods

		///
		/// <summary>
		/// Method converts all Instance data to XML 
		/// </summary>
		/// <returns></returns>
		///
		public string ConvertToXML()
		{
			// Serializes this whole instance, including every template in the list.
			return Utils.Serialize<TedsTemplates>(this, "List", "Elements", "Element");
		}

		///
		/// <summary>
		/// Method converts from XML to current Instance
		/// </summary>
		/// <param name="xml">The xml string to convert</param>
		///
		public void ConvertFromXML(string xml)
		{
			// Deserializing builds a separate instance, and only its template list is taken over.
			var result = Utils.Deserialize<TedsTemplates>(xml);
			// This swaps in the reference rather than merging. Any list a caller got before this
			// call keeps its old contents and no longer belongs to this instance.
			m_Templates = result.Templates;
		}

		#endregion
	}
}
