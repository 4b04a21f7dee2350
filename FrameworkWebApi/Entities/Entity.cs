namespace FrameworkWebApi.Entities
{
    /// <summary>
    /// Base of every mapped entity: the primary key only.
    /// </summary>
    public class Entity
    {
        public virtual int Id { get; set; }
    }
}
