/*
 * Collects messages through Add; when Validate finds any, it copies them, empties the list and
 * throws them all together, so after a throw the container starts empty again, and with none
 * Validate simply returns.
 */
using System.Collections.Generic;

namespace FrameworkWebApi.Validations
{
    /// <summary>
    /// Collects validation messages; Validate throws them all in one ValidationException.
    /// </summary>
    public class ValidationsContainer
    {
        private readonly List<string> _messages = new List<string>();

        public void Add(string message)
        {
            _messages.Add(message);
        }

        public void Validate()
        {
            if (_messages.Count == 0)
                return;
            var messages = new List<string>(_messages);
            _messages.Clear();
            throw new ValidationException(messages);
        }
    }
}
