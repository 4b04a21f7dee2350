using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.Entities;
using System.Collections.Generic;
using System.Linq;
namespace FENSATOR.Entities.PosAprovacao
{
    /// <summary>
    /// An accounts file sent after approval and tied to one or more applications. Avaliado, Aceito
    /// and MotivoRecusa hold the review result.
    /// </summary>
    public class PrestacaoContas : FrameworkWebApi.Entities.File
    {
        public virtual IList<FichaInscricao> FichasVinculadas { get; set; } = new List<FichaInscricao>();
        public PrestacaoContas()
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

        /// <summary>
        /// Solicitacao holds the text of the request that goes with the file.
        /// </summary>
        public virtual string Solicitacao { get; set; }

        public virtual string Titulo { get; set; }

        public virtual int Linha { get; set; }

    }
}
