using System;

namespace Seldavik.Api.Scan.Entities
{
	/// <summary>
	/// the exception that is thrown if scan for devices fails
	/// </summary>
	public class ScanFailedException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ScanFailedException"/> class.
		/// </summary>
		public ScanFailedException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ScanFailedException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public ScanFailedException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ScanFailedException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="inner">The inner.</param>
		public ScanFailedException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
