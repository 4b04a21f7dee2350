using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
namespace FENSATOR.Entities.PosAprovacao
{
    /// <summary>
    /// A document sent after approval. Tipo tells which required document it stands for, and the
    /// review fields record acceptance.
    /// </summary>
    public class Documentacao : FrameworkWebApi.Entities.File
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

        /// <summary>
        /// Indica o tipo de documento que está sendo solicitado
        /// </summary>
        public virtual TipoDocumento Tipo { get; set; }

        /// <summary>
        /// Lista as fichas de inscrição solicitadas no anexo
        /// </summary>
        public virtual IList<FichaInscricao> FichasVinculadas { get; set; } = new List<FichaInscricao>();
    }
}
