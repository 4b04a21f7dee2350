using System;

namespace FrameworkWebApi.Utilities.Files
{
    /// <summary>
    /// A file sent to the client: its name and its content in base64.
    /// </summary>
    public class FileResult
    {
        public string FileName { get; set; }
        public string Content { get; set; }

        public FileResult() { }

        public FileResult(byte[] content, string fileName)
        {
            Content = Convert.ToBase64String(content);
            FileName = fileName;
        }
    }
}
