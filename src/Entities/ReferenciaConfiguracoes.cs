/*
 * Persisted key-value setting tied to a Reference, with a Habilitado flag and the
 * ParametroSegmento and ParametroNatureza flags.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class ReferenciaConfiguracoes : EntityNH
    {
        public virtual Reference Referencia{ get; set; }
        public virtual string Parametro { get; set; }
        public virtual string Valor { get; set; }
        public virtual bool Habilitado { get; set; }
        public virtual bool ParametroSegmento { get; set; }
        public virtual bool ParametroNatureza { get; set; }
        
    }
}
