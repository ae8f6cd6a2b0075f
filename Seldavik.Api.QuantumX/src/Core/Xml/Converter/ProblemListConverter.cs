/*
 * Turns reply XML text into a list of ParametrizationProblem entries, one for each Message element
 * under any Reply element. Each entry takes its type, numeric Id and text from the message, plus
 * the Value and Context children when they are present.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using global::Seldavik.Api.QuantumX.Core.Entities;
using global::Seldavik.Api.QuantumX.Utils;

namespace Seldavik.Api.QuantumX.Core.Xml.Converter
{
    using global::Seldavik.Api.Utils;

    internal static class ProblemListConverter
    {
        internal static List<ParametrizationProblem> ToProblemList(string lastProblemsXml)
        {
            var problemList = new List<ParametrizationProblem>();

            // Null, empty or whitespace-only input gives an empty list.
            if (string.IsNullOrWhiteSpace(lastProblemsXml))
            {
                return problemList;
            }

            // Text that does not contain the literal <Reply> tag is never parsed and also gives an
            // empty list.
            if (!lastProblemsXml.Contains("<Reply>"))
            {
                return problemList;
            }

            // XDocument.Parse throws XmlException on malformed text, and that exception is not
            // caught here.
            var xDocument = XDocument.Parse(lastProblemsXml);

            IEnumerable<XElement> problems = xDocument.Descendants("Reply").Elements("Message");

            foreach (var problem in problems)
            {
                // The Type text is mapped to an enum member through its AdditionalValue string,
                // "warning" or "error".
                var type = EnumConverter<ParametrizationProblem.ProblemType>.ToEnumFromAdditionalValue(
                    problem.GetElementValue("Type"));

                int errorCode = problem.GetElementValue<int>("Id");
                string falseText = problem.GetElementValue("Text");

                // A missing Value or Context becomes an empty string rather than null.
                string falseValue = string.Empty;
                if (problem.HasElement("Value"))
                {
                    falseValue = problem.GetElementValue("Value");
                }

                string context = string.Empty;
                if (problem.HasElement("Context"))
                {
                    context = problem.GetElementValue("Context");
                }

                var parametrizationProblem = new ParametrizationProblem
                {
                    Type = type,
                    ErrorCode = errorCode,
                    Text = falseText,
                    Value = falseValue,
                    Context = context
                };

                problemList.Add(parametrizationProblem);
            }

            return problemList;
        }
    }
}
