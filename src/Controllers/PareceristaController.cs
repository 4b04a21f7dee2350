/*
 * Manages Parecerista records under api/parecerista and mirrors each one as a login account with
 * the Parecerista role. Reads go through PareceristaRepository methods, so the injected repository
 * must be that concrete type, or the casts throw InvalidCastException. The Post, Put and Delete
 * hooks run the base step first, then create, update or remove the account through
 * AccountController, using Usuario as the account user name.
 */
using AutoMapper;
using FENSATOR.Entities;
using FENSATOR.DataAccess;
using FENSATOR.Models;
using FrameworkWebApi.Controllers;
using FrameworkWebApi.Entities;
using System.Web.Http;
using System.Linq;
using FrameworkWebApi.Filters;
using System.Collections.Generic;
using System.Web.Http.Description;
using System.Net.Http;
using System.Web.Http.Results;
using System.Data.SqlClient;
using FENSATOR.Utilities;
using FrameworkWebApi.Utilities;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Models;

namespace FENSATOR.Controllers
{
    [CustomExceptionFilter]
    [RoutePrefix("api/parecerista")]
    public class PareceristaController : EntityNHController<FENSATOR.Entities.Parecerista, PareceristaModel>
    {
        public PareceristaController(IEntityRepository<Parecerista> repository, EntityValidator<FENSATOR.Entities.Parecerista> validator)
            : base(repository, validator)
        {
        }

        public override IEnumerable<PareceristaModel> Get()
        {
            // The repository's own Get replaces the base listing, and its result is mapped to
            // models in one call.
            IList<Parecerista> pareceristas = ((PareceristaRepository)_repository).Get();

            return Mapper.Map<IList<PareceristaModel>>(pareceristas);
        }

        public override PareceristaModel Get(int id)
        {
            // The record is fetched through the predicate-based GetPareceristas. An unknown id
            // gives an empty list, so FirstOrDefault passes null to the mapper.
            IList<Parecerista> parecerista = ((PareceristaRepository)_repository).GetPareceristas(x => x.Id == id);
            return Mapper.Map<PareceristaModel>(parecerista.FirstOrDefault());
        }

        protected override void ProcessPost(FENSATOR.Entities.Parecerista parecerista, PareceristaModel pareceristaModel)
        {
            base.ProcessPost(parecerista, pareceristaModel);


            // The password is taken from the model's Senha, because only the model carries it.
            var userBaseModel = new UserBaseModel()
            {
                UserName = parecerista.Usuario,
                Password = pareceristaModel.Senha,
                Name = parecerista.NomeCompleto,
                Identification = parecerista.Email,
                Roles = new List<string>() { "Parecerista" }
            };

            using var accountController = new AccountController();

            accountController.Post(userBaseModel);
        }

        protected override void ProcessPut(FENSATOR.Entities.Parecerista parecerista, PareceristaModel pareceristaModel)
        {
            base.ProcessPut(parecerista, pareceristaModel);

            using AccountController accountController = new AccountController();
            // Status is included, so turning a parecerista's status on or off also updates the
            // linked account. The password is not changed here.
            UserPutModel userPut = new UserPutModel { UserName = parecerista.Usuario, Name = parecerista.NomeCompleto, Identification = parecerista.Email, Status = parecerista.Status };

            accountController.Put(userPut);
        }

        protected override void ProcessDelete(FENSATOR.Entities.Parecerista parecerista)
        {
            base.ProcessDelete(parecerista);

            using AccountController accountController = new AccountController();
            // The account is deleted by Usuario once the base delete step has run.
            accountController.Delete(parecerista.Usuario);
        }
    }
}
