/*
 * Holds one registration form as data. It has references to Edital, Modalidade, Modulo,
 * Proponente, Habilitador and the main Segmento and Natureza, plus the project texts, planned
 * dates and amounts, status, Habilitacao and Avaliacao. Child lists cover goals, activities, team,
 * guests, outreach pieces, other supports, budget rows and revenue estimates. No member computes
 * or checks a value, so the caller must keep amounts, percentages and the finalisation fields
 * consistent.
 */
using FENSATOR.Entities.Enums;
using FrameworkWebApi.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;

namespace FENSATOR.Entities.Inscricao
{
    /// <summary>
    /// Derives from EntityNH rather than Entity, as Natureza does; every member is virtual, so a
    /// generated subclass can override any of them.
    /// </summary>
    public class FichaInscricao : EntityNH
    {
        #region Propriedades
        public virtual Edital Edital { get; set; }
        public virtual Modalidade Modalidade { get; set; }
        public virtual Modulo Modulo { get; set; }
        public virtual Proponente Proponente { get; set; }
        public virtual Habilitador Habilitador { get; set; }
        public virtual Segmento SegmentoPrincipal { get; set; }
        public virtual Natureza NaturezaPrincipal { get; set; }

        public virtual string InformacoesAdicionaisPublico { get; set; }
        public virtual GeracaoRenda GeracaoRenda { get; set; }
        public virtual PlanoDivulgacao PlanoDivulgacao { get; set; }
        public virtual FormularioProjetoFormacao FormularioProjetoFormacao { get; set; }
        public virtual FichaInscricaoAvaliacao Avaliacao { get; set; }
        public virtual DetalhamentoPrevisaoRecursosOutrasFontes DetalhamentoPrevisaoRecursosOutrasFontes { get; set; }
        public virtual string Titulo { get; set; }
        public virtual string ResumoProjeto { get; set; }
        public virtual string DescricaoProjeto { get; set; }
        public virtual string ObjetivoProjeto { get; set; }
        public virtual string JustificativaProjeto { get; set; }
        public virtual string PlanoGerenciamento { get; set; }
        public virtual string ObservacoesAdicionais { get; set; }
        /// <summary>
        /// Json.NET serializes this date with IsoDateTimeConverterDdMmYyyyy instead of its default
        /// format; DataFim and DataFinalizacao carry the same attribute, so all three dates share
        /// one text format.
        /// </summary>
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public virtual DateTime? DataInicio { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public virtual DateTime? DataFim { get; set; }
        /// <summary>
        /// Each amount and its percentage are stored side by side and nothing here derives one from
        /// the other, so a caller that changes an amount must update the percentage too.
        /// </summary>
        public virtual decimal? RecursoSolicitadoFundo { get; set; }
        public virtual decimal? PercentualSolicitadoFundo { get; set; }
        public virtual decimal? RecursosOutrasFontes { get; set; }
        public virtual decimal? PercentualOutrasFontes { get; set; }
        public virtual StatusFichaInscricao Situacao { get; set; }
        public virtual Habilitacao Habilitacao { get; set; }
        public virtual string Usuario { get; set; }
        /// <summary>
        /// FichaFinalizada and DataFinalizacao are independent: setting the flag does not fill the
        /// date.
        /// </summary>
        public virtual bool FichaFinalizada { get;set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public virtual DateTime? DataFinalizacao { get; set; }
        public virtual FichaInscricaoAnexo Anexo { get; set; }
        /// <summary>
        /// Most collections start as empty lists, so items can be added to a new form without a
        /// null check.
        /// </summary>
        public virtual IList<Segmento> Segmentos { get; set; } = new List<Segmento>();
        public virtual IList<Natureza> Naturezas { get; set; } = new List<Natureza>();
        public virtual IList<PrincipaisMetasProjeto> PrincipaisMetasProjeto { get; set; } = new List<PrincipaisMetasProjeto>();
        /// <summary>
        /// Links has no initializer, so it is null on a new instance until it is assigned.
        /// </summary>
        public virtual IList<FichaInscricaoLink> Links { get; set; }
        /// <summary>
        /// This flag is non-nullable and defaults to false, while the owner questions that follow
        /// are nullable bools that can stay unanswered.
        /// </summary>
        public virtual bool ProponenteProprietarioIntelectualProjeto { get; set; }
        public virtual string NomeProprietarioIntelectualProjeto { get; set; }
        public virtual bool? ProprietarioIntelecutalFuncionarioPublico { get; set; }
        public virtual bool? ProprietarioIntelectualParticipaOutrosProjetos { get; set; }
        public virtual string ProprietarioIntelectualProjetosParticipantes { get; set; }
        public virtual DeclaracaoProprietarioIntelectual DeclaracaoProprietarioIntelectual { get; set; }
        public virtual string LocalVendaDistribuicaoProdutosProduzidos { get; set; }
        /// <summary>
        /// A nullable int rather than a bool, so it can hold no value or more than two states.
        /// </summary>
        public virtual int? Aprovado { get; set; }


        public virtual string SegmentoUnicoFicha { get; set; }
        public virtual string AcessibilidadeProjeto { get; set; }
        public virtual string DemocratizacaoProjeto { get; set; }
        public virtual string DesdobramentoProjeto { get; set; }

        public virtual IList<AtividadesEstrategiasDeAcao> AtividadesEstrategiasDeAcao { get; set; } = new List<AtividadesEstrategiasDeAcao>();
        public virtual IList<QuadroResumoDistribuicaoComercializacao> QuadroResumoDistribuicaoComercializacao { get; set; } = new List<QuadroResumoDistribuicaoComercializacao>();

        public virtual IList<FichaTecnicaEquipe> FichaTecnicaEquipe { get; set; } = new List<FichaTecnicaEquipe>();

        public virtual IList<FichaTecnicaConvidados> FichaTecnicaConvidados { get; set; } = new List<FichaTecnicaConvidados>();


        public virtual IList<QuadroResumoPecasDivulgacaoInsercaoCreditoFca> QuadroResumoPecasDivulgacaoInsercaoCreditoFca { get; set; } = new List<QuadroResumoPecasDivulgacaoInsercaoCreditoFca>();

        public virtual IList<ApoiosFinanceirosOutrasFontes> ApoiosFinanceirosOutrasFontes { get; set; } = new List<ApoiosFinanceirosOutrasFontes>();

        public virtual IList<PlanilhaOrcamentaria> PlanilhaOrcamentaria { get; set; } = new List<PlanilhaOrcamentaria>();

        public virtual IList<EstimativaReceita> EstimativaReceita { get; set; } = new List<EstimativaReceita>();


        #endregion
    }
}
