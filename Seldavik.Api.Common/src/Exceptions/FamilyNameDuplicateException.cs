/*
 * Derives from CommonAPIException and adds nothing; its constructors only forward a message and
 * wrapped inner exception, so a catch on the base class also handles this type.
 */
using System;

namespace Seldavik.Api.Common.Exceptions
{
    [Serializable]
    public class FamilyNameDuplicateException : CommonAPIException
    {
        public FamilyNameDuplicateException()
        {
        }

        public FamilyNameDuplicateException(string message)
            : base(message)
        {
        }

        public FamilyNameDuplicateException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
