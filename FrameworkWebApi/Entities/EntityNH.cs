using System;

namespace FrameworkWebApi.Entities
{
    /// <summary>
    /// An entity with audit fields, stamped by EntityNHRepository on every save and update.
    /// </summary>
    public class EntityNH : Entity
    {
        public virtual DateTime DataDeCriacao { get; set; }
        public virtual DateTime DataDaUltimaAlteracao { get; set; }
        public virtual string UsuarioDaUltimaAlteracao { get; set; }
    }
}
