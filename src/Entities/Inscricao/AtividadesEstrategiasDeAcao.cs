/*
 * Describes one activity or action strategy: its TipoAtividadesEstrategiasDeAcao, a free-text
 * description, and start and end dates that may be left empty.
 */
using FrameworkWebApi.Entities;
using System;

namespace FENSATOR.Entities.Inscricao
{
    public class AtividadesEstrategiasDeAcao : Entity
    {
        #region Propriedades

        public virtual TipoAtividadesEstrategiasDeAcao Tipo { get; set; }
        public virtual string DescricaoAtividade { get; set; }
        public virtual DateTime? DataInicio { get; set; }
        public virtual DateTime? DataFim { get; set; }

        #endregion
    }
}
