/*
 * Persisted record with full name, Cpf, email, login fields and a Status; unlike Conselheiro it
 * has no phone or FichaInscricao lists.
 */
using FrameworkWebApi.Entities;

namespace FENSATOR.Entities
{
    public class Habilitador : EntityNH
    {
        public virtual string NomeCompleto { get; set; }
        public virtual string Cpf { get; set; }
        public virtual string Email { get; set; }
        public virtual string Usuario { get; set; }
        public virtual string Senha { get; set; }
        public virtual Status Status { get; set; }
    }
}
