/*
 * Maps Proponente to fensator.proponente. The company columns, from cnpj to nome_diretor_empresa,
 * sit beside the same personal columns DirigenteMap uses, plus usuario. The address, declaration
 * and linked director are cascaded on every save and delete. The area of work and schooling rows
 * are only referenced.
 */
using FENSATOR.Entities;
using FrameworkWebApi.DataAccess.NH;
using System;
using System.Linq;

namespace FENSATOR.DataAccess.Mappings
{
    public class ProponenteMap : EntityNHMap<Proponente>
    {
        public ProponenteMap()
        {
            Schema("fensator");
            Table("proponente");
            // The Tipo property is stored in tipo_proponente, not in a column named tipo.
            Map(x => x.Tipo, "tipo_proponente");
            Map(x => x.Cnpj, "cnpj");
            Map(x => x.Site, "site");
            Map(x => x.FinsLucrativos, "fins_lucrativos");
            Map(x => x.NomeResponsavelEmpresa, "nome_responsavel_empresa");
            Map(x => x.RgResponsavelEmpresa, "rg_responsavel_empresa");
            Map(x => x.CpfResponsavelEmpresa, "cpf_responsavel_empresa");
            Map(x => x.NomeDiretorEmpresa, "nome_diretor_empresa");
            Map(x => x.Nome, "nome");
            Map(x => x.Cpf, "cpf");
            Map(x => x.Rg, "rg");
            Map(x => x.DataEmissao, "data_emissao");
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
            // The large length keeps these free-text lists from being sized as default-length
            // strings.
            Map(x => x.OutrosProjetosParticipantes, "outros_projetos_participantes").Length(Int32.MaxValue);
            Map(x => x.ProjetosParticipantes, "projetos_participantes").Length(Int32.MaxValue);
            Map(x => x.PossuiProjetosAprovados, "possui_projetos_aprovados");
            Map(x => x.Usuario, "usuario");
            Map(x => x.NomeSocial, "nome_social");
            References(x => x.Endereco, "id_endereco").Cascade.All();
            // Lookup references with Cascade.None must point at rows that are already saved, or
            // the flush fails on a transient entity.
            References(x => x.Atuacao, "id_atuacao").Cascade.None();
            References(x => x.Declaracao, "id_declaracao").Cascade.All();
            References(x => x.Escolaridade, "id_escolaridade").Cascade.None();
            References(x => x.EscolaridadeSituacao, "id_escolaridade_situacao").Cascade.None();
            // Cascade.All means that saving a proponent also saves its Dirigente row, and deleting
            // the proponent deletes that row, including the director's own cascaded address and
            // declaration.
            References(x => x.Dirigente, "id_dirigente").Cascade.All();
        }
    }
}
