/*
 * Resolves the Escolaridade reference of a Dirigente during mapping from DirigenteModel. The
 * result depends only on the posted id and the entity's current value.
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
    public class CustomResolverDirigenteEscolaridade : IValueResolver<DirigenteModel, Dirigente, Escolaridade>
    {
        public Escolaridade Resolve(DirigenteModel source, Dirigente destination, Escolaridade destMember, ResolutionContext context)
        {
            if (source.Escolaridade == null)
                return null;

            // A query runs when the posted id is positive and nothing is stored, or when the
            // stored id differs. For example, posted 2 over stored 5 loads entity 2.
            if (source.Escolaridade.Id > 0 && destination.Escolaridade == null || destination.Escolaridade != null && source.Escolaridade.Id != destination.Escolaridade.Id)
                return new EntityRepository<Escolaridade>().FirstOrDefault(x => x.Id == source.Escolaridade.Id);

            return destination.Escolaridade;
        }
    }
}
