/*
 * Resolves the TipoFase of a Fase mapped from a FaseModel. It keeps the attached type when the ids
 * match and loads the posted one otherwise.
 */
using AutoMapper;
using FENSATOR.Entities;
using FENSATOR.Entities.PosAprovacao;
using FENSATOR.Models;
using FENSATOR.Models.PosAprovacao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.DataAccess.NH;
using System.Linq;

namespace FENSATOR.DataAccess.Mappings.CustomResolvers
{
    public class CustomResolverTipoFase : IValueResolver<FaseModel, Fase, TipoFase>
    {
        public TipoFase Resolve(FaseModel source, Fase destination, TipoFase destMember, ResolutionContext context)
        {
            if (source.Tipo == null)
                return null;

            // The && clauses group first. Posted 2 with no stored type, or over stored 5, loads
            // entity 2. Equal ids skip the query.
            if (source.Tipo.Id > 0 && destination.Tipo == null || destination.Tipo != null && source.Tipo.Id != destination.Tipo.Id)
                return new EntityRepository<TipoFase>().FirstOrDefault(x => x.Id == source.Tipo.Id);

            return destination.Tipo;
        }
    }
}
