/*
 * Repository for TipoDocumento that adds nothing to the inherited EntityNHRepository.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess
{
    public class TipoDocumentoRepository : EntityNHRepository<TipoDocumento>
    {
    }
}
