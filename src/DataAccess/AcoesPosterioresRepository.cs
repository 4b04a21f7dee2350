/*
 * Finds which post-approval actions a user may act on right now. It runs one native SQL query that
 * joins actions, notices, reference years and registration forms, and returns the distinct action
 * ids.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using FrameworkWebApi.DataAccess.NH;
using FENSATOR.Entities.PosAprovacao;
using FENSATOR.Entities;

namespace FENSATOR.DataAccess
{
    public class AcoesPosterioresRepository : EntityRepository<AcoesPosteriores>
    {
        public IList<int> ObterTipoAcoesDisponiveis(int ano, string usuario)

        {
            // An action counts as open from data_inicio through the whole day of data_fim, because
            // one day is added to data_fim before comparing it with the database clock. For
            // example, a data_fim at midnight keeps the action open until midnight of the next
            // day. Only this user's finalized and approved forms in the given reference year
            // qualify.
            var query = Session.CreateSQLQuery(
                @"Select distinct Asp.id_acoes_posteriores From Cultura.Fensator.acoes_posteriores Asp
                                 Inner Join Cultura.Fensator.edital Edt on Asp.id_edital = Edt.id Inner Join Cultura.Fensator.Referencia Ref on Ref.id = Edt.id_referencia
                                 Inner Join Cultura.Fensator.Ficha_Inscricao Fic on Fic.id_edital = Edt.id Where Asp.data_inicio <= GETDATE() and DATEADD(day, 1, Asp.data_fim) >= GETDATE()
                                 and Ref.ano = :ref and Fic.usuario = :usuario and fic.ficha_finalizada = 1 and Fic.aprovado = 1");

            query.SetInt32("ref", ano)
              .SetString("usuario", usuario);

            // Gives an empty list when nothing matches. Because of the distinct clause, an action
            // reached through several of the user's forms appears only once.
            return query.List<int>();
        }
    }
}
