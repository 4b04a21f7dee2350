using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.Entities;
using System.Collections.Generic;
namespace FENSATOR.Entities.PosAprovacao
{
    /// <summary>
    /// A cataloguing file for the cultural production sent after approval. It holds the same review
    /// fields as the other submissions, with no request text.
    /// </summary>
    public class CatalogacaoProducaoCultural : FrameworkWebApi.Entities.File
    {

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

        public virtual string Titulo { get; set; }

        /// <summary>
        /// Lista as fichas de inscrição solicitadas no anexo
        /// </summary>
        public virtual IList<FichaInscricao> FichasVinculadas { get; set; } = new List<FichaInscricao>();
    }
}
