/*
 * Entity for a postal address with a string field for each part and a TipoEndereco; Dirigente and
 * Proponente each point to one.
 */
using FENSATOR.Entities.Enums;
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class Endereco : Entity
    {
        public virtual string Cep { get; set; }
        public virtual string Logradouro { get; set; }
        public virtual string Complemento { get; set; }
        public virtual string Numero { get; set; }
        public virtual string Bairro { get; set; }
        public virtual string Municipio { get; set; }
        public virtual string UF { get; set; }
        public virtual TipoEndereco Tipo { get; set; }
    }
}
