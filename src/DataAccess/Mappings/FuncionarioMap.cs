/*
 * Maps Funcionario onto fensator.funcionario. The Nome property is stored in column nome_completo,
 * while the other fields use columns named after them.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class FuncionarioMap : EntityNHMap<Funcionario>
    {
        public FuncionarioMap()
        {
            Schema("fensator");
            Table("funcionario");

            Map(x => x.Nome, "nome_completo");
            Map(x => x.Cpf, "cpf");
            Map(x => x.Email, "email");
            Map(x => x.Telefone, "telefone");
            Map(x => x.Usuario, "usuario");

            Map(x => x.Status, "status");
        }
    }
}
