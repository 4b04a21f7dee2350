namespace FrameworkWebApi.Models
{
    /// <summary>
    /// Base of every data contract: the identifier only.
    /// </summary>
    public class Model
    {
        public int Id { get; set; }
    }
}
