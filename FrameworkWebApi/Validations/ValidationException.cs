using System;
using System.Collections.Generic;
using System.Linq;

namespace FrameworkWebApi.Validations
{
    /// <summary>
    /// Thrown by ValidationsContainer.Validate with every message that was added.
    /// </summary>
    public class ValidationException : Exception
    {
        public IList<string> Errors { get; private set; }

        public ValidationException(IEnumerable<string> errors)
            : base(string.Join(Environment.NewLine, errors))
        {
            Errors = errors.ToList();
        }
    }
}
