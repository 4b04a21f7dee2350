/*
 * Entity for one modality module with a description, approved-project count and a decimal Valor.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class Modulo : Entity
    {
        public virtual string Descricao { get; set; }
        public virtual int QtdDeProjetosAprovados { get; set; }
        public virtual decimal Valor { get; set; }  
    }
}
