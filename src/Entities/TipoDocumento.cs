/*
 * Lookup with a description and an integer TipoPessoa code, not the TipoPessoa enum.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class TipoDocumento : EntityNH
    {
        public virtual string Descricao { get; set; }
        public virtual int TipoPessoa { get; set; }
    }
}
