/*
 * Field checks for Conselheiro, run through the EntityValidator base against its _entity.
 */
using FrameworkWebApi.Entities;
using FrameworkWebApi.Validations;
using FrameworkWebApi.DataAccess;

namespace FENSATOR.Entities.Validators
{
    public class ConselheiroValidator : EntityValidator<Conselheiro>
    {
        protected override void CommonValidations(IEntityRepository<Conselheiro> repository)
        {
            PropertyLengthIsValid("NomeCompleto", _entity.NomeCompleto, 150, true);
            // CpfIsValid runs only when this length check passes, so a Cpf failing it is not
            // format-checked.
            if (PropertyLengthIsValid("Cpf", _entity.Cpf, 14, true))
            {
                CpfIsValid("Cpf", _entity.Cpf);
            }
            PropertyLengthIsValid("Email", _entity.Email, 100);
            PropertyLengthIsValid("Telefone", _entity.Telefone, 30);
            // Runs whatever the Email length check above returned.
            EmailIsValid("Email", _entity.Email);
        }
    }
}
