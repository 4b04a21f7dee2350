/*
 * Chooses the EscolaridadeSituacao for a Proponente mapped from a ProponenteModel. The current
 * reference is kept unless the posted id differs or is newly set.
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
    public class CustomResolverEscolaridadeSituacao : IValueResolver<ProponenteModel, Proponente, EscolaridadeSituacao>
    {
        public EscolaridadeSituacao Resolve(ProponenteModel source, Proponente destination, EscolaridadeSituacao destMember, ResolutionContext context)
        {
            // A null posted situation makes the mapped reference null.
            if (source.EscolaridadeSituacao == null)
                return null;

            // && is evaluated before ||. Posted 8 with nothing stored loads entity 8. Posted 8
            // over stored 8 keeps the stored object and runs no query.
            if (source.EscolaridadeSituacao.Id > 0 && destination.EscolaridadeSituacao == null || destination.EscolaridadeSituacao != null && source.EscolaridadeSituacao.Id != destination.EscolaridadeSituacao.Id)
                return new EntityRepository<EscolaridadeSituacao>().FirstOrDefault(x => x.Id == source.EscolaridadeSituacao.Id);

            return destination.EscolaridadeSituacao;
        }
    }
}
