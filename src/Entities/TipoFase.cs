/*
 * Lookup entity whose Descricao Edital.NomeFaseCorrente returns for the current phase.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class TipoFase : Entity
    {
        public virtual string Descricao { get; set; }
    }
}
