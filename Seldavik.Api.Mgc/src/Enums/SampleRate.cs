using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.Mgc.Enums
{
	/// <summary>
	/// "See ""MGC plus – Enumerations"""
	/// </summary>
	[AdditionalValueType(typeof(decimal))]
	internal enum SampleRate
	{
		/// <summary>
		/// 6300 1 Hz
		/// </summary>
		[AdditionalValue("1.0")]
		_1Hz = 6300,
		/// <summary>
		/// 6301 2 Hz
		/// </summary>
		[AdditionalValue("2.0")]
		_2Hz = 6301,
		/// <summary>
		/// 6302 5 Hz
		/// </summary>
		[AdditionalValue("5.0")]
		_5Hz = 6302,
		/// <summary>
		/// 6303 10 Hz
		/// </summary>
		[AdditionalValue("10.0")]
		_10Hz = 6303,
		/// <summary>
		/// 6326 20 Hz
		/// </summary>
		[AdditionalValue("20.0")]
		_20Hz = 6326,
		/// <summary>
		/// 6304 25 Hz
		/// </summary>
		[AdditionalValue("25.0")]
		_25Hz = 6304,
		/// <summary>
		/// 6305 50 Hz
		/// </summary>
		[AdditionalValue("50.0")]
		_50Hz = 6305,
		/// <summary>
		/// 6307 75 Hz
		/// </summary>
		[AdditionalValue("75.0")]
		_75Hz = 6307,
		/// <summary>
		/// 6308 100 Hz
		/// </summary>
		[AdditionalValue("100.0")]
		_100Hz = 6308,
		/// <summary>
		/// 6309 150 Hz
		/// </summary>
		[AdditionalValue("150.0")]
		_150Hz = 6309,
        /// <summary>
        /// 6310 200 Hz
        /// </summary>
        [AdditionalValue("200.0")]
		_200Hz = 6310,
		/// <summary>
		/// 6311 300 Hz
		/// </summary>
		[AdditionalValue("300.0")]
		_300Hz = 6311,
		/// <summary>
		/// 6313 600 Hz
		/// </summary>
		[AdditionalValue("600.0")]
		_600Hz = 6313,
		/// <summary>
		/// 6315 1200 Hz
		/// </summary>
		[AdditionalValue("1200.0")]
		_1200Hz = 6315,
		/// <summary>
		/// 6317 2400 Hz
		/// </summary>
		[AdditionalValue("2400.0")]
		_2400Hz = 6317,
		/// <summary>
		/// 6319 4800 Hz
		/// </summary>
		[AdditionalValue("4800.0")]
		_4800Hz = 6319,
		/// <summary>
		/// 6320 9600 Hz
		/// </summary>
		[AdditionalValue("9600.0")]
		_9600Hz = 6320,
		/// <summary>
		/// 6345 19200 Hz
		/// </summary>
		[AdditionalValue("19200.0")]
		_19200Hz = 6345
	}
}
