/*
 * A lookup type holding only a description.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Inscricao
{
    public class TipoAtividadesEstrategiasDeAcao : Entity
    {
        #region Propriedades
        public virtual string Descricao { get; set; }
        #endregion
    }
}
