/*
 * Gives Funcionario entities the generic NHibernate repository behavior and adds nothing of its
 * own.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess
{
    public class FuncionarioRepository : EntityNHRepository<Funcionario>
    {
    }
}
