/*
 * Picks the Atuacao to put on a Proponente mapped from a ProponenteModel: it keeps the instance
 * already on the entity unless the posted id says otherwise.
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
    public class CustomResolverAtuacao : IValueResolver<ProponenteModel, Proponente, Atuacao>
    {
        public Atuacao Resolve(ProponenteModel source, Proponente destination, Atuacao destMember, ResolutionContext context)
        {
            if (source.Atuacao == null)
                return null;

            // The && clauses bind before the ||, so a lookup happens when nothing is stored and
            // the posted id is positive, or when the ids differ. For example, posted 4 over stored
            // 4 keeps the stored instance and skips the query.
            if (source.Atuacao.Id > 0 && destination.Atuacao == null || destination.Atuacao != null && source.Atuacao.Id != destination.Atuacao.Id)
                return new EntityRepository<Atuacao>().FirstOrDefault(x => x.Id == source.Atuacao.Id);

            return destination.Atuacao;
        }
    }
}
