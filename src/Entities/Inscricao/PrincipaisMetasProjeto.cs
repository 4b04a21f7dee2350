/*
 * One project goal: an activity or product with a quantity, optional start and end dates, a place
 * of realization and an estimated audience.
 */
using System;

namespace FENSATOR.Entities.Inscricao
{
    public class PrincipaisMetasProjeto : FrameworkWebApi.Entities.Entity
    {
        public virtual string AtividadeProduto { get; set; }

        public virtual int Quantidade { get; set; }

        /// <summary>
        /// Both dates are nullable, so a goal may have no period set.
        /// </summary>
        public virtual DateTime? DataInicio { get; set; }

        public virtual DateTime? DataFim { get; set; }

        public virtual string MunicipioRealizacao { get; set; }

        public virtual string UfRealizacao { get; set; }

        public virtual string EspacoCulturalRealizacao { get; set; }

        public virtual int EstimativaPublico { get; set; }
    }
}
