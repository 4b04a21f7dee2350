/*
 * Maps Parecerista to fensator.parecerista. It takes the shared person columns and schema from
 * PessoaAvaliadorMap and adds two separate links to registration forms.
 */
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FrameworkWebApi.DataAccess.NH;


namespace FENSATOR.DataAccess.Mappings
{
    /// <summary>
    /// Reviewer table; the shared person columns and the fensator schema come from PessoaAvaliadorMap.
    /// </summary>
    public class PareceristaMap : PessoaAvaliadorMap<Parecerista>
    {
        public PareceristaMap()
        {
            Table("parecerista");

            // The two collections use distinct join tables with identical key column names, so one
            // form can sit in either list, both or neither. Cascade.None writes only join rows.
            HasManyToMany(x => x.FichasInscricaoAvaliacao).Schema("fensator").Table("parecerista_inscricao")
            .ParentKeyColumn("id_parecerista")
            .ChildKeyColumn("id_ficha_inscricao").Cascade.None();

            HasManyToMany(x => x.FichasInscricaoRespostaRecurso).Schema("fensator").Table("parecerista_avaliacao_inscricao")
            .ParentKeyColumn("id_parecerista")
            .ChildKeyColumn("id_ficha_inscricao").Cascade.None();

        }

    }
}
