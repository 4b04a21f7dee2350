using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    /// <summary>
    /// Base for reviewer-type people: every subclass shares these columns and the fensator schema but
    /// must set its own table.
    /// </summary>
    public abstract class PessoaAvaliadorMap<T> : EntityNHMap<T> where T : PessoaAvaliador
    {
        public PessoaAvaliadorMap()
        {
            Schema("fensator");
            Map(x => x.NomeCompleto, "nome_completo");
            Map(x => x.DataDeNascimento, "data_de_nascimento");
            Map(x => x.Cpf, "cpf");
            Map(x => x.Email, "email");
            Map(x => x.Telefone, "telefone");
            Map(x => x.Usuario, "usuario");
            Map(x => x.Status, "status");
        }
    }
}
