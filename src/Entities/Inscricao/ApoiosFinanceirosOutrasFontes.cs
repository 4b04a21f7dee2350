/*
 * Records one financial support from another source, giving its year, mechanism, project number,
 * situation and a unit value as plain properties.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Inscricao
{
    public class ApoiosFinanceirosOutrasFontes : Entity
    {
        #region Propriedades

        public virtual int Ano { get; set; }
        public virtual string Mecanismo { get; set; }
        public virtual string NumeroProjeto { get; set; }
        public virtual string Situacao { get; set; }
        public virtual decimal ValorUnitario { get; set; }

        #endregion
    }
}
