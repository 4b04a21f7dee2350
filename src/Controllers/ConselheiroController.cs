/*
 * Exposes CRUD endpoints for Conselheiro records under api/conselheiro and keeps a matching login
 * account in step with each record. Reads go through ConselheiroRepository query methods instead
 * of the generic repository members. After each base post, put or delete step, a new
 * AccountController is created and its Post, Put or Delete is called with values taken from the
 * entity. A new account gets the "Conselheiro" role.
 */
using FENSATOR.DataAccess;
using AutoMapper;
using FENSATOR.Entities;
using FrameworkWebApi.Controllers;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Entities;
using FENSATOR.Models;
using FrameworkWebApi.Filters;
using FrameworkWebApi.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Linq.Expressions;
using System.Linq;

namespace FENSATOR.Controllers
{
    [CustomExceptionFilter]
    [RoutePrefix("api/conselheiro")]
    public class ConselheiroController : EntityNHController<Conselheiro, ConselheiroModel>
    {
        /// <summary>
        /// At run time the injected repository must be a ConselheiroRepository, because both Get
        /// overrides cast _repository to that type and throw InvalidCastException otherwise.
        /// </summary>
        public ConselheiroController(IEntityRepository<Conselheiro> repository, EntityValidator<Conselheiro> validator) : base(repository, validator)
        {
        }

        public override IEnumerable<ConselheiroModel> Get()
        {
            var entityList = ((ConselheiroRepository)_repository).Get();

            return Mapper.Map<IList<ConselheiroModel>>(entityList);
        }

        public override ConselheiroModel Get(int id)
        {
            // GetConselheiros takes a predicate. FirstOrDefault keeps the first match, so an
            // unknown id passes null to the mapper.
            var entity = ((ConselheiroRepository)_repository).GetConselheiros(x => x.Id == id);
            return Mapper.Map<ConselheiroModel>(entity.FirstOrDefault());
        }

        protected override void ProcessPost(Conselheiro conselheiro, ConselheiroModel conselheiroModel)
        {
            // The base step runs before the account is created.
            base.ProcessPost(conselheiro, conselheiroModel);

            // The password comes from the model's Senha, while the user name, name and
            // identification come from the entity.
            var userModel = new UserBaseModel
            {
                UserName = conselheiro.Usuario,
                Password = conselheiroModel.Senha,
                Name = conselheiro.NomeCompleto,
                Identification = conselheiro.Email,
                Roles = new List<string>() { "Conselheiro" }
            };

            // This is a using declaration, so the controller is disposed when the method ends.
            using var accountController = new AccountController();
            accountController.Post(userModel);
        }

        protected override void ProcessPut(Conselheiro conselheiro, ConselheiroModel conselheiroModel)
        {
            base.ProcessPut(conselheiro, conselheiroModel);

            using var accountController = new AccountController();
            // The put model sets no password or roles. The account is addressed by Usuario.
            var userModel = new UserPutModel()
            {
                UserName = conselheiro.Usuario,
                Name = conselheiro.NomeCompleto,
                Identification = conselheiro.Email,
                Status = conselheiro.Status
            };
            accountController.Put(userModel);
        }

        protected override void ProcessDelete(Conselheiro conselheiro)
        {
            base.ProcessDelete(conselheiro);

            using var accountController = new AccountController();
            // The account is removed by user name after the base delete step.
            accountController.Delete(conselheiro.Usuario);
        }

    }
}
