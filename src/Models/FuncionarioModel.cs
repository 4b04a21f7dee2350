using FrameworkWebApi.Entities;
using FrameworkWebApi.Models;

namespace FENSATOR.Models
{
    /// <summary>
    /// Staff user data, including the login credentials.
    /// </summary>
    public class FuncionarioModel : Model
    {
        #region Atributos

        /// <summary>
        /// Nome do usuário
        /// </summary>
        public virtual string Nome { get; set; }

        /// <summary>
        /// Cpf do usuário
        /// </summary>
        public virtual string Cpf { get; set; }

        /// <summary>
        /// Email do funcionario.
        /// </summary>
        public virtual string Email { get; set; }

        /// <summary>
        /// Telefone do funcionario.
        /// </summary>
        public virtual string Telefone { get; set; }
        
        /// <summary>
        /// Usuário do login do sistema
        /// </summary>
        public virtual string Usuario { get; set; }

        /// <summary>
        /// Senha do login do sistema.
        /// </summary>
        public string Senha { get; set; }

        /// <summary>
        /// Status do funcionario.
        /// </summary>
        public virtual Status Status { get; set; }

        #endregion
    }
}
