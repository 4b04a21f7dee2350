/*
 * Empty generic base for maps of entities implementing IPessoa; it adds no columns.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;

namespace FENSATOR.DataAccess.Mappings
{
    public abstract class PessoaMap<T> : EntityMap<T> where T : Entity, IPessoa
    {
    }
}
