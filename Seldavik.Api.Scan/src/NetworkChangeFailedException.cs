using System;

namespace Seldavik.Api.Scan.Entities
{

	/// <summary>
	/// the exception that is thrown if assignment of device to network fails
	/// </summary>
	internal class NetworkChangeFailedException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkChangeFailedException"/> class.
		/// </summary>
		public NetworkChangeFailedException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkChangeFailedException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public NetworkChangeFailedException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NetworkChangeFailedException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="inner">The inner.</param>
		public NetworkChangeFailedException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
