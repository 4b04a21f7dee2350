/*
 * Loads the naturezas linked to the reference year from UserHelpper with raw SQL, ordered by id.
 * Each row becomes a Natureza whose Referencia is built in memory rather than loaded as an entity.
 */
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Utilities;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;
using System.Collections.Generic;
using System.Linq;

namespace FENSATOR.DataAccess
{
    public class NaturezaRepository : EntityNHRepository<Natureza>
    {
        public IList<Natureza> CustomGetNaturezas()
        {
            // Reading the year once keeps the SQL filter and the Year set on each Referencia the
            // same.
            var referencia = UserHelpper.ReferenceYear;

            // The table names carry the Cultura database prefix as well as the Fensator schema.
            // Rows are sorted by Nat.id, so the returned list follows that order. With no matching
            // rows the list is empty, not null.
            var result = Session.CreateSQLQuery(
                "Select Nat.id, Nat.descricao, Nat.formacao, Ref.id as id_referencia " +
                "From Cultura.Fensator.Natureza Nat Inner Join Cultura.Fensator.Referencia Ref on Ref.id = Nat.id_referencia " +
                "Where Ref.ano = :ref Order By Nat.id").SetInt32("ref", referencia);
            var lista = result.List<object[]>().ToList();
            var naturezas = new List<Natureza>();

            foreach (var item in lista)
            {
                // Formacao must come back as a bit column for the (bool) cast to work. The
                // Reference takes only its Id from the row. Status is set to Ativo and Year to the
                // query year, whatever the stored referencia row contains.
                naturezas.Add(new Natureza
                {
                    Id = (int)item[0],
                    Descricao = (string)item[1],
                    Formacao = (bool)item[2],
                    Referencia =  new Reference { Id = (int) item[3], Status = Status.Ativo, Year = referencia }
                });
            }

            return naturezas;
        }
    }
}
