/*
 * Lookup entity on the EntityNH base holding only a description.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{    
    public class TipoAlteracao : EntityNH
    {
        public virtual string Descricao { get; set; }
    }
}
