/*
 * Writes the header sections shared by the evaluation and qualification PDFs: proponent
 * identification and project identification. Generate first works out two values from the
 * proponent: whether a declaration of not being a public servant applies, and which declaration
 * file name to show. It then adds a proponent table, an optional table listing other projects, and
 * last a project table built step by step. For TipoPessoa.FISICA the proponent's own answers are
 * used; for any other type the answers come from the Dirigente. Nothing is returned, and all
 * content is appended to the document passed in.
 */
using FENSATOR.Entities.Inscricao;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Globalization;

namespace FENSATOR.Utilities.PDF
{
    using Entities.Enums;
    using FrameworkWebApi.Utilities;
    using ITextFunctionalLib.Helppers.Tables;
    using ITextFunctionalLib.InputParams;
    using ITextFunctionalLib.Kinds;
    using ITextFunctionalLib.Utils;

    public static class HeadPDF
    {

        public static void Generate(
            ref Document doc,
            FichaInscricao fichaInscricao)
        {

            // && binds tighter than ||, so this is true for a FISICA proponent who is not a public
            // servant, or for any other type whose Dirigente exists and is not one; a non-FISICA
            // proponent without a Dirigente gives false.
            var declaraNaoFuncionarioPublico = 
                fichaInscricao.Proponente.Tipo == TipoPessoa.FISICA &&
                    !fichaInscricao.Proponente.FuncionarioPublico ||
                fichaInscricao.Proponente.Tipo != TipoPessoa.FISICA &&
                fichaInscricao.Proponente.Dirigente != null &&
                    !fichaInscricao.Proponente.Dirigente.FuncionarioPublico;


            // Stays empty when no declaration exists. The Dirigente's declaration is taken first,
            // and a FISICA proponent's own declaration, when present, replaces it.
            var declaracao = string.Empty;

            if (fichaInscricao.Proponente.Dirigente != null &&
                fichaInscricao.Proponente.Dirigente.Declaracao != null)
            {
                declaracao =
                    fichaInscricao
                        .Proponente
                        .Dirigente
                        .Declaracao
                        .NomeCompletoComTamanho();
            }

            if (
                fichaInscricao.Proponente.Tipo == TipoPessoa.FISICA &&
                fichaInscricao.Proponente.Declaracao != null)
            {
                declaracao =
                    fichaInscricao
                        .Proponente
                        .Declaracao
                        .NomeCompletoComTamanho();
            }

            // Labels switch on type: FISICA shows Nome and Pessoa Física, any other type shows
            // Instituição/Razão Social and Pessoa Jurídica. On the public-servant question, a
            // non-FISICA proponent with no Dirigente answers NÃO. The declaration line appears
            // only when declaraNaoFuncionarioPublico is true. The last line reads Dirigente
            // without a null check, so a non-FISICA proponent must have one here.
            doc.Add(ITextFunctionalLib.Utils.Utils.NewTable(1)
                .AddBlankLine(2)
                .AddText(
                    new Content
                    {
                        Text = "DADOS DE IDENTIFICAÇÃO DO PROPONENTE",
                        Font = Fonts.Bold,
                        HorizontalAlignment = Element.ALIGN_CENTER
                    })
                .AddBlankLine(1)
                .AddTextWhenFormated(
                    new Content()
                    {
                        Font = Fonts.Bold
                    },
                    fichaInscricao.Proponente.Tipo == TipoPessoa.FISICA,
                    "Nome: {0}",
                    "Instituição/Razão Social: {0}",
                    fichaInscricao.Proponente.Nome)
                .AddTextWhen(
                    new Content(),
                    fichaInscricao.Proponente.Tipo == TipoPessoa.FISICA,
                    "Tipo de proponente: Pessoa Física",
                    "Tipo de proponente: Pessoa Jurídica")
                .AddTextWhenFormated(
                    new Content(),
                    fichaInscricao.Proponente.Tipo == TipoPessoa.FISICA,
                    "Proponente é funcionário público do estado de Solsalor?: {0}",
                    "Dirigente é funcionário público do estado de Solsalor?: {0}",
                    (fichaInscricao.Proponente.Tipo == TipoPessoa.FISICA ? fichaInscricao.Proponente.FuncionarioPublico : fichaInscricao.Proponente.Dirigente != null && fichaInscricao.Proponente.Dirigente.FuncionarioPublico) ? "SIM" : "NÃO")
                .AddTextIfTrueFormated(
                    new Content()
                    {
                        Text = "Declaração de não funcionário público: {0}"
                    },
                    declaraNaoFuncionarioPublico,
                    declaracao)
                .AddTextFormated(
                    new Content()
                    {
                        Text = (fichaInscricao.Proponente.Tipo == TipoPessoa.FISICA ? "Proponente" : "Dirigente") +
                            " participa de outro projeto inscrito?: {0}"
                    },
                    (fichaInscricao.Proponente.Tipo == TipoPessoa.FISICA 
                        ? fichaInscricao.Proponente.ParticipaOutrosProjetos 
                        : fichaInscricao.Proponente.Dirigente.ParticipaOutrosProjetos)
                        ? "SIM"
                        : "NÃO"));
            #region "if part Possui Projetos Participantes"

            // Same type split as above: the other projects are listed only when the person
            // answering said yes, and the text is justified and indented 20 points.
            if (fichaInscricao.Proponente.Tipo == TipoPessoa.FISICA && 
                    fichaInscricao.Proponente.ParticipaOutrosProjetos ||
                fichaInscricao.Proponente.Tipo != TipoPessoa.FISICA && 
                    fichaInscricao.Proponente.Dirigente.ParticipaOutrosProjetos)
            {
                doc.Add(ITextFunctionalLib.Utils.Utils.NewTable(1)
                    .AddText(
                        new Content()
                        {
                            Text = "Projeto(s):"
                        })
                    .AddText(
                        new Content()
                        {
                            Text =
                                fichaInscricao.Proponente.Tipo == TipoPessoa.FISICA
                               ? fichaInscricao.Proponente.OutrosProjetosParticipantes
                               : fichaInscricao.Proponente.Dirigente.OutrosProjetosParticipantes,
                            Alignment = Element.ALIGN_JUSTIFIED_ALL,
                            Padding = new Padding
                            {
                                Left = 20
                            }
                        }));
            }
            #endregion

            // The project section is collected in one table and added to the document only at the
            // end.
            var __table = ITextFunctionalLib.Utils.Utils.NewTable(1);

            __table.AddBlankLine(2);

            #region "Mostra dados de identificação do projeto"

            __table.AddText(
                new Content()
                {
                    Text = "DADOS DE IDENTIFICAÇÃO DO PROJETO",
                    Font = Fonts.Bold,
                    HorizontalAlignment = Element.ALIGN_CENTER
                });

            #region "Mostra a data de envio da inscrição"
            __table.AddBlankLine(1);

            __table.AddText(
                new Content()
                {
                    Text = "DATA E HORA DO ENVIO DA INSCRIÇÃO",
                    Font = Fonts.Bold,
                    Alignment = Element.ALIGN_CENTER
                });

            #region "if Data Envio"
            // A sent form shows its finalization time as day/month/year followed by 24-hour
            // hour:minute. An unsent form shows [NÃO ENVIADO] with 5 points of bottom padding and
            // no explicit alignment.
            if (fichaInscricao.DataFinalizacao.HasValue)
            {
                __table.AddContents(
                    new Content()
                    {
                        Text = fichaInscricao.DataFinalizacao.Value.ToString("dd/MM/yyyy - HH:mm"),
                        Font = Fonts.Bold,
                        Alignment = Element.ALIGN_CENTER

                    });
            }

            #endregion
            else
            {
                __table.AddContents(
                    new Content()
                    {
                        Text = "[NÃO ENVIADO]",
                        Font = Fonts.Bold,
                        Padding = new Padding
                        {
                            Botton = 5
                        }
                    });
            }

            #endregion

            #region "Mostra o titulo do projeto"
            __table.AddBlankLine(2);

            __table.AddText(
                new Content()
                {
                    Text = "- TÍTULO",
                    Alignment = Element.ALIGN_CENTER
                });

            __table.AddText(
                new Content
                {
                    Text = fichaInscricao.Titulo,
                    Font = Fonts.Bold,
                    Alignment = Element.ALIGN_CENTER
                });
            #endregion

            #region "Mostar dados referente a modalidade"
            __table.AddBlankLine(2);

            __table.AddText(
                new Content()
                {
                    Text = "- MODALIDADE",
                    Alignment = Element.ALIGN_CENTER
                });

            // Edital, Modalidade and Modulo are dereferenced directly, so all three must be loaded
            // on the form.
            __table.AddTextFormated(
                new Content()
                {
                    Text = "Edital: {0}"
                },
                fichaInscricao.Edital.Descricao);

            __table.AddTextFormated(
                new Content()
                {
                    Text = "Modalidade: {0}"
                },
                fichaInscricao.Modalidade.Descricao);

            __table.AddTextFormated(
                new Content()
                {
                    Text = "Módulo: {0}"
                },
                fichaInscricao.Modulo.Descricao);

            // The prize is formatted as currency with the pt-BR culture, whatever the server
            // culture is: 1500.5 becomes R$ 1.500,50.
            __table.AddTextFormated(
                new Content()
                {
                    Text = "Valor do prêmio: {0}"
                },
                string.Format(
                    CultureInfo.GetCultureInfo("pt-BR"),
                    "{0:C}",
                    fichaInscricao.Modulo.Valor));
            #endregion

            __table.AddBlankLine(2);

            #endregion

            // Adding the table last puts the project section after the proponent section and any
            // project list.
            doc.Add(__table);
        }
    }
}
