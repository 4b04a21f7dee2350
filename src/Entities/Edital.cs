/*
 * Aggregate entity for an Edital holding its approval average, project quotas and lists of phases,
 * modalities, criteria, scores and follow-up actions. Its three computed properties reread Fases
 * against the system clock on each call, so their results change with the date and nothing is
 * cached.
 */
using FENSATOR.Entities.Enums;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENSATOR.Entities
{
    public class Edital : EntityNH
    {
        public virtual Reference Referencia { get; set; }
        public virtual String Descricao { get; set; }
        public virtual decimal MediaParaAprovacao { get; set; }
        public virtual int QtdDeProjetosDoInterior { get; set; }
        public virtual int QtdDeProjetosDoProponentePorEdital { get; set; }
        public virtual int QtdDeProjetosDoProponentePorModalidade { get; set; }
        public virtual IList<Fase> Fases { get; set; } = new List<Fase>();
        public virtual IList<Modalidade> Modalidades { get; set; } = new List<Modalidade>();
        public virtual IList<CriterioAvaliacao> CriteriosAvaliacao { get; set; } = new List<CriterioAvaliacao>();
        public virtual IList<PontuacaoAvaliacao> PontuacoesAvaliacao { get; set; } = new List<PontuacaoAvaliacao>();
        public virtual IList<AcoesPosteriores> AcoesPosteriores { get; set; } = new List<AcoesPosteriores>();

        public virtual StatusEdital Status
        {
            get
            {
                if (this.Fases.Count > 0)
                {
                    // Descending order puts null DataFim values last, so this picks the latest set
                    // end date; if none is set it is null and the comparison below is false.
                    var dataFimUltimaFase = this.Fases.OrderByDescending(x => x.DataFim).Select(x => x.DataFim).FirstOrDefault();
                    if (dataFimUltimaFase < DateTime.Now)
                    {
                        return StatusEdital.FINALIZADO;
                    }
                }
                return StatusEdital.EM_ANDAMENTO;
            }
        }

        public virtual Fase FaseCorrente
        {
            get
            {
                // First phase in list order whose dates contain today, both ends inclusive; a null
                // DataInicio, or a null DataFim once the start check passes, makes .Value throw.
                return this.Fases.FirstOrDefault(x => x.DataInicio.Value.Date <= DateTime.Now.Date && x.DataFim.Value.Date >= DateTime.Now.Date);
            }
        }

        public virtual string NomeFaseCorrente
        {
            get
            {
                if (this.FaseCorrente != null)
                {
                    return this.FaseCorrente.Tipo.Descricao;
                }
                else
                {
                    // Between or after phases: with phases ending 5 Mar and 20 Mar, on 7 Mar the
                    // latest end is after today, so it returns Intervalo.
                    var ultimaDataFinalFase = this.Fases.Max(x => x.DataFim);
                    if (ultimaDataFinalFase > DateTime.Now.Date)
                    {
                        return "Intervalo";
                    }
                    return "Edital Finalizado";
                }
            }
        }
    }
}
