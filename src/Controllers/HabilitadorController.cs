/*
 * Manages Habilitador records under api/habilitador and keeps a matching login account in step
 * with each record. Each write hook runs the base step first and then calls a new
 * AccountController, using the entity's Usuario as the account user name. Post creates the account
 * with the Habilitador role, Put updates the name, e-mail and status, and Delete removes the
 * account. The Get overrides only call the base.
 */
using FENSATOR.Entities;
using FENSATOR.Models;
using FrameworkWebApi.Controllers;
using FrameworkWebApi.Entities;
using System.Web.Http;
using FrameworkWebApi.Filters;
using FENSATOR.Utilities;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Net.Http;
using System.Web.Http.Results;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Models;

namespace FENSATOR.Controllers
{
    [CustomExceptionFilter]
    [RoutePrefix("api/habilitador")]
    public class HabilitadorController : EntityNHController<FENSATOR.Entities.Habilitador, HabilitadorModel>
    {
        public HabilitadorController(IEntityRepository<Habilitador> repository, EntityValidator<Habilitador> validator)
            : base(repository, validator)
        {

        }

        public override IEnumerable<HabilitadorModel> Get()
        {
            return base.Get();
        }

        public override HabilitadorModel Get(int id)
        {
            return base.Get(id);
        }

        protected override void ProcessPost(FENSATOR.Entities.Habilitador habilitador, HabilitadorModel habilitadorModel)
        {
            base.ProcessPost(habilitador, habilitadorModel);

            // The password comes from the model's Senha, not from the entity, and the account is
            // given the single role Habilitador.
            var userBaseModel = new UserBaseModel()
            {
                UserName = habilitador.Usuario,
                Password = habilitadorModel.Senha,
                Name = habilitador.NomeCompleto,
                Identification = habilitador.Email,
                Roles = new List<string>(){ "Habilitador"}
            };

            // Every call creates its own AccountController, and the using declaration disposes it
            // when the method returns.
            using var accountController = new AccountController();

            accountController.Post(userBaseModel);
        }

        protected override void ProcessPut(FENSATOR.Entities.Habilitador habilitador, HabilitadorModel habilitadorModel)
        {
            base.ProcessPut(habilitador, habilitadorModel);

            using AccountController accountController = new AccountController();
            // Status is copied to the account, so a status change on the habilitador also reaches
            // its login. No password is sent on update.
            UserPutModel userPut = new UserPutModel { UserName = habilitador.Usuario, Name = habilitador.NomeCompleto, Identification = habilitador.Email, Status = habilitador.Status };

            accountController.Put(userPut);
        }

        protected override void ProcessDelete(FENSATOR.Entities.Habilitador habilitador)
        {
            base.ProcessDelete(habilitador);

            using AccountController accountController = new AccountController();
            // The account is removed by user name after the base delete step has run.
            accountController.Delete(habilitador.Usuario);
        }
    }
}
