/*
 * Builds the segments of the current reference year from raw SQL rather than loading mapped
 * entities. Each row becomes a Segmento ordered by id.
 */
using FENSATOR.Entities.Inscricao;
using FENSATOR.Utilities;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;
using System.Collections.Generic;
using System.Linq;

namespace FENSATOR.DataAccess
{
    public class SegmentoRepository : EntityNHRepository<Segmento>
    {
        public IList<Segmento> CustomGetSegmentos()
        {
            var refAno = UserHelpper.ReferenceYear;
            // The tables are named with three parts, Cultura.Fensator.*, unlike the two-part names
            // in the other repositories.
            var sqlQuery = Session.CreateSQLQuery(
                @"Select Seg.id, Seg.descricao, Ref.id as id_referencia, Seg.segmento_proprio_ficha
                                 From Cultura.Fensator.Segmento Seg Inner Join Cultura.Fensator.Referencia Ref on Ref.id = Seg.id_referencia Where Ref.ano = :ref
                                 Order By Seg.id")
                .SetInt32("ref", refAno);

            var result = sqlQuery.List<object[]>().ToList();
            var lista = new List<Segmento>();

            foreach (object[] objects in result)
            {
                // Referencia is built here with Status.Ativo and the filtered year instead of
                // being read. An unboxing cast throws if segmento_proprio_ficha is NULL.
                lista.Add(new Segmento
                {
                    Id = (int)objects[0],
                    Descricao = (string)objects[1],
                    Referencia = new Reference { Id = (int)objects[2], Status = Status.Ativo, Year = refAno },
                    SegmentoProprioFicha = (bool)objects[3]
                });
            }

            return lista;
        }
    }
}
