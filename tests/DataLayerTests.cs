/*
 * Data-layer tests that run the repositories in process against PostgreSQL, without HTTP. The
 * constructor puts an "auditor" principal on the thread; the save stamps that name on the call as
 * its last editor, and the first test checks for it. Helpers build calls tied to the active
 * reference year, with phases whose type and roles are loaded from the database by id. One test
 * saves a call with its children and reloads it. The other checks that the given native SQL
 * queries return the expected rows for segments, calls in inscription and post-approval actions.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using FENSATOR.DataAccess;
using FENSATOR.Entities;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Entities.PosAprovacao;
using FrameworkWebApi.DataAccess.NH;
using FrameworkWebApi.Entities;
using Xunit;

namespace Fensator.Tests
{
    /// <summary>The repositories and the given native SQL against PostgreSQL, in process.</summary>
    public class DataLayerTests
    {
        /// <summary>
        /// Built once per test run and put into descriptions and user names, so the rows from this
        /// run can be told apart.
        /// </summary>
        static readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public DataLayerTests()
        {
            // The claim type "unique_name" carries the name that the save stamps on the record.
            Thread.CurrentPrincipal = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim("unique_name", "auditor") }, "test"));
        }

        /// <summary>
        /// First throws if no reference year is active.
        /// </summary>
        static Reference Year() => new EntityRepository<Reference>().First(x => x.Status == Status.Ativo);

        static Edital NewEdital(params Fase[] fases)
        {
            // A Guid is added to the shared tag because one test may create several calls.
            var edital = new Edital { Descricao = "Edital " + Tag + Guid.NewGuid(), Referencia = Year(), MediaParaAprovacao = 7 };
            foreach (var fase in fases) edital.Fases.Add(fase);
            return edital;
        }

        static Fase Phase(int tipo, DateTime inicio, DateTime fim) => new Fase
        {
            Descricao = "Fase " + tipo, DataInicio = inicio, DataFim = fim,
            Tipo = new EntityRepository<TipoFase>().First(x => x.Id == tipo),
            Roles = new EntityRepository<Role>().Where(x => x.Id == 2).ToList()
        };

        [Fact]
        public void EditalWithChildrenIsSavedStampedAndReloaded()
        {
            // Two phases that do not overlap: days 0 to 5 and days 6 to 9.
            var edital = NewEdital(Phase(1, DateTime.Today, DateTime.Today.AddDays(5)), Phase(2, DateTime.Today.AddDays(6), DateTime.Today.AddDays(9)));
            edital.Modalidades.Add(new Modalidade { Descricao = "Música", Modulos = { new Modulo { Descricao = "I", QtdDeProjetosAprovados = 2, Valor = 1000 } } });
            new EntityNHRepository<Edital>().Save(edital);

            var loaded = new EntityNHRepository<Edital>().Get(edital.Id);
            // The phases are sorted by start date, so the test does not depend on the order in
            // which they were loaded.
            Assert.Equal(new[] { "Fase 1", "Fase 2" }, loaded.Fases.OrderBy(x => x.DataInicio).Select(x => x.Descricao));
            Assert.Equal("Proponente", loaded.Fases[0].Roles.Single().Descricao);
            Assert.Equal(1000, loaded.Modalidades.Single().Modulos.Single().Valor);
            Assert.Equal("auditor", loaded.UsuarioDaUltimaAlteracao);
            // The creation stamp must be recent, here within five minutes of now.
            Assert.True((DateTime.Now - loaded.DataDeCriacao).TotalMinutes < 5);
        }

        [Fact]
        public void NativeSqlRunsUnchanged()
        {
            var segmento = new Segmento { Descricao = "Segmento " + Tag, Referencia = Year(), SegmentoProprioFicha = true };
            new SegmentoRepository().Save(segmento);
            // The custom query must map both the description and the boolean column.
            var found = new SegmentoRepository().CustomGetSegmentos().Single(x => x.Id == segmento.Id);
            Assert.Equal(segmento.Descricao, found.Descricao);
            Assert.True(found.SegmentoProprioFicha);

            // Three-part names and GETDATE(): a call whose inscription phase spans now.
            new EntityNHRepository<Edital>().Save(NewEdital(Phase(1, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1))));
            Assert.True(new EditalRepository().EmFaseInscricao());

            // DATEADD(day, 1, data_fim) keeps the last day open; ficha_finalizada = 1 on a boolean.
            var edital = NewEdital();
            // The action of type 2 ends today and that of type 3 ended yesterday, so only type 2
            // is still open.
            foreach (var (tipo, fim) in new[] { (2, DateTime.Today), (3, DateTime.Today.AddDays(-1)) })
                edital.AcoesPosteriores.Add(new AcoesPosteriores { DataInicio = DateTime.Today.AddDays(-10), DataFim = fim, Tipo = new EntityRepository<TipoAcoesPosteriores>().First(x => x.Id == tipo) });
            new EntityNHRepository<Edital>().Save(edital);
            var usuario = "aprovado" + Tag;
            // The query needs a finalized and approved form of the user on that call.
            new EntityNHRepository<FichaInscricao>().Save(new FichaInscricao { Titulo = "Projeto", Edital = edital, Usuario = usuario, FichaFinalizada = true, Aprovado = 1 });
            Assert.Equal(new[] { 2 }, new AcoesPosterioresRepository().ObterTipoAcoesDisponiveis(Year().Year, usuario));
            // Another user without an approved form gets no actions.
            Assert.Empty(new AcoesPosterioresRepository().ObterTipoAcoesDisponiveis(Year().Year, "outro" + Tag));
        }
    }
}
