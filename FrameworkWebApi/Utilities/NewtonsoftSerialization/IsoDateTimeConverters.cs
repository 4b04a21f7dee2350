using Newtonsoft.Json.Converters;

namespace FrameworkWebApi.Utilities.NewtonsoftSerialization
{
    /// <summary>
    /// Reads and writes dates as dd/MM/yyyy.
    /// </summary>
    public class IsoDateTimeConverterDdMmYyyyy : IsoDateTimeConverter
    {
        public IsoDateTimeConverterDdMmYyyyy()
        {
            DateTimeFormat = "dd/MM/yyyy";
        }
    }

    /// <summary>
    /// Reads and writes dates as dd/MM/yyyy HH:mm.
    /// </summary>
    public class IsoDateTimeConverterDdMmYyyyyHhMm : IsoDateTimeConverter
    {
        public IsoDateTimeConverterDdMmYyyyyHhMm()
        {
            DateTimeFormat = "dd/MM/yyyy HH:mm";
        }
    }
}
