/*
 * Renders the evaluation of a registration form as an A4 PDF and returns its bytes, or null when
 * the form has no evaluation. GerarPDF writes into an in-memory stream in a fixed order: two logos
 * side by side, the proponent and project header from HeadPDF.Generate, one block per evaluated
 * criterion, then the final grade, the approval average and the classification. The document must
 * be closed before the stream's bytes are read, and those finished bytes are passed to the
 * library's pagination helper, whose result is returned. Any failure closes the document and
 * rethrows.
 */
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models.Inscricao;
using FrameworkWebApi.Models;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ITextFunctionalLib.Helppers.Tables;
using ITextFunctionalLib.InputParams;
using ITextFunctionalLib.Kinds;
using ITextFunctionalLib.Utils;
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace FENSATOR.Utilities.PDF
{
    using ITextFunctionalLib.Helppers.Documents;
    
    public class AvaliacaoPDF
    {
        public static byte[] GerarPDF(FichaInscricao fichaInscricao)
        {
            #region "if part Nenhum Fase"
            // A form without an evaluation yields null rather than an empty PDF, so callers must
            // check the result; a null fichaInscricao is not handled and throws here.
            if (fichaInscricao.Avaliacao == null)
                return null;

            #endregion

            // A4 page with margins of 5 points on the left and right, 30 at the top and 40 at the
            // bottom.
            var __doc = new Document(PageSize.A4, 5, 5, 30, 40);

            try
            {
                using (var memory = new MemoryStream())
                {
                    // The writer must be attached to the stream before Open; otherwise content
                    // added later is not written to memory.
                    PdfWriter.GetInstance(__doc, memory);

                    __doc.Open();

                    // cria a tabela para o cabeçalho
                    var __table = new PdfPTable(1);
                    __table.DefaultCell.BorderWidth = 0;
                    __table.DefaultCell.Border = 0;

                    // Registers the system font directories with iText so fonts requested by name
                    // can be found; this runs on every call.
                    FontFactory.RegisterDirectories();

                    #region "Imagens de cabeçalho"
                    // Two columns, so the two logos below sit side by side, one per cell.
                    __table = new PdfPTable(2);

                    var img = Image.GetInstance(PDF.ConstantsPDF.LogoCultura);
                    // ScaleToFit keeps the aspect ratio, so this logo ends up no larger than 120
                    // by 100 points; the second logo gets a wider 250 by 230 box.
                    img.ScaleToFit(120f, 100f);
                    img.Alignment = Image.ALIGN_LEFT;

                    __table.AddImageBorderLess(img);

                    img = Image.GetInstance(PDF.ConstantsPDF.LogoSeduce);
                    img.ScaleToFit(250f, 230f);
                    img.Alignment = Image.ALIGN_RIGHT;

                    __table.AddImageBorderLess(img);

                    __doc.Add(__table);
                    #endregion

                    // Adds the proponent and project identification sections after the logos and
                    // before any evaluation content.
                    HeadPDF.Generate(ref __doc, fichaInscricao);

                    var avaliacao = fichaInscricao.Avaliacao;

                    __doc.AddParagraphWithBlank(2);

                    __doc.Add(ITextFunctionalLib.Utils.Utils.NewTable(1)
                        .AddText(new Content
                        {
                            Text = "AVALIAÇÃO",
                            Font = Fonts.Bold,
                            HorizontalAlignment = Element.ALIGN_CENTER
                        }));

                    // One table per criterion, in the order of avaliacao.CriteriosAvaliacao; an
                    // empty list prints only the title and the final block. Each item must have
                    // Criterio and Pontuacao set, since both are read directly.
                    foreach (var criterio in avaliacao.CriteriosAvaliacao)
                    {
                        // The criterion score is Pontuacao.Valor times Criterio.Peso, shown with
                        // no decimals: a value of 3 and a weight of 1.2 give 3.6, printed as 4.
                        // The weight in the heading uses the same whole-number format, while the
                        // raw score value appears in brackets after the score name.
                        __doc.Add(ITextFunctionalLib.Utils.Utils.NewTable(1)
                            .AddBlankLine(1)
                            .AddTextFormated(
                                new Content()
                                {
                                    Text = "{0} - [PESO {1:0}]",
                                    Font = Fonts.Bold,
                                    Alignment = Element.ALIGN_CENTER
                                },
                                criterio.Criterio.Nome,
                                criterio.Criterio.Peso)
                            .AddTextFormated(
                                new Content()
                                {
                                    Text = "- Resumo",
                                    Font = Fonts.Bold09,
                                    Alignment = Element.ALIGN_CENTER
                                })
                            .AddText(
                                new Content
                                {
                                    Text = criterio.Criterio.Descricao,
                                    Alignment = Element.ALIGN_CENTER
                                })
                            .AddText(
                                new Content()
                                {
                                    Text = "- Avaliação",
                                    Font = Fonts.Bold09,
                                    Alignment = Element.ALIGN_CENTER
                                })
                            .AddTextFormated(
                                new Content()
                                {
                                    Text = "{0:0} [{1}]",
                                    Alignment = Element.ALIGN_CENTER
                                },
                                criterio.Pontuacao.Nome,
                                criterio.Pontuacao.Valor)
                            .AddTextFormated(
                                new Content()
                                {
                                    Text = "Pontuação do Critério: {0:0}",
                                    Font = Fonts.Bold09,
                                    Alignment = Element.ALIGN_CENTER
                                },
                                criterio.Pontuacao.Valor * criterio.Criterio.Peso)
                            .AddBlankLine(1)
                            .AddText(
                                new Content()
                                {
                                    Text = "- Justificativa da Avaliação",
                                    Font = Fonts.Bold09,
                                    Alignment = Element.ALIGN_CENTER
                                })
                            .AddText(
                                new Content()
                                {
                                    Text = criterio.Justificativa,
                                    Alignment = Element.ALIGN_CENTER
                                })
                            .AddText(
                                new Content()
                                {
                                    Text = "- Recurso da avaliação",
                                    Font = Fonts.Bold09,
                                    Alignment = Element.ALIGN_CENTER
                                })
                            .AddText(
                                new Content()
                                {
                                    Text = criterio.Recurso,
                                    Alignment = Element.ALIGN_CENTER
                                })
                            .AddText(
                                new Content()
                                {
                                    Text = "- Resposta do recurso da avaliação",
                                    Font = Fonts.Bold09,
                                    Alignment = Element.ALIGN_CENTER
                                })
                            .AddText(
                                new Content()
                                {
                                    Text = criterio.RespostaRecurso,
                                    Alignment = Element.ALIGN_CENTER
                                })
                            .AddBlankLine(1));
                    }

                    // Prints NotaFinal and the edital's MediaParaAprovacao, both as whole numbers,
                    // then Classificado or Não Classificado taken from the stored
                    // avaliacao.Classificado flag; this method does not compare the grade with the
                    // average itself.
                    __doc.Add(ITextFunctionalLib.Utils.Utils.NewTable(1)
                        .AddBlankLine(1)
                        .AddTextFormated(
                            new Content
                            {
                                Text = "Nota Final: {0:0}",
                                Font = Fonts.Bold,
                                Alignment = Element.ALIGN_CENTER
                            },
                            avaliacao.NotaFinal)
                        .AddTextFormated(
                            new Content()
                            {
                                Text = "Média para aprovação: {0:0}",
                                Alignment = Element.ALIGN_CENTER
                            },
                            fichaInscricao.Edital.MediaParaAprovacao)
                        .AddBlankLine(1)
                        .AddTextWhen(
                            new Content()
                            {
                                Font = Fonts.Bold,
                                HorizontalAlignment = Element.ALIGN_CENTER
                            },
                            avaliacao.Classificado,
                            "Classificado",
                            "Não Classificado")
                        .AddBlankLine(1));

                    // Closing flushes the remaining content and the PDF trailer into the stream;
                    // reading memory.ToArray() before this would give an incomplete file.
                    __doc.Close();

                    // The bytes are read inside the using block, before the stream is disposed,
                    // and the pagination helper's output is what callers receive.
                    return ITextFunctionalLib.Utils.Utils.AddPagination(memory.ToArray());
                }
            }
            catch (Exception __ex)
            {
                // The document is closed on failure as well; that close fails once the memory
                // stream is disposed, so its error is ignored and the original exception is
                // rethrown unchanged.
                try { __doc.Close(); } catch (Exception) { }

                throw;
            }
        }
    }
}
