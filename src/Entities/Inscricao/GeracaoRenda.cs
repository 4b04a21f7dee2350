/*
 * Records direct and indirect job counts, both held as strings rather than numbers.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Inscricao
{
    public class GeracaoRenda : Entity
    {
        #region Propriedades

        public virtual string QuantidadeEmpregadosDiretos { get; set; }
        public virtual string QuantidadeEmpregadosIndiretos { get; set; }
        #endregion
    }
}
