/*
 * Maps EscolaridadeSituacao to fensator.escolaridade_situacao with only a description column. Rows
 * are referenced by id_escolaridade_situacao and never cascaded.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class EscolaridadeSituacaoMap : EntityMap<EscolaridadeSituacao>
    {
        public EscolaridadeSituacaoMap()
        {
            Schema("fensator");
            Table("escolaridade_situacao");

            Map(x => x.Descricao, "descricao");
        }
    }
}
