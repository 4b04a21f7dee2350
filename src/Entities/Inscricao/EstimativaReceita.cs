/*
 * One revenue-estimate line, pairing a product name with its expected decimal value.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Inscricao
{
    public class EstimativaReceita : Entity
    {
        #region Propriedades

        public virtual string Produto { get; set; }
        public virtual decimal Valor { get; set; }

        #endregion
    }
}
