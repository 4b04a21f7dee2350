/*
 * Lookup entity with only a description, paired with Escolaridade on Dirigente and Proponente.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class EscolaridadeSituacao : Entity
    {
        public virtual string Descricao { get; set; }
    }
}
