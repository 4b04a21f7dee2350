/*
 * Exposes CRUD endpoints for Funcionario records under api/funcionario and mirrors each record
 * into a login account. The public actions and mapping hooks only call their base members, so
 * request handling follows EntityNHController. The extra work is in ProcessPost, ProcessPut and
 * ProcessDelete: each runs the base step and then calls a short-lived AccountController using the
 * entity's Usuario. Users created here get the "FuncionarioFAC" role, which
 * AppAccountController.GetMenu matches as "funcionariofac".
 */
using FENSATOR.DataAccess;
using AutoMapper;
using FENSATOR.Entities;
using FrameworkWebApi.Entities;
using FrameworkWebApi.Controllers;
using FrameworkWebApi.DataAccess;
using FENSATOR.Models;
using FrameworkWebApi.Filters;
using FrameworkWebApi.Models;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;

namespace FENSATOR.Controllers
{
    [CustomExceptionFilter]
    [RoutePrefix("api/funcionario")]
    public class FuncionarioController : EntityNHController<Funcionario, FuncionarioModel>
    {
        public FuncionarioController(IEntityRepository<Funcionario> repository, EntityValidator<Funcionario> validator) : base(repository, validator)
        {
        }

        /// <summary>
        /// This override and the ones down to ProcessAfterDelete return or invoke the matching base
        /// member unchanged.
        /// </summary>
        public override IEnumerable<FuncionarioModel> Get()
        {
            return base.Get();
        }

        public override FuncionarioModel Get(int id)
        {
            return base.Get(id);
        }

        public override HttpResponseMessage Post([FromBody]FuncionarioModel entityModel)
        {
            return base.Post(entityModel);
        }

        public override void Put([FromBody]FuncionarioModel entityModel)
        {
            base.Put(entityModel);
        }

        public override void Delete(int id)
        {
            base.Delete(id);
        }

        protected override Funcionario MapPost(FuncionarioModel entityModel)
        {
            return base.MapPost(entityModel);
        }

        protected override void MapPut(FuncionarioModel entityModel, Funcionario entity)
        {
            base.MapPut(entityModel, entity);
        }

        /// <summary>
        /// Only the base behavior runs after a delete. The account is removed earlier, in
        /// ProcessDelete.
        /// </summary>
        protected override void ProcessAfterDelete(Funcionario entity)
        {
            base.ProcessAfterDelete(entity);
        }

        protected override void ProcessDelete(Funcionario entity)
        {
            base.ProcessDelete(entity);

            // The using block disposes the AccountController after Delete, even if Delete throws.
            using (var accountController = new AccountController())
            {
                accountController.Delete(entity.Usuario);
            }
        }

        /// <summary>
        /// Creates the login user with the FuncionarioFAC role after the base post step.
        /// </summary>
        protected override void ProcessPost(Funcionario entity, FuncionarioModel entityModel)
        {
            base.ProcessPost(entity, entityModel);

            // Unlike ConselheiroController, this code takes the password from entity.Senha rather
            // than from the model.
            var userModel = new UserBaseModel
            {
                UserName = entity.Usuario,
                Password = entity.Senha,
                Name = entity.Nome,
                Identification = entity.Email,
                Roles = new List<string>() { "FuncionarioFAC" }
            };

            using (var accountController = new AccountController())
            {
                accountController.Post(userModel);
            }
        }

        protected override void ProcessPut(Funcionario entity, FuncionarioModel entityModel)
        {
            base.ProcessPut(entity, entityModel);

            // Only the name, identification and Status are sent. The password and roles are left
            // out of the update model.
            var userModel = new UserPutModel()
            {
                UserName = entity.Usuario,
                Name = entity.Nome,
                Identification = entity.Email,
                Status = entity.Status
            };

            using (var accountController = new AccountController())
            {
                accountController.Put(userModel);
            }
        }
    }
}
