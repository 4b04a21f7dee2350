/*
 * Picks the TipoAlteracao of an Alteracao mapped from an AlteracaoModel. The entity's current type
 * is kept on a matching id, and a differing or newly set id triggers a lookup.
 */
using AutoMapper;
using FENSATOR.Entities;
using FENSATOR.Entities.PosAprovacao;
using FENSATOR.Models.PosAprovacao;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.DataAccess.NH;
using System.Linq;

namespace FENSATOR.DataAccess.Mappings.CustomResolvers
{
    public class CustomResolverTipoAlteracao : IValueResolver<AlteracaoModel, Alteracao, TipoAlteracao>
    {
        public TipoAlteracao Resolve(AlteracaoModel source, Alteracao destination, TipoAlteracao destMember, ResolutionContext context)
        {
            if (source.Tipo == null)
                return null;

            // Example: nothing stored and posted 6 loads entity 6. Stored 6 and posted 6 returns
            // the stored instance.
            if (source.Tipo.Id > 0 && destination.Tipo == null || destination.Tipo != null && source.Tipo.Id != destination.Tipo.Id)
                return new EntityRepository<TipoAlteracao>().FirstOrDefault(x => x.Id == source.Tipo.Id);

            return destination.Tipo;
        }
    }
}
