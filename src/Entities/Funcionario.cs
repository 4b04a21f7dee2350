/*
 * Persisted staff record with identity, contact and login fields and a Status;
 * FuncionarioValidator is the validator declared for it.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class Funcionario : EntityNH
    {
        public virtual string Nome{ get; set; }
        public virtual string Cpf{ get; set; }
        public virtual string Email{ get; set; }
        public virtual string Telefone{ get; set; }
        public virtual string Usuario { get; set; }
        public virtual string Senha { get; set; }
        public virtual Status Status { get; set; }
    }
}
