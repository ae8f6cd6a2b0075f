/*
 * Represents a point in time as a 64-bit fixed-point count from 2000-01-01 UTC, the upper 32 bits
 * holding whole seconds and the lower 32 bits fractions of 2^-32 second. It converts to and from
 * DateTime, TimeSpan, double and decimal seconds, routing DateTime work through the static
 * ConvertFrom and ConvertTo helpers and using decimal arithmetic on the constants. Arithmetic and
 * comparison operators first bring the other operand to raw units and then act on the raw UInt64
 * values.
 */
using System;

namespace SELDAVIK.QuantumX
{
  /// <summary>
  /// this structure is used to summerize all QX timestamp conversions  
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public struct QXTime
  {
    static DateTime c_QXNtpBaseTime    = new DateTime(2000, 1, 1);
    static decimal  c_FracPerSecond    = (decimal)(1UL << 32);
    /// <summary>
    /// Static initializers run in declaration order, so c_FracPerSecond (2^32 = 4294967296 units
    /// per second) is set before this divides it by 10,000,000 ticks per second, giving 429.4967296
    /// units per tick.
    /// </summary>
    static decimal  c_FracPerTick      = Decimal.Divide(c_FracPerSecond, TimeSpan.TicksPerSecond);


    [System.Runtime.InteropServices.ComVisible(false)]
    private UInt64 m_QXTimeStamp;

    public QXTime(UInt64 qxTime)
    {
      m_QXTimeStamp = qxTime;
    }

    public QXTime(DateTime time)
    {
      // Through ConvertFrom, this throws ArgumentException for times before 2000-01-01 other than
      // DateTime.MinValue.
      m_QXTimeStamp = ConvertFrom(time);
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public UInt64 QXTimeStamp
    {
      get { return m_QXTimeStamp; }
      set { m_QXTimeStamp = value; }
    }

    /// <summary>
    /// time in GMT time zone
    /// </summary>
    public DateTime UtcTime
    {
      // ConvertTo returns local time, which is turned back to UTC here; LocalTime returns it as
      // is.
      get { return ConvertTo(m_QXTimeStamp).ToUniversalTime(); }
    }

    /// <summary>
    /// time in local time including daylight saving time
    /// </summary>
    public DateTime LocalTime
    {
      get { return ConvertTo(m_QXTimeStamp); }
    }

    // implicit conversions

    public static implicit operator UInt64(QXTime time)
    {
      return time.QXTimeStamp;
    }

    public static implicit operator Double(QXTime time)
    {
      return (Double)(Decimal)time;
    }

    public static implicit operator Decimal(QXTime time)
    {
      // Raw units divided by 2^32 give seconds since the base; 6442450944 gives 1.5.
      return (Decimal)time.QXTimeStamp / c_FracPerSecond;
    }

    public static implicit operator DateTime(QXTime time)
    {
      return ConvertTo(time.QXTimeStamp);
    }

    public static implicit operator QXTime(UInt64 time)
    {
      return new QXTime(time);
    }

    public static implicit operator QXTime(double seconds)
    {
      // The cast to UInt64 truncates toward zero rather than rounding as ConvertFrom(DateTime)
      // does; 1.5 gives 6442450944, while -1 or less, or 2^32 seconds and above, throw
      // OverflowException.
      UInt64 time = (UInt64)((Decimal)seconds * c_FracPerSecond);
      return new QXTime(time);
    }

    public static implicit operator QXTime(Decimal seconds)
    {
      UInt64 time = (UInt64)(seconds * c_FracPerSecond);
      return new QXTime(time);
    }

    public static implicit operator QXTime(DateTime time)
    {
      UInt64 QXTimeStamp = ConvertFrom(time);
      return new QXTime(QXTimeStamp);
    }

    // arithmetic operators

    public static QXTime operator +(QXTime time1, QXTime time2)
    {
      return new QXTime(time1.QXTimeStamp + time2.QXTimeStamp);
    }

    public static QXTime operator +(QXTime time1, DateTime time2)
    {
      // time2 counts as its full offset from 2000-01-01, not as a duration, so the result is time1
      // shifted by that offset.
      return new QXTime(time1.QXTimeStamp + ConvertFrom(time2));
    }

    public static QXTime operator +(QXTime time, TimeSpan timeSpan)
    {
      return new QXTime(time.QXTimeStamp + ConvertFrom(timeSpan));
    }

    public static QXTime operator +(QXTime time, double seconds)
    {
      return new QXTime(time.QXTimeStamp + ((QXTime)seconds).QXTimeStamp);
    }

    public static QXTime operator +(QXTime time, decimal seconds)
    {
      return new QXTime(time.QXTimeStamp + ((QXTime)seconds).QXTimeStamp);
    }

    public static QXTime operator -(QXTime time1, QXTime time2)
    {
      // The raw values are unsigned, so the difference is meaningful only when time1 is not
      // earlier than time2.
      return new QXTime(time1.QXTimeStamp - time2.QXTimeStamp);
    }

    public static QXTime operator -(QXTime time1, DateTime time2)
    {
      return new QXTime(time1.QXTimeStamp - ConvertFrom(time2));
    }

    public static QXTime operator -(QXTime time, TimeSpan timeSpan)
    {
      return new QXTime(time.QXTimeStamp - ConvertFrom(timeSpan));
    }

    public static QXTime operator -(QXTime time, double seconds)
    {
      return new QXTime(time.QXTimeStamp - ((QXTime)seconds).QXTimeStamp);
    }


    public static QXTime operator -(QXTime time, decimal seconds)
    {
      return new QXTime(time.QXTimeStamp - ((QXTime)seconds).QXTimeStamp);
    }

    // comparison operators

    public static bool operator ==(QXTime time1, QXTime time2)
    {
      return time1.QXTimeStamp == time2.QXTimeStamp;
    }

    public static bool operator ==(QXTime time1, DateTime time2)
    {
      return time1.QXTimeStamp == ConvertFrom(time2);
    }

    public static bool operator ==(QXTime time, double seconds)
    {
      // The seconds pass through the truncating double conversion first, so equality holds only
      // with the exact truncated raw value.
      return time.QXTimeStamp == ((QXTime)seconds).QXTimeStamp;
    }

    public static bool operator ==(QXTime time, decimal seconds)
    {
      return time.QXTimeStamp == ((QXTime)seconds).QXTimeStamp;
    }

    public static bool operator !=(QXTime time1, QXTime time2)
    {
      return !(time1.QXTimeStamp == time2.QXTimeStamp);
    }

    public static bool operator !=(QXTime time1, DateTime time2)
    {
      return !(time1.QXTimeStamp == ConvertFrom(time2));
    }

    public static bool operator !=(QXTime time, double seconds)
    {
      return !(time.QXTimeStamp == ((QXTime)seconds).QXTimeStamp);
    }

    public static bool operator !=(QXTime time, decimal seconds)
    {
      return !(time.QXTimeStamp == ((QXTime)seconds).QXTimeStamp);
    }

    public static bool operator >(QXTime time1, QXTime time2)
    {
      return time1.QXTimeStamp > time2.QXTimeStamp;
    }

    public static bool operator >(QXTime time1, DateTime time2)
    {
      return time1.QXTimeStamp > ConvertFrom(time2);
    }

    public static bool operator >(QXTime time, double seconds)
    {
      return time.QXTimeStamp > ((QXTime)seconds).QXTimeStamp;
    }

    public static bool operator >(QXTime time, decimal seconds)
    {
      return time.QXTimeStamp > ((QXTime)seconds).QXTimeStamp;
    }

    public static bool operator <(QXTime time1, QXTime time2)
    {
      return time1.QXTimeStamp < time2.QXTimeStamp;
    }

    public static bool operator <(QXTime time1, DateTime time2)
    {
      return time1.QXTimeStamp < ConvertFrom(time2);
    }

    public static bool operator <(QXTime time, double seconds)
    {
      return time.QXTimeStamp < ((QXTime)seconds).QXTimeStamp;
    }

    public static bool operator <(QXTime time, decimal seconds)
    {
      return time.QXTimeStamp < ((QXTime)seconds).QXTimeStamp;
    }


    public static bool operator >=(QXTime time1, QXTime time2)
    {
      return time1.QXTimeStamp >= time2.QXTimeStamp;
    }

    public static bool operator >=(QXTime time1, DateTime time2)
    {
      return time1.QXTimeStamp >= ConvertFrom(time2);
    }

    public static bool operator >=(QXTime time, double seconds)
    {
      return time.QXTimeStamp >= ((QXTime)seconds).QXTimeStamp;
    }

    public static bool operator >=(QXTime time, decimal seconds)
    {
      return time.QXTimeStamp >= ((QXTime)seconds).QXTimeStamp;
    }


    public static bool operator <=(QXTime time1, QXTime time2)
    {
      return time1.QXTimeStamp <= time2.QXTimeStamp;
    }

    public static bool operator <=(QXTime time1, DateTime time2)
    {
      return time1.QXTimeStamp <= ConvertFrom(time2);
    }

    public static bool operator <=(QXTime time, double seconds)
    {
      return time.QXTimeStamp <= ((QXTime)seconds).QXTimeStamp;
    }

    public static bool operator <=(QXTime time, decimal seconds)
    {
      return time.QXTimeStamp <= ((QXTime)seconds).QXTimeStamp;
    }


    #region protected methods for conversion

    /// <summary>
    /// DateTime.MinValue passes the check and maps to 0, as it is not after the base; other times
    /// are taken to UTC, Unspecified ones being treated as local, then measured from 2000-01-01.
    /// </summary>
    static UInt64 ConvertFrom(DateTime time)
    {
      // perform check for allowed time.
      if (time != DateTime.MinValue && time.ToUniversalTime() < c_QXNtpBaseTime)
      {
        throw new ArgumentException("Unable to convert time stamps before 2000-01-01.", "time");
      }

      UInt64 QXTimeStamp = 0;
      if (time > c_QXNtpBaseTime)
      {
        DateTime LocalTime  = time.ToUniversalTime();
        TimeSpan Difference = LocalTime - c_QXNtpBaseTime;
        decimal decimalTime = (decimal)Difference.TotalSeconds;
        // Rounds to the nearest raw unit, midpoints to even; 2000-01-01 00:00:01 UTC gives 1 ×
        // 2^32 = 4294967296.
        QXTimeStamp         = (UInt64)Math.Round(decimalTime * c_FracPerSecond);
      }
      return QXTimeStamp;
    }

    static UInt64 ConvertFrom(TimeSpan timeSpan)
    {
      // TotalSeconds goes through the double operator and back to UInt64, so 250 ms gives 0.25 ×
      // 2^32 = 1073741824, and negative spans of a second or more throw OverflowException.
      return (QXTime)timeSpan.TotalSeconds;
    }

    static DateTime ConvertTo(UInt64 time)
    {
      // Dividing by 429.4967296 units per tick and rounding gives 100 ns ticks; 4294967296 gives
      // 10,000,000 ticks, one second.
      long ticks      = (long)Math.Round(time / c_FracPerTick);
      DateTime result = new DateTime(ticks, DateTimeKind.Utc);
      // The base's tick count is added as an offset, so 4294967296 becomes 2000-01-01 00:00:01 UTC
      // before the local conversion.
      result += TimeSpan.FromTicks(c_QXNtpBaseTime.Ticks);

      return result.ToLocalTime();
    }

    #endregion


    #region string methods to override

    public override string ToString()
    {
      // Uses local time and invariant culture; FFFFFF drops trailing zeros, and drops the point on
      // a whole second, so half a second past prints as ".5".
      return ConvertTo(m_QXTimeStamp).ToString("yyyy-MM-dd HH:mm:ss.FFFFFF",
                      System.Globalization.CultureInfo.InvariantCulture);
    }

    public string ToString(IFormatProvider provider)
    {
      return ConvertTo(m_QXTimeStamp).ToString(provider);
    }

    public string ToString(string format)
    {
      // These overloads format local time too; without a provider the current culture applies.
      return ConvertTo(m_QXTimeStamp).ToString(format);
    }

    public string ToString(string format, IFormatProvider provider)
    {
      return ConvertTo(m_QXTimeStamp).ToString(format, provider);
    }


    #endregion

    #region object methods to override

    public override bool Equals(Object obj)
    {
      if (obj is QXTime)
      {
        // Each branch reuses the matching operator, so double and decimal arguments are truncated
        // to raw units first; boxed values of any other type, boxed int included, are unequal.
        return (QXTime)obj == this;
      }
      else if (obj is DateTime)
      {
        return this == (DateTime)obj;
      }
      else if (obj is Double)
      {
        return this == (Double)obj;
      }
      else if (obj is Decimal)
      {
        return this == (Decimal)obj;
      }
      else if (obj is UInt64)
      {
        return (UInt64)obj == m_QXTimeStamp;
      }
      else
      {
        return false;
      }
    }

    public override int GetHashCode()
    {
      // Hashes only the raw value, matching equality between two QXTime values.
      return m_QXTimeStamp.GetHashCode();
    }

    #endregion
  }
}
