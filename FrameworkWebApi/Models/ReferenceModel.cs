using FrameworkWebApi.Entities;

namespace FrameworkWebApi.Models
{
    /// <summary>
    /// A reference year.
    /// </summary>
    public class ReferenceModel : Model
    {
        public int Year { get; set; }
        public Status Status { get; set; }
    }
}
