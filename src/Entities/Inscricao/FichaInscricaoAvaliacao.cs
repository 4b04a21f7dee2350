/*
 * Holds the evaluation of a registration form. The overall record has the final grade,
 * classification, evaluator and appeal trail. Each entry in CriteriosAvaliacao has its own score,
 * justification and appeal fields.
 */
using FrameworkWebApi.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace FENSATOR.Entities.Inscricao
{
    public class FichaInscricaoAvaliacaoCriterio : Entity
    {
        #region Propriedades
        public virtual CriterioAvaliacao Criterio { get; set; }
        public virtual PontuacaoAvaliacao Pontuacao { get; set; }
        public virtual string Justificativa { get; set; }


        /// <summary>
        /// Each criterion keeps its own appeal and response fields, separate from the overall
        /// appeal on FichaInscricaoAvaliacao.
        /// </summary>
        public virtual DateTime? DataAvaliacao { get; set; }
        public virtual string Recurso { get; set; }
        public virtual string UsuarioRecurso { get; set; }
        public virtual DateTime? DataRecurso { get; set; }
        public virtual string RespostaRecurso { get; set; }
        public virtual string UsuarioRespostaRecurso { get; set; }
        public virtual DateTime? DataRespostaRecurso { get; set; }
        #endregion

    }


    public class FichaInscricaoAvaliacao : Entity
    {
        #region Propriedades

        /// <summary>
        /// NotaFinal is stored, not summed from CriteriosAvaliacao here; as a non-nullable decimal
        /// it reads 0 until set.
        /// </summary>
        public virtual decimal NotaFinal { get; set; }


        public virtual string Recurso { get; set; }
        public virtual string UsuarioRecurso { get; set; }
        public virtual DateTime? DataRecurso { get; set; }
        public virtual string RespostaRecurso { get; set; }
        public virtual string UsuarioRespostaRecurso { get; set; }
        public virtual DateTime? DataRespostaRecurso { get; set; }
        public virtual bool Classificado { get; set; }
        public virtual string UsuarioAvaliacao { get; set; }
        public virtual DateTime? DataAvaliacao { get; set; }
        /// <summary>
        /// Conselheiro and Parecerista are plain nullable ints, not entity references.
        /// </summary>
        public virtual int?  Conselheiro { get; set; }
        public virtual int?  Parecerista { get; set; }


        public virtual IList<FichaInscricaoAvaliacaoCriterio> CriteriosAvaliacao { get; set; } = new List<FichaInscricaoAvaliacaoCriterio>();
        #endregion
    }
}
