/*
 * Resolves the Habilitador of a FichaInscricao from the posted model. It loads it by id when the
 * posted reference is new or changed, and keeps the attached instance when it matches.
 */
using AutoMapper;
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models.Inscricao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.DataAccess.NH;
using System.Linq;
using System.Web;

namespace FENSATOR.DataAccess.Mappings.CustomResolvers
{
    public class CustomResolverHabilitador : IValueResolver<FichaInscricaoModel, FichaInscricao, Habilitador>
    {
        public Habilitador Resolve(FichaInscricaoModel source, FichaInscricao destination, Habilitador destMember, ResolutionContext context)
        {
            if (source.Habilitador == null)
                return null;

            // The lookup runs for a positive id with nothing stored, or for any id that differs
            // from the stored one. Posted 5 over stored 2 loads entity 5.
            if (source.Habilitador.Id > 0 && destination.Habilitador == null || destination.Habilitador != null && source.Habilitador.Id != destination.Habilitador.Id)
            {
                Habilitador habilitador = new EntityRepository<Habilitador>().FirstOrDefault(x => x.Id == source.Habilitador.Id);

                // Besides returning the loaded habilitador, this assigns it on the destination, so
                // the entity holds the new reference immediately.
                destination.Habilitador = habilitador;
                return habilitador;
            }

            return destination.Habilitador;
        }
    }
}
