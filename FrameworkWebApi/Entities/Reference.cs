namespace FrameworkWebApi.Entities
{
    /// <summary>
    /// A reference year; the one whose Status is Ativo is the year in use.
    /// </summary>
    public class Reference : Entity
    {
        public virtual int Year { get; set; }
        public virtual Status Status { get; set; }
    }
}
