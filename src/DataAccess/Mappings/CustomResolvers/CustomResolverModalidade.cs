/*
 * Resolves the Modalidade of a FichaInscricao from the posted FichaInscricaoModel. It queries a
 * repository only when the posted id does not match the one on the entity.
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
    public class CustomResolverModalidade : IValueResolver<FichaInscricaoModel, FichaInscricao, Modalidade>
    {
        public Modalidade Resolve(FichaInscricaoModel source, FichaInscricao destination, Modalidade destMember, ResolutionContext context)
        {
            // No posted modalidade yields null for the entity's reference.
            if (source.Modalidade == null)
                return null;

            // Example: stored 3 and posted 3 returns the stored object. Stored 3 and posted 4
            // loads entity 4.
            if (source.Modalidade.Id > 0 && destination.Modalidade == null || destination.Modalidade != null && source.Modalidade.Id != destination.Modalidade.Id)
            {
                // The query result is also assigned to destination.Modalidade below, so the entity
                // reflects it right away.
                Modalidade modalidade = new EntityRepository<Modalidade>().FirstOrDefault(x => x.Id == source.Modalidade.Id);

                destination.Modalidade = modalidade;
                return modalidade;
            }

            return destination.Modalidade;
        }
    }
}
