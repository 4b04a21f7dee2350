/*
 * AutoMapper value resolver that picks the Proponente of a FichaInscricao from the model. A null
 * value clears it, an unchanged id keeps the attached entity, and a new or changed id loads the
 * entity from the repository.
 */
using AutoMapper;
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;
using FENSATOR.Models.Inscricao;
using System.Linq;

namespace FENSATOR.DataAccess.Mappings.CustomResolvers
{
	public class CustomResolverProponente : IValueResolver<FichaInscricaoModel, FichaInscricao, Proponente>
    {
        public Proponente Resolve(FichaInscricaoModel source, FichaInscricao destination,
            Proponente destMember, ResolutionContext context)
        {
            if (source.Proponente == null)
                return null;

            // && binds tighter than ||. For example, source 7 with destination 4 loads 7, source 7
            // with destination 7 keeps the existing one, and source 0 with no destination returns
            // null.
            if (source.Proponente.Id > 0 && destination.Proponente == null || destination.Proponente != null && source.Proponente.Id != destination.Proponente.Id)
            {
                var repo = new EntityRepository<Proponente>();
                return repo.FirstOrDefault(x => x.Id == source.Proponente.Id);
            }
            else
                return destination.Proponente;
        }
    }
}
