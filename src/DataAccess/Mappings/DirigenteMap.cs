/*
 * Maps a Dirigente to fensator.dirigente, with each scalar property in its own snake_case column
 * and five foreign keys. The address and declaration rows are saved and deleted along with the
 * director. The area of work, schooling level and schooling status rows are only linked.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;
using System;
using System.Linq;

namespace FENSATOR.DataAccess.Mappings
{
    public class DirigenteMap : EntityMap<Dirigente>
    {
        public DirigenteMap()
        {
            Schema("fensator");
            Table("dirigente");
            Map(x => x.Nome, "nome");
            Map(x => x.Cpf, "cpf");
            Map(x => x.Rg, "rg");
            Map(x => x.DataEmissao, "data_emissao");
            // Column names are literal and must match the table as it is. orgao_expeditor is used
            // exactly as written, here and in ProponenteMap.
            Map(x => x.OrgaoExpedidor, "orgao_expeditor");
            Map(x => x.Profissao, "profissao");
            Map(x => x.DataNascimento, "data_nascimento");
            Map(x => x.Sexo, "sexo");
            Map(x => x.Telefone, "telefone");
            Map(x => x.Celular, "celular");
            Map(x => x.Fax, "fax");
            Map(x => x.Email, "email");
            Map(x => x.AtuacaoFuncao, "atuacao_funcao");
            Map(x => x.AtuacaoArea, "atuacao_area");
            Map(x => x.CargoFuncao, "cargo_funcao");
            Map(x => x.FuncionarioPublico, "funcionario_publico");
            Map(x => x.ParticipaOutrosProjetos, "participa_outros_projetos");
            // Length(Int32.MaxValue) lifts NHibernate's default string length, so long free text
            // in these two columns is not sized as a short string.
            Map(x => x.OutrosProjetosParticipantes, "outros_projetos_participantes").Length(Int32.MaxValue);
            Map(x => x.ProjetosParticipantes, "projetos_participantes").Length(Int32.MaxValue);
            Map(x => x.PossuiProjetosAprovados, "possui_projetos_aprovados");
            Map(x => x.NomeSocial, "nome_social");
            References(x => x.Endereco, "id_endereco").Cascade.All();
            // Cascade.None means the referenced row must already be persisted when the director is
            // flushed. Otherwise NHibernate fails on a transient reference.
            References(x => x.Atuacao, "id_atuacao").Cascade.None();
            References(x => x.Declaracao, "id_declaracao").Cascade.All();
            References(x => x.Escolaridade, "id_escolaridade").Cascade.None();
            References(x => x.EscolaridadeSituacao, "id_escolaridade_situacao").Cascade.None();
        }
    }
}
