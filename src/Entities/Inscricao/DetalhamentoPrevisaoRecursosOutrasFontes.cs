/*
 * Holds planned funding from sources other than the fund; every amount is a nullable decimal, so
 * an unfilled value stays distinct from zero.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Inscricao
{
    public class DetalhamentoPrevisaoRecursosOutrasFontes : Entity
    {
        #region Propriedades

        public virtual decimal? RecursosPropriosProponente { get; set; }
        public virtual decimal? ReceitaPrevista { get; set; }
        public virtual string OutraFonteApoiadora { get; set; }
        public virtual decimal? ValorOutraFonteApoiadora { get; set; }

        #endregion
    }
}
