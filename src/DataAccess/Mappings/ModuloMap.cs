/*
 * Maps a Modulo to fensator.modulo with a description, an approved-project count and a value. Its
 * id_modalidade key is written by ModalidadeMap's one-to-many mapping, not here.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;


namespace FENSATOR.DataAccess.Mappings
{
    public class ModuloMap : EntityMap<Modulo>
    {
        public ModuloMap()
        {
            Schema("fensator");
            Table("modulo");
            Map(x => x.Descricao, "descricao");
            Map(x => x.QtdDeProjetosAprovados, "qtd_de_projetos_aprovados");
            Map(x => x.Valor, "valor");
        }
    }
}
