using System.Web;
using FrameworkWebApi.Models;
using FrameworkWebApi.Entities;

namespace FENSATOR.Models
{
    /// <summary>
    /// The user who decides eligibility, with the login credentials.
    /// </summary>
    public class HabilitadorModel : Model
    {
        #region Atributos
        /// <summary>
        /// Nome completo do habilitador.
        /// </summary>
        public string NomeCompleto { get; set; }

        /// <summary>
        /// Cpf do habilitador.
        /// O cpf deve ser válido
        /// </summary>
        public string Cpf { get; set; }

        /// <summary>
        /// Email do habilitador.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Usuário do login no sistema.
        /// </summary>
        public string Usuario { get; set; }

        /// <summary>
        /// senha do login do sistema.
        /// </summary>
        public string Senha { get; set; }

        /// <summary>
        /// Status do habilitador.
        /// </summary>
        public Status Status { get; set; }

        #endregion
    }
}
