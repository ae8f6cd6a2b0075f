/*
 * Converts dates to and from the year-month-day text used in the XML. It also derives a
 * calibration expiration date from a day count, and the day count back from two dates.
 */
using System;

namespace Seldavik.Api.QuantumX.Core.Xml.Converter
{
    using System.Globalization;
    using global::Seldavik.Api.Utils;

    internal static class DateTimeConverter
    {
        /// <summary>
        /// The M and d specifiers accept one or two digits when parsing and write no leading zero.
        /// </summary>
        internal const string XML_DATETIME_FORMAT = "yyyy-M-d";

        internal static DateTime? ToDateTime(string dateTime)
        {
            DateTime dateTimeValue;

            bool isValid = DateTime.TryParseExact(
                dateTime, 
                XML_DATETIME_FORMAT,
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out dateTimeValue);

            // Text that does not match the pattern, including null, gives null instead of
            // throwing.
            return isValid ? dateTimeValue : default(DateTime?);
        }

        internal static string ToString(DateTime? dateTime)
        {
            return dateTime == null ? string.Empty : dateTime.Value.ToString(XML_DATETIME_FORMAT);
        }

        internal static DateTime? CalculateCalibrationExpirationDate(DateTime? calibrationDate, int numberOfDaysUntilExpiration)
        {
            DateTime? calibrationExpirationDate;

            // A missing date, or a period of zero or fewer days, gives no expiration date.
            if (calibrationDate != null && numberOfDaysUntilExpiration > 0)
            {
                calibrationExpirationDate = calibrationDate.Value.AddDays(numberOfDaysUntilExpiration);
            }
            else
            {
                calibrationExpirationDate = null;
            }

            return calibrationExpirationDate;
        }

        internal static int CalculateCalibrationExpirationPeriod(DateTime? calibrationDate, DateTime? calibrationExpirationDate)
        {
            // For example, AddDays(30) above gives back 30 here. Days counts whole days and
            // truncates any time-of-day remainder. A missing date on either side gives 0.
            return (calibrationDate != null) && (calibrationExpirationDate != null) ?
                (calibrationExpirationDate.Value - calibrationDate.Value).Days :
                0;
        }
    }
}
