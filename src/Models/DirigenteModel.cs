/*
 * Extends PessoaModel with one Declaracao property of type DeclaracaoDirigenteModel, which is null
 * until set.
 */
using FrameworkWebApi.Models;
using FENSATOR.Entities.Enums;

namespace FENSATOR.Models
{
    #region Models

    public class DirigenteModel : PessoaModel
    {

        public DeclaracaoDirigenteModel Declaracao { get; set; }
    }

    #endregion

}
