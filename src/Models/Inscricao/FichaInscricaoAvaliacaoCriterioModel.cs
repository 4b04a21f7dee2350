/*
 * Score record for one criterion of an evaluation, with a justification and a Recurso and its
 * response, each tracked by user and nullable date.
 */
using FrameworkWebApi.Models;

using System;

namespace FENSATOR.Models.Inscricao
{
    public class FichaInscricaoAvaliacaoCriterioModel : Model
    {
        public CriterioAvaliacaoModel Criterio { get; set; }
        /// <summary>
        /// May stay null; NotaFinal in FichaInscricaoAvaliacaoModel then leaves this criterion out.
        /// </summary>
        public PontuacaoAvaliacaoModel Pontuacao { get; set; }
        public string Justificativa { get; set; }
        public DateTime? DataAvaliacao { get; set; }
        public string Recurso { get; set; }
        public string UsuarioRecurso { get; set; }
        public DateTime? DataRecurso { get; set; }
        public string RespostaRecurso { get; set; }
        public string UsuarioRespostaRecurso { get; set; }
        public DateTime? DataRespostaRecurso { get; set; }
    }
}
