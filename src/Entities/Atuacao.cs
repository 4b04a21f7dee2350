/*
 * Lookup entity holding only a text description, referenced by Dirigente and Proponente.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class Atuacao : Entity
    {
        public virtual string Descricao { get; set; }
    }
}
