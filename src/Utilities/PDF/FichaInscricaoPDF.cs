/*
 * Renders one FichaInscricao as an A4 PDF in memory with iTextSharp and returns its bytes.
 * GerarPDF opens a Document over a MemoryStream, writes a two-logo row and the HeadPDF header,
 * then calls the seven Adicionar* section writers in a fixed order. Each writer appends single- or
 * multi-column PdfPTables to the same Document, which is passed by ref. The aba argument narrows
 * the output: when it is null or empty every section runs; otherwise each writer returns early
 * unless aba matches its own key, ignoring case, and the logos and header print either way.
 * Missing values appear as a bold "[NÃO INFORMADO]" through the ObterCelulaTopicos and
 * AdicionarTopico helpers.
 */
using FENSATOR.Entities.Common;
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models.ReferenciaConfiguracoes;
using FENSATOR.Utilities;
using FrameworkWebApi.Utilities;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ITextFunctionalLib.Helppers.Phrases;
using ITextFunctionalLib.Helppers.Tables;
using ITextFunctionalLib.InputParams;
using ITextFunctionalLib.Kinds;
using ITextFunctionalLib.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FENSATOR.Utilities.PDF
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing is kept between calls and each GerarPDF
    /// call builds its own Document and stream.
    /// </summary>
    public class FichaInscricaoPDF
    {
        /// <summary>
        /// aba selects one section by key: "identificacao", "metas", "fichatecnica", "divulgacao",
        /// "orcamento", "anexos" or "formacao". Any other non-empty value matches no writer, so the
        /// result holds only the logos and the header. An exception from any section reaches the
        /// caller after the document has been closed.
        /// </summary>
        public static byte[] GerarPDF(FichaInscricao fichaInscricao, ReferenciaConfigModel configuracoes, string aba = "")
        {
            // Page margins are in points: 5 on the left and right, 30 at the top and 40 at the
            // bottom. Every section table is laid out in the width left between the two 5-point
            // side margins.
            Document document = new Document(PageSize.A4, 5, 5, 30, 40);
            try
            {
                // The writer sends its PDF output into this buffer. The bytes are complete only
                // after document.Close has run, which is why ToArray is called after Close.
                MemoryStream memory = new MemoryStream();
                // Binds the writer to the document before Open, so everything added afterwards is
                // written into the memory buffer.
                PdfWriter.GetInstance(document, memory);
                document.Open();

                // Registers the operating system's font directories with FontFactory, so fonts
                // requested by name can be resolved while the sections render.
                FontFactory.RegisterDirectories();

                // This two-column borderless row holds the logos. PdfPTable fills cells from left
                // to right, so the first image lands in the left cell and the second in the right
                // cell.
                PdfPTable pdfTable = new PdfPTable(2);

                Image image;

                image = Image.GetInstance(ConstantsPDF.LogoCultura);
                // ScaleToFit keeps the aspect ratio and scales the image to fit a 120×100 box. For
                // example, a 240×100 image is scaled by min(120/240, 100/100) = 0.5 and becomes
                // 120×50.
                image.ScaleToFit(120, 100);
                image.Alignment = Element.ALIGN_LEFT;
                TableHelpper.AddImageBorderLess(pdfTable, image);

                image = Image.GetInstance(ConstantsPDF.LogoSeduce);
                // The same fitting rule applies to the second logo, with a 250×230 box.
                image.ScaleToFit(250, 230);
                image.Alignment = Element.ALIGN_RIGHT;
                TableHelpper.AddImageBorderLess(pdfTable, image);

                document.Add(pdfTable);

                // The header is written before any section and is not checked against aba.
                HeadPDF.Generate(ref document, fichaInscricao);

                // The order of these calls fixes the order of the sections in the PDF. All seven
                // writers are called on every run, and each one decides for itself from aba
                // whether to write anything.
                AdicionarIdentificacao(ref document, fichaInscricao, configuracoes, aba);

                AdicionarMetas(ref document, fichaInscricao, configuracoes, aba);

                AdicionarFichaTecnica(ref document, fichaInscricao, configuracoes, aba);

                AdicionarDivulgacao(ref document, fichaInscricao, configuracoes, aba);

                AdicionarOrcamento(ref document, fichaInscricao, configuracoes, aba);

                AdicionarAnexos(ref document, fichaInscricao, configuracoes, aba);

                AdicionarFormacao(ref document, fichaInscricao, configuracoes, aba);

                // Close finishes the PDF structure and flushes the writer. MemoryStream.ToArray
                // still works on a closed stream, so the bytes can be read afterwards.
                document.Close();

                // The finished bytes go through the AddPagination extension, and its result is
                // what the method returns.
                return memory.ToArray().AddPagination();
            }
            catch (Exception)
            {
                // On failure the document is closed before the exception is rethrown with a bare
                // throw, which keeps the original stack trace.
                document.Close();

                throw;
            }
        }

        /// <summary>
        /// Writes the identification section: the intellectual-ownership answers, the cultural
        /// segments and proposal natures, and then the free-text topics enabled in the
        /// configuration. It runs when aba is empty or equals "identificacao", ignoring case.
        /// </summary>
        private static void AdicionarIdentificacao(ref Document doc, FichaInscricao fichaInscricao, ReferenciaConfigModel configuracoes, string aba = "")
        {
            // Every writer shares this section filter. A null or empty aba prints everything, and
            // ToLower lets "Identificacao" match as well.
            if (!string.IsNullOrEmpty(aba) && !aba.ToLower().Equals("identificacao"))
                return;

            // A centered title row comes first, then the yes/no answer. The flag is passed
            // together with "SIM" and "NÃO" as the two strings to be formatted into {0}.
            doc.Add(TableHelpper.AddText(Utils.NewTable(1), new Content() { Text = "PROPRIETÁRIO INTELECTUAL DO PROJETO", Alignment = Element.ALIGN_CENTER })
                .AddTextWhenFormated(new Content() { Text = "Proponente é o proprietário intelectual do projeto?: {0}" }, fichaInscricao.ProponenteProprietarioIntelectualProjeto, "SIM", "NÃO"));

            // The owner details apply only when the proponent is not the intellectual owner.
            if (!fichaInscricao.ProponenteProprietarioIntelectualProjeto)
            {
                // HasValue && Value means a null answer is passed as false, the same as an
                // explicit no.
                doc.Add(TableHelpper.AddTextFormated(Utils.NewTable(1), new Content() { Text = "Nome proprietário intelectual: {0}" }, fichaInscricao.NomeProprietarioIntelectualProjeto)
                .AddTextWhenFormated(new Content() { Text = "Proprietário intelectual é funcionário público do estado de Goiás?: {0}" }, fichaInscricao.ProprietarioIntelecutalFuncionarioPublico.HasValue && fichaInscricao.ProprietarioIntelecutalFuncionarioPublico.Value, "SIM", "NÃO"));

                // The declaration line needs an explicit false. A null answer is passed as false
                // in the line above but still skips this one, so the two checks treat null
                // differently.
                if (fichaInscricao.ProprietarioIntelecutalFuncionarioPublico.HasValue && !fichaInscricao.ProprietarioIntelecutalFuncionarioPublico.Value)
                {
                    doc.Add(TableHelpper.AddTextFormated(Utils.NewTable(1), new Content() { Text = "Declaração de não funcionário público: {0}" }, fichaInscricao.DeclaracaoProprietarioIntelectual.NomeCompletoComTamanho()));
                }

                // As above, a null answer is passed as false.
                doc.Add(TableHelpper.AddTextWhenFormated(Utils.NewTable(1), new Content() { Text = "Proprietário intelectual participa de outro projeto inscrito?: {0}" }, fichaInscricao.ProprietarioIntelectualParticipaOutrosProjetos.HasValue && fichaInscricao.ProprietarioIntelectualParticipaOutrosProjetos.Value, "SIM", "NÃO"));

                // The other projects are listed only for an explicit true. They are indented 20
                // points on the left and justified.
                if (fichaInscricao.ProprietarioIntelectualParticipaOutrosProjetos.HasValue && fichaInscricao.ProprietarioIntelectualParticipaOutrosProjetos.Value)
                {
                    doc.Add(TableHelpper.AddText(Utils.NewTable(1), new Content() { Text = "Projeto(s):" }).AddText(new Content() { Text = fichaInscricao.ProprietarioIntelectualProjetosParticipantes, Alignment = Element.ALIGN_JUSTIFIED_ALL, Padding = new Padding() { Left = 20 } }));
                }
            }

            // A blank line comes first, then the segment heading.
            doc.Add(TableHelpper.AddBlankLine(Utils.NewTable(1), 1).AddText(new Content() { Text = "- SEGMENTO CULTURAL" }));

            // All segments go into this single-column table. The table is added to the document
            // only after the loop, together with the natureza heading.
            var tableSegmentos = Utils.NewTable(1);

            // Segments are sorted by Descricao, so the PDF lists them alphabetically whatever
            // their stored order.
            foreach (var segmento in fichaInscricao.Segmentos.OrderBy(x => x.Descricao))
            {
                // The principal segment is matched by Id, not by reference. When SegmentoPrincipal
                // is null, no segment is marked.
                var principal = fichaInscricao.SegmentoPrincipal != null && segmento.Id == fichaInscricao.SegmentoPrincipal.Id;

                // The predominant segment gets the " (predominante)" suffix and the bold font. For
                // example, Descricao "Música" as the principal renders as "- Música
                // (predominante)".
                tableSegmentos.AddTextFormated(new Content() { Text = "- {0}" + (principal ? " (predominante)" : string.Empty), Font = principal ? Fonts.Bold : Fonts.Normal }, segmento.Descricao);

                // A segment flagged SegmentoProprioFicha is followed, on the next row, by the
                // ficha's own free text from SegmentoUnicoFicha.
                if (segmento.SegmentoProprioFicha)
                {
                    tableSegmentos.AddText(new Content() { Text = fichaInscricao.SegmentoUnicoFicha });
                }
            }

            // After a blank line, the natureza heading is appended to the segment table, so both
            // go into the document in one Add.
            doc.Add(tableSegmentos.AddBlankLine(1).AddText(new Content() { Text = "- NATUREZA DA PROPOSTA" }));

            var tableNaturezas = Utils.NewTable(1);

            // Naturezas follow the same rules as segments: alphabetical by Descricao, with the
            // principal matched by Id and shown bold with the suffix. Naturezas carry no extra
            // free text.
            foreach (var natureza in fichaInscricao.Naturezas.OrderBy(x => x.Descricao))
            {
                var principal = fichaInscricao.NaturezaPrincipal != null && natureza.Id == fichaInscricao.NaturezaPrincipal.Id;

                tableNaturezas.AddTextFormated(new Content() { Text = "- {0}" + (principal ? " (predominante)" : string.Empty), Font = principal ? Fonts.Bold : Fonts.Normal }, natureza.Descricao);
            }

            doc.Add(tableNaturezas.AddBlankLine(1));

            // Each TextoLivre flag decides whether its topic prints at all. The resumo and the
            // descrição are written directly with AddText and get no placeholder. The later topics
            // go through AdicionarTopico, which substitutes the placeholder for empty text.
            if (configuracoes.TextoLivre.UsarResumoProjeto)
            {
                // The text is justified and followed by two blank lines that separate it from the
                // next topic.
                doc.Add(TableHelpper.AddText(Utils.NewTable(1), new Content() { Text = "- RESUMO DO PROJETO" }).AddText(new Content() { Text = fichaInscricao.ResumoProjeto, Alignment = Element.ALIGN_JUSTIFIED_ALL, HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED }).AddBlankLine(1).AddBlankLine(1));
            }

            if (configuracoes.TextoLivre.UsarDescricaoProjeto)
            {
                doc.Add(TableHelpper.AddText(Utils.NewTable(1), new Content() { Text = "- DESCRIÇÃO DO PROJETO" }).AddText(new Content() { Text = fichaInscricao.DescricaoProjeto, HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED }).AddBlankLine(1).AddBlankLine(1));
            }

            if (configuracoes.TextoLivre.UsarObjetivoProjeto)
            {
                // AdicionarTopico prints the title and then the text, or the bold placeholder when
                // the text is null or empty.
                AdicionarTopico("- OBJETIVOS DO PROJETO", fichaInscricao.ObjetivoProjeto, ref doc);
            }

            if (configuracoes.TextoLivre.UsarJustificativaProjeto)
            {
                AdicionarTopico("- JUSTIFICATIVAS", fichaInscricao.JustificativaProjeto, ref doc);
            }

            if (configuracoes.TextoLivre.UsarAcessibilidadeProjeto)
            {
                AdicionarTopico("- ACESSIBILIDADE", fichaInscricao.AcessibilidadeProjeto, ref doc);
            }

            if (configuracoes.TextoLivre.UsarDemocratizacaoProjeto)
            {
                AdicionarTopico("- DEMOCRATIZAÇÃO", fichaInscricao.DemocratizacaoProjeto, ref doc);
            }

            if (configuracoes.TextoLivre.UsarDesdobramentoProjeto)
            {
                AdicionarTopico("- DESDOBRAMENTO E GERENCIAMENTO DA PROPOSTA", fichaInscricao.DesdobramentoProjeto, ref doc);
            }

            // No configuration flag guards this topic, so the additional observations print
            // whenever this section runs, with the placeholder when the text is empty.
            AdicionarTopico("- OBSERVAÇÕES ADICIONAIS", fichaInscricao.ObservacoesAdicionais, ref doc);
        }
        /// <summary>
        /// Writes, in this order: the goals, audience notes, activities, project duration,
        /// management plan, distribution and sales summary, sales locations and revenue estimate.
        /// It runs when aba is empty or equals "metas".
        /// </summary>
        private static void AdicionarMetas(ref Document doc, FichaInscricao fichaInscricao, ReferenciaConfigModel configuracoes, string aba = "")
        {
            if (!string.IsNullOrEmpty(aba) && !aba.ToLower().Equals("metas"))
                return;
            // These are relative column widths for SetWidths, and each array's length must equal
            // its table's column count. The six values here sum to 124, so "Atividade ou produto"
            // takes 25/124 ≈ 20% of the width and "Quantidade" 12/124 ≈ 10%.
            int[] gridPrincipaisMetas = new int[] { 25, 12, 25, 25, 25, 12 };
            // The four values sum to 94: the description column gets 50/94 ≈ 53%, and each date
            // column gets 12/94 ≈ 13%.
            int[] gridAtividadesEstrategias = new int[] { 20, 50, 12, 12 };
            // Used by the two-column revenue table, which is split 75/100 and 25/100 of its width.
            int[] gridEstimativaReceita = new int[] { 75, 25 };



            doc.Add(TableHelpper.AddText(Utils.NewTable(1), new Content() { Text = "- PRINCIPAIS METAS A ATINGIR", HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED, Padding = new Padding() { Botton = 5 } }));
            // DefineGridHeaderColumns puts the header row first. Each data row must then add
            // exactly six cells, or later cells shift into the wrong columns.
            var pdfTable = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(6), null, "Atividade ou produto", "Quantidade", "Data/Período", "Município / UF", "Espaço cultural / Instituição / Logradouro", "Estimativa de público");

            // PrincipaisMetasProjeto is enumerated without a null check, so a null list throws
            // NullReferenceException. An empty list leaves only the header row.
            foreach (var x in fichaInscricao.PrincipaisMetasProjeto)
            {
                // Quantities use "{0:0.##}", which gives at most two decimals, drops trailing
                // zeros and uses the current culture's separator: 3 → "3", 2.5 → "2.5" (or "2,5"
                // under pt-BR), 1.236 → "1.24". Both dates are read with .Value, so a goal without
                // DataInicio or DataFim throws InvalidOperationException, which GerarPDF rethrows
                // after closing.
                pdfTable.AddCells(
                new PdfPCell(new Paragraph(x.AtividadeProduto, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_LEFT, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                new PdfPCell(new Paragraph(string.Format("{0:0.##}", x.Quantidade), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                new PdfPCell(new Paragraph(string.Concat(x.DataInicio.Value.ToShortDateString(), " à ", x.DataFim.Value.ToShortDateString()), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                new PdfPCell(new Paragraph(string.Concat(x.MunicipioRealizacao, " / ", x.UfRealizacao), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                new PdfPCell(new Paragraph(x.EspacoCulturalRealizacao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                new PdfPCell(new Paragraph(string.Format("{0:0.##}", x.EstimativaPublico), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                );
            }

            // The widths must be set before doc.Add, because the table is laid out when it is
            // added.
            pdfTable.SetWidths(gridPrincipaisMetas);

            doc.Add(pdfTable);

            // This one table holds two blank lines, the audience heading, and then either the
            // audience text or the placeholder when the text is blank or whitespace. Two more
            // blank lines follow, then the activities heading, so that heading prints just above
            // the activity grid below.
            doc.Add(TableHelpper.AddText(
                TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1),
                new Content() { Text = "- INFORMAÇÕES ADICIONAIS SOBRE PÚBLICO" })
                .AddCellWhen(string.IsNullOrWhiteSpace(fichaInscricao.InformacoesAdicionaisPublico), ObterCelulaTopicos(null, null), new PdfPCell(new Paragraph(fichaInscricao.InformacoesAdicionaisPublico, Fonts.Normal)) { Border = 0, HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED }).AddBlankLine(1).AddBlankLine(1)
                .PushCell(ObterCelulaTopicos("- DESCRIÇÃO DAS ATIVIDADES E ESTRATÉGIAS DE AÇÃO")));

            // The four columns match gridAtividadesEstrategias: each activity adds its type,
            // description, start date and end date.
            pdfTable = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(4), null, "Tipo", "Descrição das Atividades", "Início", "Fim");

            foreach (var x in fichaInscricao.AtividadesEstrategiasDeAcao)
            {
                // Each activity needs a non-null Tipo, because Tipo.Descricao is read here. As
                // with the goals, both dates are read with .Value, so a missing date throws
                // InvalidOperationException.
                pdfTable.AddCells(
                    new PdfPCell(new Paragraph(x.Tipo.Descricao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(x.DescricaoAtividade, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_LEFT, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(x.DataInicio.Value.ToShortDateString(), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(x.DataFim.Value.ToShortDateString(), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                );
            }

            pdfTable.SetWidths(gridAtividadesEstrategias);

            doc.Add(pdfTable);

            // The duration prints only when both DataInicio and DataFim are set; if either is
            // missing, the bold "[NÃO INFORMADO]" cell prints instead. GetValueOrDefault is used
            // because both candidate cells are built before the choice is made. This table then
            // continues with the management plan and the heading for the distribution table.
            doc.Add(TableHelpper.PushCell(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1), ObterCelulaTopicos("- DURAÇÃO DO PROJETO"))
            .AddCellWhen(fichaInscricao.DataInicio.HasValue && fichaInscricao.DataFim.HasValue, new PdfPCell(new Paragraph(string.Format("Data de Início: {0} - Data fim: {1}", fichaInscricao.DataInicio.GetValueOrDefault().ToShortDateString(), fichaInscricao.DataFim.GetValueOrDefault().ToShortDateString()), Fonts.Normal) { Alignment = Element.ALIGN_CENTER }) { Border = 0 }, new PdfPCell(new Paragraph("[NÃO INFORMADO]", Fonts.Bold)) { PaddingBottom = 5, Border = 0 }).AddBlankLine(1).AddBlankLine(1)
            .PushCell(ObterCelulaTopicos("- PLANO DE GERENCIAMENTO DA PROPOSTA CULTURAL"))
            .AddCellWhen(string.IsNullOrWhiteSpace(fichaInscricao.PlanoGerenciamento), ObterCelulaTopicos(null, null), new PdfPCell(new Paragraph(fichaInscricao.PlanoGerenciamento, Fonts.Normal) { Alignment = Element.ALIGN_JUSTIFIED }) { HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED, Border = 0 }).AddBlankLine(1).AddBlankLine(1)
            .PushCell(ObterCelulaTopicos("- QUADRO RESUMO DE DISTRIBUIÇÃO / COMERCIALIZAÇÃO DE PRODUTOS CULTURAIS")));
            // A null list and an empty list both get the placeholder row instead of a table.
            if (fichaInscricao.QuadroResumoDistribuicaoComercializacao != null && fichaInscricao.QuadroResumoDistribuicaoComercializacao.Count > 0)
            {
                // There are nine columns and no SetWidths call here. The two
                // "Normal"/"Meia-entrada" pairs are the quantities available for sale (columns 4
                // and 5) and the estimated revenue (columns 8 and 9), following the order of the
                // cells below.
                pdfTable = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(9), null, "Nome do Evento/Produto", "SEDUCE", "Outros", "Normal", "Meia-entrada", "Total", "Valor unitário", "Normal", "Meia-entrada");

                foreach (var x in fichaInscricao.QuadroResumoDistribuicaoComercializacao)
                {
                    // Counts use "{0:0.##}" in the current culture. Money uses "{0:C}" with pt-BR
                    // whatever the server culture, so 1234.5 renders as "R$ 1.234,50".
                    pdfTable.AddCells(
                        new PdfPCell(new Paragraph(x.Descricao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_LEFT },
                        new PdfPCell(new Paragraph(string.Format("{0:0.##}", x.QuantidadeDistribuidaGratuitaSeduce), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                        new PdfPCell(new Paragraph(string.Format("{0:0.##}", x.QuantidadeDistribuidaGratuitaOutros), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                        new PdfPCell(new Paragraph(string.Format("{0:0.##}", x.QuantidadeDisponivelVendaNormal), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                        new PdfPCell(new Paragraph(string.Format("{0:0.##}", x.QuantidadeDisponivelVendaMeia), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                        new PdfPCell(new Paragraph(string.Format("{0:0.##}", x.Total), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                        new PdfPCell(new Paragraph(string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", x.ValorUnitario), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                        new PdfPCell(new Paragraph(string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", x.ReceitaEstimadaVendaNormal), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                        new PdfPCell(new Paragraph(string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", x.ReceitaEstimadaVendaMeia), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                    );
                }

                doc.Add(pdfTable);
            }
            else
            {
                doc.Add(TableHelpper.PushCell(Utils.NewTable(1), ObterCelulaTopicos(null, null)));
            }

            // For sales locations, the text prints when it is non-blank, otherwise the
            // placeholder. The revenue-estimate heading is appended to the same table.
            doc.Add(
                TableHelpper.AddText(
                    TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1),
                    new Content() { Text = "LOCAIS DE VENDA OU DISTRIBUIÇÃO DOS PRODUTOS CULTURAIS PRODUZIDOS" })
                .AddCellWhen(string.IsNullOrWhiteSpace(fichaInscricao.LocalVendaDistribuicaoProdutosProduzidos), ObterCelulaTopicos(null, null), new PdfPCell(new Paragraph(fichaInscricao.LocalVendaDistribuicaoProdutosProduzidos, Fonts.Normal)) { Border = 0, HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED }).AddBlankLine(1).AddBlankLine(1)
                .AddText(new Content() { Text = "- ESTIMATIVA DE RECEITA" }));

            // A null or empty estimate list prints only the placeholder.
            if (fichaInscricao.EstimativaReceita != null && fichaInscricao.EstimativaReceita.Count > 0)
            {
                pdfTable = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(2), null, "Nome do evento / Produto", "Total");

                foreach (var x in fichaInscricao.EstimativaReceita)
                {
                    // Produto is formatted through "{0}", so a null product becomes an empty cell
                    // instead of an error.
                    pdfTable.AddCells(
                    new PdfPCell(new Paragraph(string.Format("{0}", x.Produto), Fonts.Normal10)) { VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", x.Valor), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                    );
                }

                pdfTable.SetWidths(gridEstimativaReceita);

                doc.Add(pdfTable);
            }
            else
            {
                doc.Add(TableHelpper.PushCell(Utils.NewTable(1), ObterCelulaTopicos(null, null)));
            }
        }
        /// <summary>
        /// Writes the team credits and then the guest credits. Each is a four-column grid: name,
        /// role, CV file and acceptance letter. It runs when aba is empty or equals "fichatecnica".
        /// </summary>
        private static void AdicionarFichaTecnica(ref Document doc, FichaInscricao fichaInscricao, ReferenciaConfigModel configuracoes, string aba = "")
        {
            if (!string.IsNullOrEmpty(aba) && !aba.ToLower().Equals("fichatecnica"))
                return;

            doc.Add(
                TableHelpper.PushCell(
                    TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1),
                    ObterCelulaTopicos("- FICHA TÉCNICA EQUIPE")));

            var pdfTable = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(4), null, "Nome completo", "Função", "Currículo", "Carta de aceite");

            // FichaTecnicaEquipe has no null check, and an empty team leaves only the header row.
            // The guest list below falls back to a placeholder instead.
            foreach (var x in fichaInscricao.FichaTecnicaEquipe)
            {
                // The two file columns show NomeCompletoComTamanho for the attached CV and the
                // acceptance letter.
                pdfTable.AddCells(
                    new PdfPCell(new Paragraph(x.Nome, Fonts.Normal10)) { VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(x.Funcao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(x.Curriculo.NomeCompletoComTamanho(), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(x.CartaAceite.NomeCompletoComTamanho(), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                );
            }

            doc.Add(pdfTable);

            doc.Add(
                TableHelpper.PushCell(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1),
                ObterCelulaTopicos("- FICHA TÉCNICA CONVIDADOS")));

            // A null or empty guest list prints the placeholder instead of a table.
            if (fichaInscricao.FichaTecnicaConvidados != null && fichaInscricao.FichaTecnicaConvidados.Count > 0)
            {
                pdfTable = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(4), null, "Nome completo", "Função", "Currículo", "Carta de aceite");

                foreach (var x in fichaInscricao.FichaTecnicaConvidados)
                {
                    pdfTable.AddCells(
                        new PdfPCell(new Paragraph(x.Nome, Fonts.Normal10)) { VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                        new PdfPCell(new Paragraph(x.Funcao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                        new PdfPCell(new Paragraph(x.Curriculo.NomeCompletoComTamanho(), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                        new PdfPCell(new Paragraph(x.CartaAceite.NomeCompletoComTamanho(), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                    );
                }

                doc.Add(pdfTable);
            }
            else
            {
                doc.Add(Utils.NewTable(1).PushCell(ObterCelulaTopicos(null, null)));
            }
        }
        /// <summary>
        /// Writes, in order: the publicity plan, the credit-placement summary, the resource sources
        /// with values and percentages, the other-source detail, the optional external funding
        /// history and the jobs generated. It runs when aba is empty or equals "divulgacao".
        /// </summary>
        private static void AdicionarDivulgacao(ref Document doc, FichaInscricao fichaInscricao, ReferenciaConfigModel configuracoes, string aba = "")
        {
            if (!string.IsNullOrEmpty(aba) && !aba.ToLower().Equals("divulgacao"))
                return;

            int[] gridRecursoSemValores = new int[] { 50, 20, 20 };
            // Used by the two-column detail table: the description gets 50/70 ≈ 71% of the width
            // and the estimate 20/70 ≈ 29%.
            int[] gridRecursoComValores = new int[] { 50, 20 };

            doc.Add(
                TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1)
                .PushCell(ObterCelulaTopicos("- PLANO BÁSICO DE DIVULGAÇÃO")));

            // PlanoDivulgacao is a single object, so this grid gets at most one data row.
            var pdfTable = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(4), null, "Peça de divulgação", "Local de divulgação", "Período de exposição", "Público alvo");

            if (fichaInscricao.PlanoDivulgacao != null)
            {
                pdfTable.AddCells(
                    new PdfPCell(new Paragraph(fichaInscricao.PlanoDivulgacao.PecaDivulgacao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_LEFT, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(fichaInscricao.PlanoDivulgacao.LocalDivulgacao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_LEFT, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(fichaInscricao.PlanoDivulgacao.PeriodoExposicao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_LEFT, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(fichaInscricao.PlanoDivulgacao.PublicoAlvo, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_LEFT, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                );
            }
            else
            {
                // Copies the placeholder into a new cell that spans all four columns, so the row
                // is complete.
                pdfTable.AddCell(new PdfPCell(ObterCelulaTopicos(null, null)) { Colspan = 4 });
            }

            // The blank lines and the next heading are appended to the plan table itself. The
            // heading has Colspan 4, so it fills a whole row of that four-column table.
            doc.Add(
                TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(pdfTable, 1), 1).PushCell(new PdfPCell(ObterCelulaTopicos("- QUADRO DE RESUMO DAS PEÇAS DE DIVULGAÇÃO E DA INSERÇÃO DOS CRÉDITOS AO FUNDO CULTURAL")) { Colspan = 4 }
            ));

            pdfTable = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(3), null, "Peça de divulgação / Veículo", "Tamanho / Duração", "Posição das logomarcas e da frase de menção ao apoio do Fundo Cultural");

            // There is no null check on this list; an empty list leaves only the header row.
            foreach (var x in fichaInscricao.QuadroResumoPecasDivulgacaoInsercaoCreditoFca)
            {
                pdfTable.AddCells(
                    new PdfPCell(new Paragraph(x.Descricao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_LEFT, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(x.TamanhoDuracao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(x.PosicaoLogomarcaFraseApoioFca, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                );
            }
            
            // The heading spans all three columns of this table.
            doc.Add(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(pdfTable, 1), 1).PushCell(new PdfPCell(ObterCelulaTopicos("- RECURSOS UTILIZADOS NO PROJETO")) { Colspan = 3 }));

            // This three-column table has a header row, then the "Recursos solicitados" row
            // (label, value, percentage), then the "Outras Fontes" row (label, value, percentage).
            // Each row must add exactly three cells to stay aligned.
            var pdfRecursosTable = TableHelpper.AddText(TableHelpper.DefineGridHeaderColumns(Utils.NewTable(3), null, "Fonte de recursos", "Valor", "Percentual"),
                new Content() { Text = "Recursos solicitados ao Fundo de Arte e Cultura", Font = Fonts.Normal10 });

            // The value cell shows pt-BR currency when RecursoSolicitadoFundo has a value.
            // Otherwise the cell is left empty, not filled with the placeholder.
            var pdfSolicitados = TableHelpper.AddTextWhen(pdfRecursosTable,
                    new Content() { Font = Fonts.Normal10, HorizontalAlignment = Element.ALIGN_CENTER, Alignment = Element.ALIGN_MIDDLE },
                    fichaInscricao.RecursoSolicitadoFundo.HasValue,
                    string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", fichaInscricao.RecursoSolicitadoFundo), "");

            // The percentage is the number's ToString followed by "%", so 20 gives "20%". Without
            // a value, the cell is empty.
            pdfRecursosTable = TableHelpper.AddTextWhen(pdfSolicitados,
                    new Content() { Font = Fonts.Normal10, HorizontalAlignment = Element.ALIGN_CENTER, Alignment = Element.ALIGN_MIDDLE },
                    fichaInscricao.PercentualSolicitadoFundo.HasValue,
                    fichaInscricao.PercentualSolicitadoFundo.GetValueOrDefault().ToString() + "%", "");

            var pdfOutrasFontes = TableHelpper.AddText(pdfRecursosTable, new Content() { Text = "Outras Fontes", Font = Fonts.Normal10 });

            // Unlike the requested-funds row, this row shows the placeholder when its value or its
            // percentage is missing. The inner AddCellWhen adds the value cell and the outer one
            // adds the percentage cell.
            pdfOutrasFontes = TableHelpper.AddCellWhen(TableHelpper.AddCellWhen(pdfOutrasFontes, fichaInscricao.RecursosOutrasFontes.HasValue,
                new PdfPCell(new Paragraph(string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", fichaInscricao.RecursosOutrasFontes), Fonts.Normal10)),
                ObterCelulaTopicos(null, null)),
                fichaInscricao.PercentualOutrasFontes.HasValue,
                new PdfPCell(
                    new Paragraph(fichaInscricao.PercentualOutrasFontes.GetValueOrDefault().ToString() + "%", Fonts.Normal10)) { HorizontalAlignment = Element.ALIGN_CENTER, VerticalAlignment = Element.ALIGN_MIDDLE },
                ObterCelulaTopicos(null, null));
            doc.Add(pdfOutrasFontes);

            // The detail heading is wrapped in two blank lines on each side.
            doc.Add(
                TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(
                    TableHelpper.PushCell(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1),
                    ObterCelulaTopicos("DETALHAMENTO DA PREVISÃO DE RECURSOS DE OUTRAS FONTES (ESTIMATIVAS)")), 1), 1));
            pdfTable = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(2), null, "Descrição", "Estimativa");
            // The widths are set right after the header, and rows added later use them.
            pdfTable.SetWidths(gridRecursoComValores);
            // The label cell comes first and its value is added in the branch below, so each row
            // is a label followed by its value.
            pdfRecursosTable = TableHelpper.AddText(pdfTable,
                new Content() { Text = "Recursos próprios do proponente (R$)", Font = Fonts.Normal10 }
            );

            if (fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes != null)
            {
                // A missing amount prints "[NÃO INFORMADO]" in Bold10 instead of a currency
                // string. The same applies to each of the four detail rows.
                pdfTable.AddCell(new PdfPCell(new Paragraph(fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.RecursosPropriosProponente.HasValue ?
                    string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.RecursosPropriosProponente) : "[NÃO INFORMADO]"
                    , fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.RecursosPropriosProponente.HasValue ? Fonts.Normal10 : Fonts.Bold10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                );
                var pdfOutraFonte = TableHelpper.AddText(pdfTable,
                    new Content() { Text = "Receita prevista (R$)", Font = Fonts.Normal10 }
                );

                pdfOutraFonte.AddCell(new PdfPCell(
                    new Paragraph(fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.ReceitaPrevista.HasValue ?
                    string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.ReceitaPrevista) : "[NÃO INFORMADO]"
                    , fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.ReceitaPrevista.HasValue ? Fonts.Normal10 : Fonts.Bold10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                );

                var pdfApoiadora = TableHelpper.AddText(pdfTable,
                    new Content() { Text = "Outra fonte apoiadora", Font = Fonts.Normal10 }
                );

                // This is a text field, so blankness is tested with IsNullOrWhiteSpace instead of
                // HasValue.
                pdfApoiadora.AddCell(new PdfPCell(
                    new Paragraph(!string.IsNullOrWhiteSpace(fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.OutraFonteApoiadora) ?
                    fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.OutraFonteApoiadora : "[NÃO INFORMADO]"
                    , !string.IsNullOrWhiteSpace(fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.OutraFonteApoiadora) ? Fonts.Normal10 : Fonts.Bold10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                );

                var pdfRecursoApoiadora = TableHelpper.AddText(pdfTable,
                    new Content() { Text = "Recurso outra fonte apoiadora (R$)", Font = Fonts.Normal10 }
                );

                pdfRecursoApoiadora.AddCell(new PdfPCell(
                    new Paragraph(fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.ValorOutraFonteApoiadora.HasValue ?
                    string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.ValorOutraFonteApoiadora) : "[NÃO INFORMADO]"
                    , fichaInscricao.DetalhamentoPrevisaoRecursosOutrasFontes.ValorOutraFonteApoiadora.HasValue ? Fonts.Normal10 : Fonts.Bold10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                );
            }
            else
            {
                pdfTable.AddCell(new PdfPCell(ObterCelulaTopicos(null, null)) { Colspan = 2 });
            }

            doc.Add(pdfTable);

            // The external funding history appears only when the configuration sets
            // DetalharRecursosUtilizados.
            if (configuracoes.DetalharRecursosUtilizados)
            {
                doc.Add(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1).PushCell(ObterCelulaTopicos("- INFORMAÇÕES SOBRE APOIOS FINANCEIROS DE OUTRAS FONTES")));

                // Five columns: year, funding mechanism, project number, status and value.
                var pdfApoiosOutrasFontes = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(5), null, "Ano", "Mecanismo", "Projeto/Nº", "Situação", "Valor");

                // A null or empty list prints a placeholder spanning the row after the header.
                if (fichaInscricao.ApoiosFinanceirosOutrasFontes != null && fichaInscricao.ApoiosFinanceirosOutrasFontes.Count > 0)
                {
                    foreach (var x in fichaInscricao.ApoiosFinanceirosOutrasFontes)
                    {
                        // The value column formats ValorUnitario as pt-BR currency.
                        pdfApoiosOutrasFontes.AddCells(
                            new PdfPCell(new Paragraph(x.Ano.ToString(), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                            new PdfPCell(new Paragraph(x.Mecanismo, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                            new PdfPCell(new Paragraph(x.NumeroProjeto, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                            new PdfPCell(new Paragraph(x.Situacao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                            new PdfPCell(new Paragraph(string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", x.ValorUnitario), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                        );
                    }
                }
                else
                {
                    pdfApoiosOutrasFontes.AddCell(new PdfPCell(ObterCelulaTopicos(null, null)) { Colspan = 5 });
                }

                doc.Add(pdfApoiosOutrasFontes);
            }

            // The jobs table has two columns, and the direct and indirect counts print exactly as
            // they are stored.
            doc.Add(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1).PushCell(ObterCelulaTopicos("- GERAÇÃO DE RENDA")));

            var pdfGeracao = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(2), null, "- Empregos Diretos", "16.2. Empregos Indiretos");

            // When GeracaoRenda is null, a single placeholder cell spans both columns.
            if (fichaInscricao.GeracaoRenda != null)
            {
                pdfGeracao.AddCells(
                    new PdfPCell(new Paragraph(fichaInscricao.GeracaoRenda.QuantidadeEmpregadosDiretos, Fonts.Normal10)),
                    new PdfPCell(new Paragraph(fichaInscricao.GeracaoRenda.QuantidadeEmpregadosIndiretos, Fonts.Normal10))
                );
            }
            else
            {
                pdfGeracao.AddCell(new PdfPCell(ObterCelulaTopicos(null, null)) { Colspan = 2 });

            }

            doc.Add(pdfGeracao);
        }
        /// <summary>
        /// Writes the budget sheet: a seven-column grid of items under a centered title. It runs
        /// when aba is empty or equals "orcamento".
        /// </summary>
        private static void AdicionarOrcamento(ref Document doc, FichaInscricao fichaInscricao, ReferenciaConfigModel configuracoes, string aba = "")
        {
            if (!string.IsNullOrEmpty(aba) && !aba.ToLower().Equals("orcamento"))
                return;

            // The grid is filled before the title is added. The PDF order follows the doc.Add
            // calls, so the title still appears above the grid.
            var pdfTable = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(7), null, "Tipo", "Descrição", "Unidade", "Quantidade", "Qtd. unidade", "Valor unitário", "Total");

            // There is no null check on PlanilhaOrcamentaria, and each item needs a non-null Tipo
            // because Tipo.Descricao is read.
            foreach (var x in fichaInscricao.PlanilhaOrcamentaria)
            {
                // The unit value and the total are shown in pt-BR currency; the two quantities are
                // shown with up to two decimals.
                pdfTable.AddCells(
                    new PdfPCell(new Paragraph(x.Tipo.Descricao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(x.Descricao, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_LEFT, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(x.Unidade, Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(string.Format("{0:0.##}", x.Quantidade), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(string.Format("{0:0.##}", x.QuantidadeUnidade), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", x.ValorUnitario), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                    new PdfPCell(new Paragraph(string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", x.Total), Fonts.Normal10)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                );
            }
            // Two blank lines, the centered title, then two more blank lines.
            doc.Add(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.AddText(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1),
                    new Content() { Text = "PLANILHA ORÇAMENTÁRIA", HorizontalAlignment = Element.ALIGN_CENTER }), 1), 1));

            doc.Add(pdfTable);
        }
        /// <summary>
        /// Writes the attachments: the single combined PDF file and the list of links. It runs when
        /// aba is empty or equals "anexos".
        /// </summary>
        private static void AdicionarAnexos(ref Document doc, FichaInscricao fichaInscricao, ReferenciaConfigModel configuracoes, string aba = "")
        {
            if (!string.IsNullOrEmpty(aba) && !aba.ToLower().Equals("anexos"))
                return;

            // The description column takes 30% of the width and the URL column 70%.
            int[] gridLinks = new int[] { 30, 70 };

            // Both candidate cells are built before AddCellWhen picks one, so
            // NomeCompletoComTamanho is called on Anexo even when Anexo is null. The file line
            // shows when Anexo is set and the bold placeholder otherwise. The LINKS heading
            // follows in the same table.
            doc.Add(TableHelpper.PushCell(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.AddText(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1),
                        new Content() { Text = "ANEXOS", HorizontalAlignment = Element.ALIGN_CENTER }), 1), 1), ObterCelulaTopicos("PDF"))
                .AddCellWhen(fichaInscricao.Anexo != null, new PdfPCell(new Paragraph(string.Format("Arquivo PDF único com todos os anexos da ficha de inscrição: {0}", fichaInscricao.Anexo.NomeCompletoComTamanho())
                    , Fonts.Normal) { Alignment = Element.ALIGN_JUSTIFIED }), new PdfPCell(new Paragraph("[NÃO INFORMADO]", Fonts.Bold)) { PaddingBottom = 5 }).AddBlankLine(1).AddBlankLine(1)
                .PushCell(ObterCelulaTopicos("LINKS")));

            // A null or empty link list prints the placeholder.
            if (fichaInscricao.Links != null && fichaInscricao.Links.Count > 0)
            {
                var pdfTable = TableHelpper.DefineGridHeaderColumns(Utils.NewTable(2), null, "Descrição", "URL do arquivo");

                foreach (var x in fichaInscricao.Links)
                {
                    pdfTable.AddCells(
                        new PdfPCell(new Paragraph(x.Descricao, Fonts.Normal10)) { VerticalAlignment = PdfPCell.ALIGN_MIDDLE },
                        new PdfPCell(new Paragraph(x.Url, Fonts.Normal10)) { VerticalAlignment = PdfPCell.ALIGN_MIDDLE }
                    );
                }

                pdfTable.SetWidths(gridLinks);

                doc.Add(pdfTable);
            }
            else
            {

                doc.Add(Utils.NewTable(1).PushCell(ObterCelulaTopicos(null, null)));
            }
        }
        /// <summary>
        /// Writes the training-project form (Anexo III) as one single-column table. It runs when
        /// aba is empty or equals "formacao", and writes nothing when there is no form or when no
        /// natureza has Formacao set.
        /// </summary>
        private static void AdicionarFormacao(ref Document doc, FichaInscricao fichaInscricao, ReferenciaConfigModel configuracoes, string aba = "")
        {
            if (!string.IsNullOrEmpty(aba) && !aba.ToLower().Equals("formacao"))
                return;

            // All returns true on an empty sequence, so a ficha with no naturezas also skips the
            // form.
            if (fichaInscricao.FormularioProjetoFormacao == null || fichaInscricao.Naturezas.All(x => !x.Formacao))
                return;

            string tipo = string.Empty;
            // Tipo.Value throws InvalidOperationException when Tipo is null. An enum value not
            // listed below leaves tipo empty, which the two-argument ObterCelulaTopicos turns into
            // "TIPO DE FORMAÇÃO: [NÃO INFORMADO]".
            switch (fichaInscricao.FormularioProjetoFormacao.Tipo.Value)
            {
                case TipoFormacaoEnum.Curso:
                    tipo = "Curso";
                    break;
                case TipoFormacaoEnum.Oficina:
                    tipo = "Oficina";
                    break;
                case TipoFormacaoEnum.Seminario:
                    tipo = "Seminário";
                    break;
                case TipoFormacaoEnum.Residencia:
                    tipo = "Residência";
                    break;
                case TipoFormacaoEnum.Intercambio:
                    tipo = "Intercâmbio";
                    break;
            }

            // "ANEXO III" is added on its own, before the form table.
            doc.Add(TableHelpper.AddText(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(Utils.NewTable(1), 1), 1), new Content() { Text = "ANEXO III", Font = Fonts.Bold, HorizontalAlignment = Element.ALIGN_CENTER }));

            // The form starts with its bold centered title and two blank lines. Then come three
            // "LABEL: value" rows from the two-argument overload, each showing the placeholder
            // after its label when the value is empty. The innermost nested call adds its cells
            // first.
            var tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(
                TableHelpper.PushCell(TableHelpper.PushCell(TableHelpper.PushCell(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(
                TableHelpper.AddText(Utils.NewTable(1), new Content() { Text = "FORMULÁRIO – PROJETOS DE FORMAÇÃO", Font = Fonts.Bold, HorizontalAlignment = Element.ALIGN_CENTER }), 1), 1),
                ObterCelulaTopicos("TIPO DE FORMAÇÃO", tipo)),
                ObterCelulaTopicos("NOME DO PROJETO", fichaInscricao.FormularioProjetoFormacao.NomeProjeto)),
                ObterCelulaTopicos("NOME DO CURSO/OFICINA", fichaInscricao.FormularioProjetoFormacao.NomeCursoOficina)), 1), 1);

            // Each block from here has the same shape: a bold label row, a value row from the
            // one-argument overload (normal text, or the bold placeholder when blank), then two
            // blank lines.
            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "EMENTA", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.Ementa)), 1), 1);

            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "OBJETIVOS", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.Objetivos)), 1), 1);

            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "PÚBLICO ALVO", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.PublicoAlvo)), 1), 1);

            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "FAIXA ETÁRIA", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.FaixaEtaria)), 1), 1);

            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "PRÉ-REQUISITO PARA INSCRIÇÃO", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.PreRequisitosParaInscricao)), 1), 1);

            // The class count and the participants per class use the label form. A null count
            // passes string.Empty, giving "Nº DE TURMAS: [NÃO INFORMADO]", while 3 gives "Nº DE
            // TURMAS: 3". The METODOLOGIA block follows.
            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(
                TableHelpper.AddCellWhen(
                    TableHelpper.AddCellWhen(tableFormulario, fichaInscricao.FormularioProjetoFormacao.NumeroTurmas.HasValue,
                         ObterCelulaTopicos("Nº DE TURMAS", fichaInscricao.FormularioProjetoFormacao.NumeroTurmas.ToString()), ObterCelulaTopicos("Nº DE TURMAS", string.Empty)),
                    fichaInscricao.FormularioProjetoFormacao.NumeroParticipantesPorTurma.HasValue,
                    ObterCelulaTopicos("Nº DE PARTICIPANTES POR TURMA", fichaInscricao.FormularioProjetoFormacao.NumeroParticipantesPorTurma.ToString()), ObterCelulaTopicos("Nº DE PARTICIPANTES POR TURMA", string.Empty)), 1), 1),
                new Content() { Text = "METODOLOGIA", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.Metodologia)), 1), 1);

            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "RECURSOS DIDÁTICOS", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.RecursosDidaticos)), 1), 1);

            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "PERIODICIDADE", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.Periodicidade)), 1), 1);

            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "CARGA HORÁRIA", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.CargaHoraria)), 1), 1);

            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "CONTEÚDO", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.Conteudo)), 1), 1);

            // The centered AVALIAÇÃO subheading has no value row of its own; the two numbered
            // evaluation blocks come after it.
            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(
                TableHelpper.AddText(tableFormulario, new Content() { Text = "AVALIAÇÃO", Font = Fonts.Bold, HorizontalAlignment = Element.ALIGN_CENTER }), 1), 1);

            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "1. INSTRUMENTO DE AVALIAÇÃO DO CURSO/OFICINA", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.InstrumentoAvaliacaoCursoOficina)), 1), 1);

            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "2. INSTRUMENTO DE AVALIAÇÃO DOS PARTICIPANTES DO CURSO/OFICINA", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.InstrumentoAvaliacaoParticipantesCursoOficina)), 1), 1);

            tableFormulario = TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.PushCell(TableHelpper.AddText(tableFormulario,
                new Content() { Text = "CERTIFICAÇÃO", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.Certificacao)), 1), 1);

            // This adds only the fee label; its value is chosen in the final call.
            tableFormulario = TableHelpper.AddText(tableFormulario, new Content() { Text = "VALOR DE INSCRIÇÃO OU ADESÃO POR PARTICIPANTE", Font = Fonts.Bold });

            // The fee shows in pt-BR currency when set, otherwise the placeholder, and REFERÊNCIA
            // follows. The whole form reaches the document in this single Add.
            doc.Add(TableHelpper.PushCell(TableHelpper.AddText(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.AddCellWhen(tableFormulario, fichaInscricao.FormularioProjetoFormacao.ValorInscricaoAdesaoPorParticipante.HasValue, ObterCelulaTopicos(string.Format(System.Globalization.CultureInfo.GetCultureInfo("pt-BR"), "{0:C}", fichaInscricao.FormularioProjetoFormacao.ValorInscricaoAdesaoPorParticipante)), ObterCelulaTopicos(null, null)), 1), 1),
                new Content() { Text = "REFERÊNCIA", Font = Fonts.Bold }), ObterCelulaTopicos(fichaInscricao.FormularioProjetoFormacao.Referencia)));
        }

        /// <summary>
        /// Adds one centered Bold09 header cell per argument, with a light gray #ECECEC background
        /// and the argument's ToString as text. A null argument throws NullReferenceException.
        /// </summary>
        private static void DefinirColunas(PdfPTable pdfTable, params object[] colls)
        {
            foreach (var coll in colls)
            {
                pdfTable.AddCell(new PdfPCell(new Paragraph(coll.ToString(), Fonts.Bold09)) { HorizontalAlignment = PdfPCell.ALIGN_CENTER, VerticalAlignment = PdfPCell.ALIGN_MIDDLE, BackgroundColor = new BaseColor(System.Drawing.ColorTranslator.FromHtml("#ECECEC")) });
            }
        }
        /// <summary>
        /// A call with one argument, such as ObterCelulaTopicos("- DURAÇÃO DO PROJETO"), binds
        /// here, because C# prefers the overload that fills no optional parameters. Such headings
        /// therefore render in the normal font, not bold. Blank or whitespace text yields the bold
        /// placeholder, and every cell is borderless with 5 points of bottom padding.
        /// </summary>
        private static PdfPCell ObterCelulaTopicos(string titulo)
        {
            if (string.IsNullOrWhiteSpace(titulo))
                return new PdfPCell(new Paragraph("[NÃO INFORMADO]", Fonts.Bold)) { PaddingBottom = 5, Border = 0, HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED };

            return new PdfPCell(new Paragraph(titulo, Fonts.Normal)) { PaddingBottom = 5, Border = 0, HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED };
        }
        /// <summary>
        /// Calls with two arguments bind here, including the (null, null) call used throughout for
        /// a cell that holds only the placeholder. With both label and value empty, the cell shows
        /// "[NÃO INFORMADO]". With only the label, it shows "LABEL: [NÃO INFORMADO]", all bold.
        /// Otherwise the label prints bold, followed by the value in the normal font.
        /// </summary>
        private static PdfPCell ObterCelulaTopicos(string txtNegrito = null, string txtNormal = null)
        {
            // The value is tested with IsNullOrEmpty, so a whitespace-only value counts as present
            // and prints as it is. The label is tested with IsNullOrWhiteSpace instead.
            if (string.IsNullOrWhiteSpace(txtNegrito) && string.IsNullOrEmpty(txtNormal))
                return new PdfPCell(new Phrase().AddChunk("[NÃO INFORMADO]", Fonts.Bold)) { PaddingBottom = 5, Border = 0, HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED };

            if (!string.IsNullOrWhiteSpace(txtNegrito) && string.IsNullOrEmpty(txtNormal))
                return new PdfPCell(new Phrase().AddChunk(string.Format("{0}: ", txtNegrito), Fonts.Bold).AddChunk("[NÃO INFORMADO]", Fonts.Bold)) { PaddingBottom = 5, Border = 0, HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED };

            // A blank label with a non-empty value also reaches this line and prints ": " before
            // the value, because string.Format turns a null argument into an empty string.
            return new PdfPCell(new Phrase().AddChunk(string.Format("{0}: ", txtNegrito), Fonts.Bold).AddChunk(txtNormal, Fonts.Normal)) { PaddingBottom = 5, Border = 0, HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED };
        }
        /// <summary>
        /// This method is internal, so other classes in the assembly can call it. It writes the
        /// title, then the text or the bold placeholder, then two blank lines, all in one
        /// single-column table.
        /// </summary>
        internal static void AdicionarTopico(string title, string texto, ref Document doc)
        {
            // Validity uses IsNullOrEmpty, so whitespace-only text counts as valid and prints as
            // it is, not as the placeholder.
            bool valido = !string.IsNullOrEmpty(texto);
            doc.Add(TableHelpper.AddBlankLine(TableHelpper.AddBlankLine(TableHelpper.AddText(
                    TableHelpper.AddText(Utils.NewTable(1),
                        new Content()
                        {
                            Text = title
                        }),
                        new Content()
                        {
                            Text = (valido ? texto : "[NÃO INFORMADO]"),
                            Font = (valido ? Fonts.Normal : Fonts.Bold),
                            HorizontalAlignment = PdfPCell.ALIGN_JUSTIFIED,
                            Padding = new Padding()
                            {
                                Botton = 5,
                            }
                        })
                        , 1), 1));


        }

    }
}
