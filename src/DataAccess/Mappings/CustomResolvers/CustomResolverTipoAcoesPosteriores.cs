/*
 * Resolves the Tipo of AcoesPosteriores from the posted model. It reuses the stored type when its
 * id matches and otherwise loads the type by the posted id.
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
    public class CustomResolverTipoAcoesPosteriores : IValueResolver<AcoesPosterioresModel, AcoesPosteriores, TipoAcoesPosteriores>
    {
        public TipoAcoesPosteriores Resolve(AcoesPosterioresModel source, AcoesPosteriores destination, TipoAcoesPosteriores destMember, ResolutionContext context)
        {
            // A missing posted type maps to null.
            if (source.Tipo == null)
                return null;

            // With a type already stored, any differing posted id is looked up. Without one, only
            // a positive id is. Posted 1 over stored 1 keeps the stored type.
            if (source.Tipo.Id > 0 && destination.Tipo == null || destination.Tipo != null && source.Tipo.Id != destination.Tipo.Id)
                return new EntityRepository<TipoAcoesPosteriores>().FirstOrDefault(x => x.Id == source.Tipo.Id);

            return destination.Tipo;
        }
    }
}
