/*
 * Resolves the TipoDocumento of a Documentacao from the posted DocumentacaoModel. It queries by id
 * only when the posted id differs from the stored one or fills an empty reference.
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
    public class CustomResolverTipoDocumentacao : IValueResolver<DocumentacaoModel, Documentacao, TipoDocumento>
    {
        public TipoDocumento Resolve(DocumentacaoModel source, Documentacao destination, TipoDocumento destMember, ResolutionContext context)
        {
            if (source.Tipo == null)
                return null;

            // Posted 3 over stored 1 loads entity 3. Posted 0 with nothing stored returns null,
            // because neither clause holds.
            if (source.Tipo.Id > 0 && destination.Tipo == null || destination.Tipo != null && source.Tipo.Id != destination.Tipo.Id)
                return new EntityRepository<TipoDocumento>().FirstOrDefault(x => x.Id == source.Tipo.Id);

            return destination.Tipo;
        }
    }
}
