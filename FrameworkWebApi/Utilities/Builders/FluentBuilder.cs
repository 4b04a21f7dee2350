using System;
using System.Text;
using FrameworkWebApi.Utilities.Files;

namespace FrameworkWebApi.Utilities.Builders
{
    /// <summary>
    /// Builds a file result from bytes and a name; the calls chain in any order and the builder converts to T.
    /// </summary>
    public class FluentBuilder<T> where T : FileResult, new()
    {
        byte[] _bytes;
        string _name;
        bool _base64;

        protected FluentBuilder() { }

        public static FluentBuilder<T> Build => new FluentBuilder<T>();

        public FluentBuilder<T> ByteArray(byte[] content) { _bytes = content; return this; }

        public FluentBuilder<T> FileName(string name) { _name = name; return this; }

        /// <summary>
        /// Sends the bytes as base64 (otherwise as UTF-8 text).
        /// </summary>
        public FluentBuilder<T> ConvertToBase64() { _base64 = true; return this; }

        public static implicit operator T(FluentBuilder<T> b)
        {
            return new T
            {
                FileName = b._name,
                Content = b._bytes == null ? null : b._base64 ? Convert.ToBase64String(b._bytes) : Encoding.UTF8.GetString(b._bytes)
            };
        }
    }

    /// <summary>
    /// The same builder under the name some callers use.
    /// </summary>
    public class FileFluentBuilder<T> : FluentBuilder<T> where T : FileResult, new()
    {
    }
}
