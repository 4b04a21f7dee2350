/*
 * Resolves the Escolaridade of a Proponente from the ProponenteModel. It reuses the instance on
 * the entity when the ids match and otherwise queries by the posted id.
 */
using AutoMapper;
using FENSATOR.Entities;
using FENSATOR.Models;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.DataAccess.NH;
using System.Linq;
using System.Web;

namespace FENSATOR.DataAccess.Mappings.CustomResolvers
{
    public class CustomResolverEscolaridade : IValueResolver<ProponenteModel, Proponente, Escolaridade>
    {
        public Escolaridade Resolve(ProponenteModel source, Proponente destination, Escolaridade destMember, ResolutionContext context)
        {
            if (source.Escolaridade == null)
                return null;

            // Example: nothing stored and posted 1 loads entity 1. Stored 1 and posted 1 returns
            // the stored instance. Posted 0 with nothing stored returns null.
            if (source.Escolaridade.Id > 0 && destination.Escolaridade == null || destination.Escolaridade != null && source.Escolaridade.Id != destination.Escolaridade.Id)
                return new EntityRepository<Escolaridade>().FirstOrDefault(x => x.Id == source.Escolaridade.Id);

            return destination.Escolaridade;
        }
    }
}
