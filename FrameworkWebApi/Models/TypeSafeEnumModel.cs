namespace FrameworkWebApi.Models
{
    /// <summary>
    /// A value of a type-safe enumeration: its key.
    /// </summary>
    public class TypeSafeEnumModel
    {
        public string Id { get; set; }
    }
}
