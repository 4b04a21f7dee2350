/*
 * Picks the Atuacao for a Dirigente mapped from a DirigenteModel. It keeps the reference already
 * on the entity or fetches one by the posted id.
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
    public class CustomResolverDirigenteAtuacao : IValueResolver<DirigenteModel, Dirigente, Atuacao>
    {
        public Atuacao Resolve(DirigenteModel source, Dirigente destination, Atuacao destMember, ResolutionContext context)
        {
            if (source.Atuacao is null)
                return null;

            // A new repository is created only on this branch. Example: with nothing stored and a
            // posted id of 3, entity 3 is queried; with 3 already stored, no query runs.
            if (source.Atuacao.Id > 0 && destination.Atuacao is null || destination.Atuacao != null && source.Atuacao.Id != destination.Atuacao.Id)
                return new EntityRepository<Atuacao>().FirstOrDefault(x => x.Id == source.Atuacao.Id);

            return destination.Atuacao;
        }
    }
}
