/*
 * Holds the shared field checks for any PessoaAvaliador subtype, reading values from _entity and
 * naming each property by string. The name, CPF, email and phone get length limits, and the CPF
 * and email also get format checks.
 */
namespace FENSATOR.Entities.Validators
{
    using FrameworkWebApi.DataAccess;
    using FrameworkWebApi.Entities;
    using FrameworkWebApi.Validations;

    public abstract class PessoaAvaliadorValidator<T> : EntityValidator<T> where T: PessoaAvaliador
    {
        protected override void CommonValidations(IEntityRepository<T> repository)
        {
            base.PropertyLengthIsValid("NomeCompleto", this._entity.NomeCompleto, 150, true, ValidationType.Both);
            // The CPF format check is skipped when this length check returns false.
            if (base.PropertyLengthIsValid("Cpf", this._entity.Cpf, 14, true, ValidationType.Both))
            {
                base.CpfIsValid("Cpf", this._entity.Cpf, ValidationType.Both);
            }
            base.PropertyLengthIsValid("Email", this._entity.Email, 100, false, ValidationType.Both);
            base.PropertyLengthIsValid("Telefone", this._entity.Telefone, 30, false, ValidationType.Both);
            base.EmailIsValid("Email", this._entity.Email, ValidationType.Both);
        }
    }
}
