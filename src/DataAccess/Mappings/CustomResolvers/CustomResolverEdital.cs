/*
 * Resolves the Edital of a FichaInscricao from the posted FichaInscricaoModel. It loads the edital
 * by id when the reference changes and otherwise keeps the attached one.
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
    public class CustomResolverEdital : IValueResolver<FichaInscricaoModel, FichaInscricao, Edital>
    {
        public Edital Resolve(FichaInscricaoModel source, FichaInscricao destination, Edital destMember, ResolutionContext context)
        {
            if (source.Edital == null)
                return null;

            // Posted 9 with no edital stored, or over stored 4, loads entity 9. Posted 9 over
            // stored 9 skips the query.
            if (source.Edital.Id > 0 && destination.Edital == null || destination.Edital != null && source.Edital.Id != destination.Edital.Id)
            {
                Edital edital = new EntityRepository<Edital>().FirstOrDefault(x => x.Id == source.Edital.Id);

                // The loaded edital is written onto the destination directly, as well as returned,
                // so the entity carries it as soon as this resolver runs.
                destination.Edital = edital;
                return edital;
            }

            return destination.Edital;
        }
    }
}
