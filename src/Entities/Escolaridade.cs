/*
 * Lookup entity with only a description, used for Dirigente and Proponente schooling.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class Escolaridade : Entity
    {
        public virtual string Descricao { get; set; }
    }
}
