/*
 * Sets the EscolaridadeSituacao of a Dirigente from the posted model. A matching id keeps the
 * current instance, and a differing id triggers a lookup.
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
    public class CustomResolverDirigenteEscolaridadeSituacao : IValueResolver<DirigenteModel, Dirigente, EscolaridadeSituacao>
    {
        public EscolaridadeSituacao Resolve(DirigenteModel source, Dirigente destination, EscolaridadeSituacao destMember, ResolutionContext context)
        {
            // When no situation is posted, null is returned, so the entity's reference is cleared.
            if (source.EscolaridadeSituacao == null)
                return null;

            // With a stored value, any different posted id is looked up, including zero. With
            // nothing stored, only a positive id is. Posted 6 over stored 6 returns the stored
            // instance.
            if (source.EscolaridadeSituacao.Id > 0 && destination.EscolaridadeSituacao == null || destination.EscolaridadeSituacao != null && source.EscolaridadeSituacao.Id != destination.EscolaridadeSituacao.Id)
                return new EntityRepository<EscolaridadeSituacao>().FirstOrDefault(x => x.Id == source.EscolaridadeSituacao.Id);

            return destination.EscolaridadeSituacao;
        }
    }
}
