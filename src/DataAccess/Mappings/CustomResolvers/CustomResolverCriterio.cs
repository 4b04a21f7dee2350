/*
 * Resolves the CriterioAvaliacao of an evaluation criterion row from the posted model, querying
 * only when the posted id and the entity's current criterion disagree.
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
    public class CustomResolverCriterio : IValueResolver<FichaInscricaoAvaliacaoCriterioModel, FichaInscricaoAvaliacaoCriterio, CriterioAvaliacao>
    {
        public CriterioAvaliacao Resolve(FichaInscricaoAvaliacaoCriterioModel source, FichaInscricaoAvaliacaoCriterio destination, CriterioAvaliacao destMember, ResolutionContext context)
        {
            // A null posted criterion clears the reference, whatever the destination holds.
            if (source.Criterio is null)
                return null;

            // Posted 7 over stored 2 loads entity 7. Posted 0 with nothing stored fails both
            // clauses and returns the stored null.
            if (source.Criterio.Id > 0 && destination.Criterio is null || destination.Criterio != null && source.Criterio.Id != destination.Criterio.Id)
                return new EntityRepository<CriterioAvaliacao>().FirstOrDefault(x => x.Id == source.Criterio.Id);

            return destination.Criterio;
        }
    }
}
