/*
 * Maps Logo to the logo table on top of the FileMap columns. It adds Avaliado, Aceito,
 * MotivoRecusa and Titulo, and links each logo to any number of FichaInscricao rows through
 * logo_ficha.
 */
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess.NH;

namespace FENSATOR.DataAccess.Mappings.PosAprovacao
{
    public class LogoMap : FileMap<Logo>
    {
        public LogoMap()
        {
            Schema("fensator");
            Table("logo");

            Map(x => x.Avaliado, "avaliado");
            Map(x => x.Aceito, "aceito");
            Map(x => x.MotivoRecusa, "motivo_recusa");
            Map(x => x.Titulo, "titulo");

            // Editing this set changes only logo_ficha rows; the FichaInscricao rows are never
            // cascaded.
            HasManyToMany<FichaInscricao>(x => x.FichasVinculadas)
                .Schema("fensator")
                .Table("logo_ficha")
                .ParentKeyColumn("id_logo")
                .ChildKeyColumn("id_ficha_inscricao").Cascade.None();
        }
    }
}
