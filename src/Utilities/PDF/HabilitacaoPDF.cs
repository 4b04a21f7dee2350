/*
 * Renders the qualification result of a registration form as an A4 PDF and returns its bytes, or
 * null when the form has none. It follows the same sequence as the evaluation PDF: logos, the
 * header from HeadPDF.Generate, then one table with situation, reason, appeal and appeal answer.
 * Each text field prints a placeholder when it is empty. The document is closed before its bytes
 * are read and paginated, and any failure closes it and rethrows.
 */
using FENSATOR.Entities.Inscricao;
using FENSATOR.Models.Inscricao;
using FrameworkWebApi.Utilities;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ITextFunctionalLib.Helppers.Tables;
using System;
using System.IO;
using System.Web;

namespace FENSATOR.Utilities.PDF
{
    using ITextFunctionalLib.Helppers.Documents;
    using ITextFunctionalLib.InputParams;
    using ITextFunctionalLib.Kinds;
    using ITextFunctionalLib.Utils;

    public static class HabilitacaoPDF
    {
        public static byte[] GerarPDF(FichaInscricao fichaInscricao) 
        {
            #region "if part Nenhum Fase"
            // Null means there is no qualification record, so callers get no PDF rather than an
            // empty one.
            if (fichaInscricao.Habilitacao == null)
                return null;

            #endregion

            // Same A4 page and margins as the evaluation PDF: 5 points left and right, 30 top, 40
            // bottom.
            var __doc = new Document(PageSize.A4, 5, 5, 30, 40);

            try
            {
                using (var memory = new MemoryStream())
                {
                    PdfWriter.GetInstance(__doc, memory);

                    __doc.Open();

                    // cria a tabela para o cabeçalho
                    var __table = new PdfPTable(1);
                    __table.DefaultCell.BorderWidth = 0;
                    __table.DefaultCell.Border = 0;

                    FontFactory.RegisterDirectories();

                    #region "Imagens de cabeçalho"
                    __table = new PdfPTable(2);

                    var img = Image.GetInstance(PDF.ConstantsPDF.LogoCultura);
                    img.ScaleToFit(120f, 100f);
                    img.Alignment = Image.ALIGN_LEFT;

                    // Each logo is wrapped in a cell with Border 0, so the header table draws no
                    // lines around the images.
                    var __cell = new PdfPCell(img);
                    __cell.Border = 0;
                    __table.AddCell(__cell);

                    img = Image.GetInstance(PDF.ConstantsPDF.LogoSeduce);
                    img.ScaleToFit(250f, 230f);
                    img.Alignment = Image.ALIGN_RIGHT;

                    __cell = new PdfPCell(img);
                    __cell.Border = 0;
                    __table.AddCell(__cell);

                    // atribuindo a tabela para o documento
                    __doc.Add(__table);
                    #endregion

                    // Captured once; the table below reads Habilitado and the three text fields
                    // from it.
                    var hab = fichaInscricao.Habilitacao;
                    HeadPDF.Generate(ref __doc, fichaInscricao);

                    // Habilitado prints habilitado or inabilitado. For reason, appeal and appeal
                    // answer, null, empty or whitespace-only text prints [NÃO INFORMADO], so a
                    // reason of three spaces shows the placeholder and not blank space.
                    __doc.Add(ITextFunctionalLib.Utils.Utils.NewTable(1)
                        .AddBlankLine(2)
                        .AddText(
                            new Content()
                            {
                                Text = "HABILITAÇÃO",
                                Font = Fonts.Bold,
                                HorizontalAlignment = Element.ALIGN_CENTER
                            })
                        .AddBlankLine(2)
                        .AddText(
                            new Content()
                            {
                                Text = "- SITUAÇÃO",
                                Alignment = Element.ALIGN_CENTER
                            })
                        .AddTextWhen(
                            new Content(),
                            hab.Habilitado,
                            "habilitado",
                            "inabilitado")
                        .AddBlankLine(2)
                        .AddText(
                            new Content()
                            {
                                Text = "- MOTIVO",
                                Alignment = Element.ALIGN_CENTER
                            })
                        .AddTextWhen(
                            new Content(),
                            string.IsNullOrWhiteSpace(hab.MotivoInabilitacao),
                            "[NÃO INFORMADO]",
                            hab.MotivoInabilitacao)
                        .AddBlankLine(2)
                        .AddText(
                            new Content()
                            {
                                Text = "- RECURSO",
                                Alignment = Element.ALIGN_CENTER
                            })
                        .AddTextWhen(
                            new Content(),
                            string.IsNullOrWhiteSpace(hab.Recurso),
                            "[NÃO INFORMADO]",
                            hab.Recurso).AddBlankLine(2)
                        .AddText(
                            new Content()
                            {
                                Text = "- RESPOSTA DE RECURSO",
                                Alignment = Element.ALIGN_CENTER
                            })
                        .AddTextWhen(
                            new Content(),
                            string.IsNullOrWhiteSpace(hab.RespostaRecurso),
                            "[NÃO INFORMADO]",
                            hab.RespostaRecurso)
                        .AddBlankLine(2));

                    // Must run before memory.ToArray() so the whole file, trailer included, is in
                    // the stream.
                    __doc.Close();

                    return ITextFunctionalLib.Utils.Utils.AddPagination(memory.ToArray());
                }
            }
            catch (Exception __ex)
            {
                // Closes the document on failure and rethrows the same exception; the close fails
                // once the memory stream is disposed, so its own error is ignored.
                try { __doc.Close(); } catch (Exception) { }

                throw;
            }
        }
    }
}
