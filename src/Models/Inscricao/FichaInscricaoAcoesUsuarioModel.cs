/*
 * Pairs a FichaInscricaoModel with the user's allowed actions, built either from ready parts or
 * from an entity that AutoMapper's static Mapper converts and
 * AcoesFichaInscricaoUsuarioHelper.ObtenhaAcoes turns into flags.
 */
using AutoMapper;
using FENSATOR.Models.ReferenciaConfiguracoes;
using FENSATOR.Utilities;

namespace FENSATOR.Models.Inscricao
{
    public class FichaInscricaoAcoesUsuarioModel
    {
        public FichaInscricaoAcoesUsuarioModel(FichaInscricaoModel fichaModel, AcoesFichaInscricaoUsuario acoes)
        {
            this.FichaInscricao = fichaModel;
            this.Acoes = acoes;
        }

        public FichaInscricaoAcoesUsuarioModel(FENSATOR.Entities.Inscricao.FichaInscricao fichaInscricao)
        {
            // The static Mapper must already be configured with a map from the entity to
            // FichaInscricaoModel before this constructor runs.
            this.FichaInscricao = Mapper.Map<FichaInscricaoModel>(fichaInscricao);
            this.Acoes = AcoesFichaInscricaoUsuarioHelper.ObtenhaAcoes(fichaInscricao);
        }

        public FichaInscricaoModel FichaInscricao { get; private set; }
        public AcoesFichaInscricaoUsuario Acoes { get; private set; }
        /// <summary>
        /// Unlike the two read-only parts, this stays settable and starts as a fresh default
        /// config, never null.
        /// </summary>
        public ReferenciaConfigModel ConfiguracoesReferencia { get; set; } = new ReferenciaConfigModel();
    }
}
