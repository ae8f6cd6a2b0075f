using System;
using System.Collections.Generic;
using System.Text;
using Seldavik.Api.Logging.Logger;

namespace Seldavik.Api.Common.Entities.Problems
{
	/// <summary>
	/// Rules for the problem lists every Assign and Set method hands back.
	/// </summary>
	public static class ProblemListExtension
	{
		/// <summary>
		/// True when the list holds at least one error; warnings alone do not count.
		/// </summary>
		public static bool HasError(this List<Problem> problems)
		{
			return problems != null && problems.Exists(problem => problem is Error);
		}

		/// <summary>
		/// True when the list is null or holds no problem.
		/// </summary>
		public static bool IsEmpty(this List<Problem> problems)
		{
			return problems == null || problems.Count == 0;
		}

		/// <summary>
		/// One line per problem: its kind, position and message, e.g.
		/// Error at Device:"D1"/Connector:"1": No device could be connected ...
		/// </summary>
		public static string BuildReadableString(this List<Problem> problems)
		{
			var sb = new StringBuilder();
			if (problems == null)
			{
				return sb.ToString();
			}

			foreach (var problem in problems)
			{
				if (sb.Length > 0)
				{
					sb.AppendLine();
				}

				sb.AppendFormat("{0} at {1}: {2}", problem.GetType().Name, problem.Position, problem.Message);
				if (!string.IsNullOrEmpty(problem.OriginalMessage))
				{
					sb.AppendFormat(" ({0})", problem.OriginalMessage);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Logs the readable text of the list, after the summary if one is given: as an error when
		/// the list holds an error, otherwise as a warning. An empty list or a null logger logs
		/// nothing.
		/// </summary>
		public static void Log(this List<Problem> problems, ILogger logger, LogContext logContext = null, string problemSummary = null)
		{
			if (logger == null || problems.IsEmpty())
			{
				return;
			}

			var text = string.IsNullOrEmpty(problemSummary)
				? problems.BuildReadableString()
				: problemSummary + Environment.NewLine + problems.BuildReadableString();

			if (problems.HasError())
			{
				logger.Error(logContext, text);
			}
			else
			{
				logger.Warn(logContext, text);
			}
		}
	}
}
