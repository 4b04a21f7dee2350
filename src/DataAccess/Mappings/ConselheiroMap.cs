/*
 * Maps Conselheiro onto fensator.conselheiro. Its personal and login fields are stored as plain
 * columns. It also has two many-to-many links to fichas de inscrição, each kept in its own join
 * table.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings
{
    public class ConselheiroMap : EntityNHMap<Conselheiro>
    {
        public ConselheiroMap()
        {
            Schema("fensator");
            Table("conselheiro");

            Map(x => x.NomeCompleto, "nome_completo");
            Map(x => x.DataNascimento, "data_de_nascimento");
            Map(x => x.Cpf, "cpf");
            Map(x => x.Email, "email");
            Map(x => x.Telefone, "telefone");
            Map(x => x.Usuario, "usuario");
            Map(x => x.Status, "status");

            //Relacionamentos das fichas de inscrição que o conselheiro poderá avaliar
            HasManyToMany(x => x.FichasInscricaoAvaliacao)
                .Schema("fensator")
                .Table("conselheiro_inscricao")
                .ParentKeyColumn("id_conselheiro")
                .ChildKeyColumn("id_ficha_inscricao")
                .Cascade.None();

            // The second link set lives in conselheiro_avaliacao_inscricao. It uses the same key
            // column names as the first, so only the table name tells the two sets apart. With
            // Cascade.None, saving a Conselheiro writes its link rows but never saves or deletes
            // the fichas themselves.
            HasManyToMany(x => x.FichasInscricaoRespostaRecurso)
                .Schema("fensator")
                .Table("conselheiro_avaliacao_inscricao")
                .ParentKeyColumn("id_conselheiro")
                .ChildKeyColumn("id_ficha_inscricao")
                .Cascade.None();

        }
    }
}
