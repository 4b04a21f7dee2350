/*
 * Entity for one Edital modality with a description and its own list of Modulo entries.
 */
using FrameworkWebApi.Entities;
using System.Collections.Generic;

namespace FENSATOR.Entities
{
    public class Modalidade : Entity
    {
        public virtual string Descricao { get; set; }
        public virtual IList<Modulo> Modulos { get; set; } = new List<Modulo>();
    }
}
