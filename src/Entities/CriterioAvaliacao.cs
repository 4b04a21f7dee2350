/*
 * Entity for one criterion an Edital lists in CriteriosAvaliacao, with a name, description and
 * decimal Peso.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class CriterioAvaliacao : Entity
    {
        public virtual string Nome { get; set; }
        public virtual string Descricao { get; set; }
        public virtual decimal Peso { get; set; }
    }
}
