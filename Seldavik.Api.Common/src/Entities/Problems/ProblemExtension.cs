/*
 * Lets a single Problem use the list-based BuildReadableString and Log extensions by wrapping it
 * in a one-element List<Problem>.
 */
using System.Collections.Generic;
using Seldavik.Api.Logging.Logger;

namespace Seldavik.Api.Common.Entities.Problems
{
	public static class ProblemExtension
	{
		public static string BuildReadableString(this Problem problem)
		{
			return new List<Problem> { problem }.BuildReadableString();
		}
		public static void Log(this Problem problem, ILogger logger, LogContext logContext = null, string problemSummary = null)
		{
			// A null logger makes Log do nothing.
			if (logger != null)
			{
				new List<Problem> { problem }.Log(logger, logContext, problemSummary);
			}
		}
	}
}
