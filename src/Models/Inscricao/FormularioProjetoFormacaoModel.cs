/*
 * Data model for the training-project form of a registration: course identity, syllabus texts,
 * audience, class counts, method, workload, assessment and fee.
 */
namespace FENSATOR.Models.Inscricao
{
    public class FormularioProjetoFormacaoModel : FrameworkWebApi.Models.Model
    {
        /// <summary>
        /// Tipo is a bare nullable int with no enum in this model.
        /// </summary>
        public int? Tipo { get; set; }
        public string NomeProjeto { get; set; }
        public string NomeCursoOficina { get; set; }
        public string Ementa { get; set; }
        public string Objetivos { get; set; }
        public string PublicoAlvo { get; set; }
        public string FaixaEtaria { get; set; }
        public string PreRequisitosParaInscricao { get; set; }
        /// <summary>
        /// Class counts and the per-participant fee are nullable, so null means not filled;
        /// CargaHoraria and Periodicidade are free text, not numbers.
        /// </summary>
        public int? NumeroTurmas { get; set; }
        public int? NumeroParticipantesPorTurma { get; set; }
        public string Metodologia { get; set; }
        public string RecursosDidaticos { get; set; }
        public string Periodicidade { get; set; }
        public string CargaHoraria { get; set; }
        public string Conteudo { get; set; }
        public string InstrumentoAvaliacaoCursoOficina { get; set; }
        public string InstrumentoAvaliacaoParticipantesCursoOficina { get; set; }
        public string Certificacao { get; set; }
        public decimal? ValorInscricaoAdesaoPorParticipante { get; set; }
        public string Referencia { get; set; }
    }
}
