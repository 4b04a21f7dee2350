/*
 * Entity with a description, attached to each Fase through its Roles list.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class Role : Entity
    {
        public virtual string Descricao { get; set; }
    }
}
