/*
 * Resolves the PontuacaoAvaliacao of an evaluation criterion row from the posted model. It reuses
 * the attached score when the ids match and queries by the posted id when they don't.
 */
using AutoMapper;
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models.Inscricao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.DataAccess.NH;
using System.Linq;

namespace FENSATOR.DataAccess.Mappings.CustomResolvers
{
    public class CustomResolverPontuacao : IValueResolver<FichaInscricaoAvaliacaoCriterioModel, FichaInscricaoAvaliacaoCriterio, PontuacaoAvaliacao>
    {
        public PontuacaoAvaliacao Resolve(FichaInscricaoAvaliacaoCriterioModel source, FichaInscricaoAvaliacaoCriterio destination, PontuacaoAvaliacao destMember, ResolutionContext context)
        {
            // A null posted score clears the reference on the entity.
            if (source.Pontuacao is null)
                return null;

            // Posted 10 over stored 7 loads entity 10. Posted 10 over stored 10 returns the stored
            // instance without touching the repository.
            if (source.Pontuacao.Id > 0 && destination.Pontuacao is null || destination.Pontuacao != null && source.Pontuacao.Id != destination.Pontuacao.Id)
                return new EntityRepository<PontuacaoAvaliacao>().FirstOrDefault(x => x.Id == source.Pontuacao.Id);

            return destination.Pontuacao;
        }
    }
}
