/*
 * Registers Funcionario with the EntityValidator base; its CommonValidations override adds no
 * checks.
 */
using FrameworkWebApi.Entities;
using FrameworkWebApi.Validations;
using FrameworkWebApi.DataAccess;

namespace FENSATOR.Entities.Validators
{
    public class FuncionarioValidator : EntityValidator<Funcionario>
    {
        protected override void CommonValidations(IEntityRepository<Funcionario> repository)
        {
        }
    }   
}
