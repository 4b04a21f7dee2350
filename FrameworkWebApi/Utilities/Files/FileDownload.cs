namespace FrameworkWebApi.Utilities.Files
{
    /// <summary>
    /// A file download, built with FluentBuilder.
    /// </summary>
    public class FileDownload : FileResult
    {
    }
}
