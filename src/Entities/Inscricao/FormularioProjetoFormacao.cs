/*
 * Captures a training project, course or workshop, mostly as free text: syllabus, objectives,
 * audience, age range, prerequisites, class plan, method, schedule, content, assessment,
 * certification and a per-participant fee.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities.Inscricao
{
    public class FormularioProjetoFormacao : Entity
    {
        #region Propriedades
        /// <summary>
        /// Tipo is a bare nullable int, with no enum to name its values.
        /// </summary>
        public virtual int? Tipo { get; set; }
        public virtual string NomeProjeto { get; set; }
        public virtual string NomeCursoOficina { get; set; }
        public virtual string Ementa { get; set; }
        public virtual string Objetivos { get; set; }
        public virtual string PublicoAlvo { get; set; }
        public virtual string FaixaEtaria { get; set; }
        public virtual string PreRequisitosParaInscricao { get; set; }
        /// <summary>
        /// Class count and class size are separate nullable ints; a total, such as 3 classes of 20
        /// making 60, is not stored.
        /// </summary>
        public virtual int? NumeroTurmas { get; set; }
        public virtual int? NumeroParticipantesPorTurma { get; set; }
        public virtual string Metodologia { get; set; }
        public virtual string RecursosDidaticos { get; set; }
        public virtual string Periodicidade { get; set; }
        public virtual string CargaHoraria { get; set; }
        public virtual string Conteudo { get; set; }
        public virtual string InstrumentoAvaliacaoCursoOficina { get; set; }
        public virtual string InstrumentoAvaliacaoParticipantesCursoOficina { get; set; }
        public virtual string Certificacao { get; set; }
        public virtual decimal? ValorInscricaoAdesaoPorParticipante { get; set; }
        public virtual string Referencia { get; set; }

        #endregion
    }
}
