/*
 * Picks the Modulo of a FichaInscricao during mapping from the posted model. It keeps the existing
 * reference when the ids agree and loads by the posted id when they do not.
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
    public class CustomResolverModulo : IValueResolver<FichaInscricaoModel, FichaInscricao, Modulo>
    {
        public Modulo Resolve(FichaInscricaoModel source, FichaInscricao destination, Modulo destMember, ResolutionContext context)
        {
            if (source.Modulo == null)
                return null;

            // Posted 2 with nothing stored loads entity 2. Posted 0 with nothing stored returns
            // the stored null.
            if (source.Modulo.Id > 0 && destination.Modulo == null || destination.Modulo != null && source.Modulo.Id != destination.Modulo.Id)
                return new EntityRepository<Modulo>().FirstOrDefault(x => x.Id == source.Modulo.Id);

            return destination.Modulo;
        }
    }
}
