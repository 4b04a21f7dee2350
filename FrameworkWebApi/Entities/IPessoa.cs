namespace FrameworkWebApi.Entities
{
    /// <summary>
    /// Marks an entity that is a person.
    /// </summary>
    public interface IPessoa
    {
    }
}
