using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.Entities;
using System.Collections.Generic;
using System.Linq;
namespace FENSATOR.Entities.PosAprovacao
{
    /// <summary>
    /// A change request file sent after approval. Tipo tells what kind of change is asked for; the
    /// review result uses the same fields as the other submissions.
    /// </summary>
    public class Alteracao : FrameworkWebApi.Entities.File
    {
        public virtual IList<FichaInscricao> FichasVinculadas { get; set; } = new List<FichaInscricao>();
        public Alteracao()
        {
            FichasVinculadas.ToList().ForEach(x => x.Anexo.Extensao = string.Empty);
        }

        /// <summary>
        /// Marca de que o proponente já fez a validação desta solicitação
        /// </summary>
        public virtual bool Avaliado { get; set; }

        /// <summary>
        /// Indica se a inscrição foi aceita
        /// </summary>
        public virtual bool Aceito { get; set; }

        /// <summary>
        /// Motivo de a inscrição ser recusada
        /// </summary>
        public virtual string MotivoRecusa { get; set; }

        public virtual TipoAlteracao Tipo { get; set; }

        /// <summary>
        /// Solicitacao holds the text of the request that goes with the file.
        /// </summary>
        public virtual string Solicitacao { get; set; }

        public virtual string Titulo { get; set; }

        public virtual int Linha { get; set; }

    }
}
