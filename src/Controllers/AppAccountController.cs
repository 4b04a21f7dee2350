/*
 * Builds the navigation menu for the calling user and lists the stored roles, under the
 * api/appaccount prefix. GetMenu reads UserHelpper.FirstUserRole, lower-cases it and returns a
 * fixed sequence of Entities.Enums.Menu items, each converted with ToModel. GetRoles loads every
 * Role through an NHibernate-backed repository and maps the list with AutoMapper. The two actions
 * share no state.
 */
using AutoMapper;
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;
using FENSATOR.Models;
using FENSATOR.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace FENSATOR.Controllers
{
    [RoutePrefix("api/appaccount")]
    public class AppAccountController : ApiController
    {
        /// <summary>
        /// Only the first role counts, so a user holding several roles gets the menu of whichever
        /// role FirstUserRole returns. The order inside each array is the order of the returned
        /// list, and Separador entries are list items like any other.
        /// </summary>
        [Route("GetMenu", Name = "GetMenu")]
        public IList<MenuModel> GetMenu()
        {
            var role = UserHelpper.FirstUserRole;

            // A null or empty role yields an empty list rather than an error, the same result as
            // an unknown role in the default branch.
            if (string.IsNullOrEmpty(role))
                return new List<MenuModel>();

            // Matching ignores case because of ToLower. For example, the role "FuncionarioFAC"
            // given to users created by FuncionarioController becomes "funcionariofac" and reaches
            // that case below.
            switch (role.ToLower())
            {
                // Administrators get the largest menu: eighteen items, with four Separador entries
                // splitting it into Home, three groups and Inscricao last.
                case "administrador":
                    {
                        return new List<MenuModel>(new MenuModel[]
                        {
                            Entities.Enums.Menu.Home.ToModel(), 
                            Entities.Enums.Menu.Separador.ToModel(),
                            Entities.Enums.Menu.Edital.ToModel(),
                            Entities.Enums.Menu.Documentacao.ToModel(), 
                            Entities.Enums.Menu.Logo.ToModel(),
                            Entities.Enums.Menu.Alteracao.ToModel(), 
                            Entities.Enums.Menu.FormularioTrimestral.ToModel(), 
                            Entities.Enums.Menu.Catalogacao.ToModel(),
                            Entities.Enums.Menu.PrestacaoContas.ToModel(),
                            Entities.Enums.Menu.Separador.ToModel(),
                            Entities.Enums.Menu.Habilitador.ToModel(),
                            Entities.Enums.Menu.Parecerista.ToModel(),
                            Entities.Enums.Menu.Conselheiro.ToModel(),
                            Entities.Enums.Menu.Separador.ToModel(),
                            Entities.Enums.Menu.FuncionarioFENSATOR.ToModel(),
                            Entities.Enums.Menu.Auditoria.ToModel(),
                            Entities.Enums.Menu.Separador.ToModel(),
                            Entities.Enums.Menu.Inscricao.ToModel()
                        });
                    }
                // This list ends with a Separador after Inscricao, so it has six items, three of
                // them dividers.
                case "proponente":
                    {
                        return new List<MenuModel>(new MenuModel[]
                        {
                            Entities.Enums.Menu.Home.ToModel(), 
                            Entities.Enums.Menu.Separador.ToModel(),
                            Entities.Enums.Menu.Proponente.ToModel(),
                            Entities.Enums.Menu.Separador.ToModel(),
                            Entities.Enums.Menu.Inscricao.ToModel(),
                            Entities.Enums.Menu.Separador.ToModel(),
                        });
                    }
                // The three roles fall through to one shared body and get identical three-item
                // menus: Home, a divider and Inscricao.
                case "habilitador":
                case "parecerista":
                case "conselheiro":
                    {
                        return new List<MenuModel>(new MenuModel[]
                        {
                            Entities.Enums.Menu.Home.ToModel(), 
                            Entities.Enums.Menu.Separador.ToModel(),
                            Entities.Enums.Menu.Inscricao.ToModel()
                        });
                    }
                // Staff users get PainelControleFuncionarioFENSATOR instead of the
                // FuncionarioFENSATOR and Auditoria entries that administrators get, plus four of
                // the administrator items.
                case "funcionariofac":
                    {
                        return new List<MenuModel>(new MenuModel[]
                        {
                            Entities.Enums.Menu.Home.ToModel(), 
                            Entities.Enums.Menu.Separador.ToModel(),

                            Entities.Enums.Menu.Inscricao.ToModel(),

                            Entities.Enums.Menu.Separador.ToModel(),
                            Entities.Enums.Menu.PainelControleFuncionarioFENSATOR.ToModel(),

                            Entities.Enums.Menu.Separador.ToModel(),
                            Entities.Enums.Menu.Logo.ToModel(),
                            Entities.Enums.Menu.Alteracao.ToModel(),
                            Entities.Enums.Menu.FormularioTrimestral.ToModel(),
                            Entities.Enums.Menu.Catalogacao.ToModel()
              
                        });
                    }
                // Any other role returns an empty menu, including one that differs from a case
                // label by more than letter case.
                default:
                    {
                        return new List<MenuModel>();
                    }
            }
        }

        [Route("GetRoles", Name = "GetRoles")]
        public IList<RoleModel> GetRoles()
        {
            // A new repository is created on each call, and ToList returns every stored Role with
            // no filter.
            var repo = new EntityRepositoryBase<Role>();
            return Mapper.Map<IList<RoleModel>>(repo.ToList());
        }
    }
}
