/*
 * Data model carrying a whole registration form: the chosen Edital, Modalidade and Modulo, the
 * Proponente and Habilitador, nested sub-models and lists for goals, budget, team, publicity and
 * revenue, project texts, dates, amounts, status and evaluation and habilitation results. It
 * computes nothing itself, so its amount and percentage fields hold whatever was sent or set.
 */
using System;
using System.Collections.Generic;
using FrameworkWebApi.Utilities.NewtonsoftSerialization;
using Newtonsoft.Json;
using FrameworkWebApi.Models;
using FENSATOR.Entities.Enums;

namespace FENSATOR.Models.Inscricao
{
    public class FichaInscricaoModel : Model
    {
        public EditalModel Edital { get; set; }
        public ModalidadeModel Modalidade { get; set; }
        public ModuloModel Modulo { get; set; }
        public ProponenteModel Proponente { get; set; }
        public HabilitadorModel Habilitador {get;set;}
        /// <summary>
        /// Segmentos and SegmentoPrincipal are separate properties; nothing here requires the
        /// principal to appear in the list, and the same holds for Naturezas and NaturezaPrincipal.
        /// </summary>
        public IList<SegmentoModel> Segmentos { get; set; }
        public SegmentoModel SegmentoPrincipal { get; set; }
        public IList<NaturezaModel> Naturezas { get; set; }
        public NaturezaModel NaturezaPrincipal { get; set; }
        /// <summary>
        /// The list properties have no initializer, so they are null until set or deserialized;
        /// check before iterating.
        /// </summary>
        public IList<PrincipaisMetasProjetoModel> PrincipaisMetasProjeto { get; set; }
        public string InformacoesAdicionaisPublico { get; set; }
        public IList<AtividadesEstrategiasDeAcaoModel> AtividadesEstrategiasDeAcao { get; set; }
        public IList<QuadroResumoDistribuicaoComercializacaoModel> QuadroResumoDistribuicaoComercializacao { get; set; }
        public IList<FichaTecnicaEquipeModel> FichaTecnicaEquipe { get; set; }
        public IList<FichaTecnicaConvidadosModel> FichaTecnicaConvidados { get; set; }
        public IList<QuadroResumoPecasDivulgacaoInsercaoCreditoFcaModel> QuadroResumoPecasDivulgacaoInsercaoCreditoFca { get; set; }
        public IList<ApoiosFinanceirosOutrasFontesModel> ApoiosFinanceirosOutrasFontes { get; set; }
        public GeracaoRendaModel GeracaoRenda { get; set; }
        public IList<PlanilhaOrcamentariaModel> PlanilhaOrcamentaria { get; set; }
        public PlanoDivulgacaoModel PlanoDivulgacao { get; set; }
        public FormularioProjetoFormacaoModel FormularioProjetoFormacao { get; set; }
        public IList<EstimativaReceitaModel> EstimativaReceita { get; set; }
        public FichaInscricaoAvaliacaoModel Avaliacao { get; set; }
        public DetalhamentoPrevisaoRecursosOutrasFontesModel DetalhamentoPrevisaoRecursosOutrasFontes { get; set; }
        public FichaInscricaoHabilitacaoModel Habilitacao { get; set; }

        public string Titulo { get; set; }
        public string ResumoProjeto { get; set; }
        public string DescricaoProjeto { get; set; }
        public string ObjetivoProjeto { get; set; }
        public string JustificativaProjeto { get; set; }
        public string PlanoGerenciamento { get; set; }
        public string ObservacoesAdicionais { get; set; }
        /// <summary>
        /// DataInicio and DataFim use IsoDateTimeConverterDdMmYyyy, while DataFinalizacao below
        /// uses IsoDateTimeConverterDdMmYyyyHhMm.
        /// </summary>
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime? DataInicio { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyy))]
        public DateTime? DataFim { get; set; }
        /// <summary>
        /// All four amount and percentage fields are nullable decimals, so null stays distinct from
        /// zero.
        /// </summary>
        public decimal? RecursoSolicitadoFundo { get; set; }
        public decimal? PercentualSolicitadoFundo { get; set; }
        public decimal? RecursosOutrasFontes { get; set; }
        public decimal? PercentualOutrasFontes { get; set; }
        public StatusFichaInscricao Situacao { get; set; }
        public string Usuario { get; set; }
        /// <summary>
        /// FichaFinalizada is a bool separate from Situacao and DataFinalizacao; nothing in this
        /// model keeps them in step.
        /// </summary>
        public bool FichaFinalizada { get; set; }
        [JsonConverter(typeof(IsoDateTimeConverterDdMmYyyyyHhMm))]
        public DateTime? DataFinalizacao { get; set; }
        public FichaInscricaoAnexoModel Anexo { get; set; }
        public IList<FichaInscricaoLinkModel> Links { get; set; }
        public bool ProponenteProprietarioIntelectualProjeto { get; set; }
        public string NomeProprietarioIntelectualProjeto { get; set; }
        /// <summary>
        /// These two flags are nullable, unlike ProponenteProprietarioIntelectualProjeto, so they
        /// can stay unanswered.
        /// </summary>
        public bool? ProprietarioIntelecutalFuncionarioPublico { get; set; }
        public bool? ProprietarioIntelectualParticipaOutrosProjetos { get; set; }
        public string ProprietarioIntelectualProjetosParticipantes { get; set; }
        public DeclaracaoProprietarioIntelectualModel DeclaracaoProprietarioIntelectual { get; set; }
        public string LocalVendaDistribuicaoProdutosProduzidos { get; set; }
        /// <summary>
        /// Aprovado is a nullable int rather than a bool, so it can hold more than two values
        /// besides null.
        /// </summary>
        public int? Aprovado { get; set; }
        public string SegmentoUnicoFicha { get; set; }
        public string AcessibilidadeProjeto { get; set; }
        public string DemocratizacaoProjeto { get; set; }
        public string DesdobramentoProjeto { get; set; }
    }
}
