/*
 * Holds one diagnostic entry, a Warning or an Error with a numeric ID and text, value and context
 * strings, all settable so it can be filled field by field or built in one constructor call.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace SELDAVIK.QuantumX
{
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<Problem>))]
  public class Problem
  {
    #region enum eProblemType
    public enum eProblemType { Warning, Error }
    #endregion

    #region Private attributes
    private eProblemType mProblemType;
    private int mID;
    /// <summary>
    /// These start empty, so the parameterless constructor gives empty strings, Type Warning as the
    /// enum's first member and ID 0; the other constructor stores its arguments as given, null
    /// included.
    /// </summary>
    private string mText            = string.Empty;
    private string mValue           = string.Empty;
    private string mContext         = string.Empty;
    #endregion

    #region Constructor
    /// <summary>
    /// default constructor
    /// </summary>
    public Problem() {}

    /// <summary>
    ///   Constructor
    /// </summary>
    public Problem(eProblemType Type, int ID, string Text, string Value, string Context)
    {
      mProblemType = Type;
      mID = ID;
      mText = Text;
      mValue = Value;
      mContext = Context;
    }

    #endregion

    #region public properties
    public eProblemType Type
    {
      get { return mProblemType; }
      set { mProblemType = value; }
    }

    public int ID
    {
      get { return mID; }
      set { mID = value; }
    }

    public string Text
    {
      get { return mText; }
      set { mText = value; }
    }

    public string Value
    {
      get { return mValue; }
      set { mValue = value; }
    }

    public string Context
    {
      get { return mContext; }
      set { mContext = value; }
    }

    #endregion
  }
}
