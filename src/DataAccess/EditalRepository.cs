/*
 * Adds a raw SQL check to the Edital repository that reports whether the reference year has a
 * phase of type 1 open right now.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Models;
using System.Collections.Generic;
using System.Linq;

using FENSATOR.Utilities;


namespace FENSATOR.DataAccess
{
    public class EditalRepository : EntityNHRepository<Edital>
    {
        public bool EmFaseInscricao()
        {
            // Counts phases where the referência year equals the reference year, the phase type is
            // 1 and the database server's GetDate() lies within the inclusive start and end.
            var query = this.Session.CreateSQLQuery(@"Select Count(*) From Cultura.fensator.edital Edt Inner Join Cultura.fensator.fase Fse on Fse.id_edital = Edt.id
                                 Inner Join Cultura.fensator.referencia Ref on Ref.id = Edt.id_referencia where Ref.ano = :ref and Fse.id_tipo_fase = 1
                                 and Fse.data_inicio <= GetDate() and Fse.data_fim >= GetDate()")
                         .SetInt32("ref", UserHelpper.ReferenceYear);

            var retorno = query.List<int?>().FirstOrDefault();
                             
            // A null result fails the int test, so null and zero give false; a count of 2 gives
            // true.
            return retorno is int && retorno > 0 ? true : false;

        }
    }
}
