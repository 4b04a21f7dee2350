/*
 * Validates a Proponente entity and reports each problem as a user-facing message through the base
 * EntityValidator. CommonValidations first runs the field rules in ValideProponente and then a
 * uniqueness query against the repository. Which fields are required depends on Tipo: the company
 * branch also validates a nested Dirigente, while the person branch checks the proponent's own
 * address, activity, declaration and project answers. Most rules are nested, so a length or format
 * check runs only after the presence check for the same value has passed, which keeps Length and
 * member access off null values. Every method reads the entity under test from the inherited
 * _entity field.
 */
using FENSATOR.Entities.Enums;
using FrameworkWebApi.Entities;
using System.Linq;
using System.Linq.Expressions;
using FrameworkWebApi.DataAccess;

namespace FENSATOR.Entities.Validators
{
    /// <summary>
    /// Holds no state of its own; everything it checks comes from _entity and the repository passed
    /// into CommonValidations.
    /// </summary>
    public class ProponenteValidator : FrameworkWebApi.Entities.EntityValidator<Proponente>
    {
        /// <summary>
        /// Entry point called by the base validator. The repository is needed only for the
        /// duplicate check; the field rules use _entity alone.
        /// </summary>
        protected override void CommonValidations(IEntityRepository<Proponente> repository)
        {
            // Field rules run first, so a record with bad fields and a duplicate document reports
            // both kinds of message.
            ValideProponente();
            // Skipped in effect when Tipo is null, because the method below only queries when Tipo
            // has a value.
            ValideProponenteJaCadastrado(repository);
        }

        /// <summary>
        /// Rejects a proponent whose document number already belongs to another stored record.
        /// Excluding the same Id lets an existing record be saved again without matching itself.
        /// </summary>
        private void ValideProponenteJaCadastrado(IEntityRepository<Proponente> repository)
        {
            // The cast fails with InvalidCastException if the repository is any implementation
            // other than EntityNHRepository<Proponente>, so this validator only works with that
            // repository type.
            var repositorio = (FrameworkWebApi.DataAccess.NH.EntityNHRepository<Proponente>)repository;

            // When Tipo is missing, no query runs; ValideProponente has already added the "Tipo"
            // message for that case.
            if (_entity.Tipo.HasValue)
            {
                // The enum values are compared by their names as text. Here FISICA selects the Cpf
                // query and every other value falls to the Cnpj query. This is the reverse test of
                // ValideProponente, which checks for JURIDICA.
                if (_entity.Tipo.ToString() == TipoPessoa.FISICA.ToString())
                    PropertyIsValid("Proponente", x => !repositorio.Any(p => p.Cpf == x.Cpf && p.Id != x.Id), "Proponente já cadastrado.");
                else
                    PropertyIsValid("Proponente", x => !repositorio.Any(p => p.Cnpj == x.Cnpj && p.Id != x.Id), "Proponente já cadastrado.");
            }
        }

        /// <summary>
        /// Applies the shared contact rules, then branches on Tipo into the company rules or the
        /// person rules. When Tipo is null, only the shared rules and the "Tipo" message apply.
        /// </summary>
        private void ValideProponente()
        {
            // PropertyIsValid's true result guards the length check, so a null or blank Nome gives
            // only the required-field message and never reaches Nome.Length.
            if (PropertyIsValid(x => x.Nome, x => !string.IsNullOrWhiteSpace(x.Nome), "O nome do proponente é obrigatório."))
            {
                PropertyIsValid(x => x.Nome, x => x.Nome.Length <= 250, "O nome do proponente deve ter o tamanho máximo de 250 caracteres.");
            }

            if (PropertyIsValid(x => x.Telefone, x => !string.IsNullOrWhiteSpace(x.Telefone), "O telefone do proponente é obrigatório."))
            {
                // The limit is 11 characters. A value such as "61912345678" (11 digits) passes,
                // and any separators in the text also count toward the limit.
                PropertyIsValid(x => x.Telefone, x => x.Telefone.Length <= 11, "O telefone do proponente deve ter o tamanho máximo de 11 caracteres.");
            }

            // Fax is optional: blank or null passes, and only a filled value is limited to 10
            // characters.
            PropertyIsValid(x => x.Fax, x => string.IsNullOrWhiteSpace(x.Fax) || x.Fax.Length <= 10, "O fax do proponente deve ter o tamanho máximo de 10 caracteres.");

            if (PropertyIsValid(x => x.Email, x => !string.IsNullOrWhiteSpace(x.Email), "O email do proponente é obrigatório."))
            {
                // The format check runs only for a present email of at most 250 characters, so
                // each failing email gets a single message.
                if (PropertyIsValid(x => x.Email, x => x.Email.Length <= 250, "O email do proponente deve ter o tamanho máximo de 250 caracteres."))
                {
                    EmailIsValid(x => x.Email, "O email do proponente está inválido.");
                }
            }

            // The null test and HasValue test are the same condition for a nullable value. Either
            // way, a missing date fails.
            PropertyIsValid(x => x.DataNascimento, x =>  x.DataNascimento != null && x.DataNascimento.HasValue, "A data de nascimento do proponente é obrigatória.");

            // Without Tipo, neither branch's rules run, so no CPF or CNPJ is required yet.
            if (!_entity.Tipo.HasValue)
            {
                AddValidation("Tipo", "O tipo da pessoa (física / jurídica) deve ser informado.");
            }
            else
            {
                // This matches the string comparison in ValideProponenteJaCadastrado. Only
                // JURIDICA takes the company branch, and every other value is validated as a
                // person.
                if (_entity.Tipo.ToString() == TipoPessoa.JURIDICA.ToString())
                {
                    // CnpjIsValid runs only on a non-blank Cnpj. An empty Cnpj reports only the
                    // required message.
                    if (PropertyIsValid(x => x.Cnpj, x => !string.IsNullOrWhiteSpace(x.Cnpj), "O CNPJ do proponente é obrigatório."))
                    {
                        CnpjIsValid(x => x.Cnpj, "O CNPJ do proponente está inválido.");
                    }

                    // Only presence is checked for this name; no length limit is applied to it
                    // here.
                    PropertyIsValid(x => x.NomeResponsavelEmpresa, x => !string.IsNullOrWhiteSpace(x.NomeResponsavelEmpresa), "O nome do responsável pela empresa é obrigatório.");

                    if (PropertyIsValid(x => x.RgResponsavelEmpresa, x => !string.IsNullOrWhiteSpace(x.RgResponsavelEmpresa), "O RG do responsável pela empresa é obrigatório."))
                    {
                        PropertyIsValid(x => x.RgResponsavelEmpresa, x => x.RgResponsavelEmpresa.Length <= 25, "O RG do responsável pela empresa deve ter o tamanho máximo de 25 caracteres.");
                    }

                    // The responsible person's CPF goes through the same CpfIsValid check as the
                    // proponent's own CPF in the person branch.
                    if (PropertyIsValid(x => x.CpfResponsavelEmpresa, x => !string.IsNullOrWhiteSpace(x.CpfResponsavelEmpresa), "O CPF do responsável pela empresa é obrigatório."))
                    {
                        CpfIsValid(x => x.CpfResponsavelEmpresa, "O CPF do responsável pela empresa está inválido.");
                    }

                    if (PropertyIsValid(x => x.NomeDiretorEmpresa, x => !string.IsNullOrWhiteSpace(x.NomeDiretorEmpresa), "O nome do diretor da empresa é obrigatório."))
                    {
                        // The director's name allows up to 500 characters, double the 250 used for
                        // most names, although the message text names the responsible person.
                        PropertyIsValid(x => x.NomeDiretorEmpresa, x => x.NomeDiretorEmpresa.Length <= 500, "O nome do responsável pela empresa deve ter o tamanho máximo de 500 caracteres.");
                    }

                    // FinsLucrativos is a nullable value that must be set, either true or false;
                    // only null fails.
                    PropertyIsValid(x => x.FinsLucrativos, x => x.FinsLucrativos != null && x.FinsLucrativos.HasValue, "A informação de fins lucrativos é obrigatória.");

                    // Site is optional, with the same rule as Fax: blank passes and a filled value
                    // must be at most 250 characters.
                    PropertyIsValid(x => x.Site, x => string.IsNullOrWhiteSpace(x.Site) || x.Site.Length <= 250, "O site do proponente deve ter o tamanho máximo de 250 caracteres.");

                    // In the company branch, the address, activity, declaration and project
                    // questions are asked of the Dirigente rather than of the proponent itself.
                    ValideDirigente();
                }
                else
                {
                    // The social name is optional, so only a filled value is limited to 250
                    // characters.
                    PropertyIsValid(x => x.NomeSocial, x => string.IsNullOrWhiteSpace(x.NomeSocial) || x.NomeSocial.Length <= 250, "O nome social do proponente deve ter o tamanho máximo de 250 caracteres.");

                    if (PropertyIsValid(x => x.Cpf, x => !string.IsNullOrWhiteSpace(x.Cpf), "O cpf do proponente é obrigatório."))
                    {
                        CpfIsValid(x => x.Cpf, "O CPF do proponente está inválido.");
                    }

                    if (PropertyIsValid(x => x.Rg, x => !string.IsNullOrWhiteSpace(x.Rg), "O RG do proponente é obrigatório."))
                    {
                        PropertyIsValid(x => x.Rg, x => x.Rg.Length <= 25, "O RG do proponente deve ter o tamanho máximo de 25 caracteres.");
                    }

                    if (PropertyIsValid(x => x.OrgaoExpedidor, x => !string.IsNullOrWhiteSpace(x.OrgaoExpedidor), "O órgão expedidor do proponente é obrigatório."))
                    {
                        PropertyIsValid(x => x.OrgaoExpedidor, x => x.OrgaoExpedidor.Length <= 50, "O órgão expedidor do proponente deve ter o tamanho máximo de 50 caracteres.");
                    }

                    // DataEmissao uses the same null-or-HasValue test as DataNascimento.
                    PropertyIsValid(x => x.DataEmissao, x => x.DataEmissao != null && x.DataEmissao.HasValue, "A data de emissão do proponente é obrigatória.");

                    if (PropertyIsValid(x => x.Profissao, x => !string.IsNullOrWhiteSpace(x.Profissao), "A profissão do proponente é obrigatório."))
                    {
                        PropertyIsValid(x => x.Profissao, x => x.Profissao.Length <= 250, "A profissão do proponente deve ter o tamanho máximo de 250 caracteres.");
                    }

                    if (PropertyIsValid(x => x.CargoFuncao, x => !string.IsNullOrWhiteSpace(x.CargoFuncao), "O cargo/função do proponente é obrigatório."))
                    {
                        PropertyIsValid(x => x.CargoFuncao, x => x.CargoFuncao.Length <= 250, "O cargo/função do proponente deve ter o tamanho máximo de 250 caracteres.");
                    }

                    if (PropertyIsValid(x => x.Sexo, x => !string.IsNullOrWhiteSpace(x.Sexo), "O gênero do proponente é obrigatório."))
                    {
                        PropertyIsValid(x => x.Sexo, x => x.Sexo.Length <= 50, "O gênero do proponente deve ter o tamanho máximo de 50 caracteres.");
                    }

                    // A reference with Id 0 or below counts as missing, so an Escolaridade object
                    // created without a stored Id fails just like null.
                    PropertyIsValid(x => x.Escolaridade, x => x.Escolaridade != null && x.Escolaridade.Id > 0, "A escolaridade do proponente é obrigatória.");

                    PropertyIsValid(x => x.EscolaridadeSituacao, x => x.EscolaridadeSituacao != null && x.EscolaridadeSituacao.Id > 0, "A situação da escolaridade do proponente é obrigatória.");

                    if (PropertyIsValid(x => x.Celular, x => !string.IsNullOrWhiteSpace(x.Celular), "O celular do proponente é obrigatório."))
                    {
                        PropertyIsValid(x => x.Celular, x => x.Celular.Length <= 11, "O celular do proponente deve ter o tamanho máximo de 11 caracteres.");
                    }

                    // These sub-checks run only for a person. Each reads _entity directly, and the
                    // order matters only for the order of the messages.
                    ValideAtuacaoProponente();

                    ValideEnderecoProponente();

                    ValideDeclaracaoProponente();

                    ValideProponenteParticipaOutrosProjetos();

                    ValideProponentePossuiProjetoEmLeisDeFinanciamento();
                }
            }


        }

        /// <summary>
        /// Checks the company's leader. All messages are stored under the single property
        /// Dirigente, so a caller sees them grouped there rather than by sub-field.
        /// </summary>
        private void ValideDirigente() 
        {
            // Every later check in this method, and each Valide...Dirigente helper, dereferences
            // x.Dirigente. They are reached only when this non-null check returned true.
            if (PropertyIsValid(x => x.Dirigente, x => x.Dirigente != null, "Dirigente obrigatório."))
            {
                // As with the proponent, the length check is nested so that Nome.Length is never
                // read on a null name.
                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Nome), "O nome do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Nome.Length <= 250, "O nome do dirigente deve ter o tamanho máximo de 250 caracteres.");
                }

                PropertyIsValid(x => x.Dirigente, x => string.IsNullOrWhiteSpace(x.Dirigente.NomeSocial) || x.Dirigente.NomeSocial.Length <= 250, "O nome social do dirigente deve ter o tamanho máximo de 250 caracteres.");

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Cpf), "O CPF do dirigente é obrigatório."))
                {
                    // CpfIsValid is given the nested path x.Dirigente.Cpf, while the required
                    // check above reports under Dirigente.
                    CpfIsValid(x => x.Dirigente.Cpf, "O CPF do dirigente está inválido.");
                }

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Rg), "O RG do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Rg.Length <= 25, "O RG do dirigente deve ter o tamanho máximo de 25 caracteres.");
                }

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.OrgaoExpedidor), "O órgão expedidor do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.OrgaoExpedidor.Length <= 50, "O órgão expedidor do dirigente deve ter o tamanho máximo de 50 caracteres.");
                }

                PropertyIsValid(x => x.Dirigente, x => x.Dirigente.DataEmissao != null && x.Dirigente.DataEmissao.HasValue, "A data de emissão do dirigente é obrigatória.");

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Profissao), "A profissão do dirigente é obrigatória."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Profissao.Length <= 250, "A profissão do dirigente deve ter o tamanho máximo de 250 caracteres.");
                }

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.CargoFuncao), "O cargo ou função do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.CargoFuncao.Length <= 250, "O cargo ou função do dirigente deve ter o tamanho máximo de 250 caracteres.");
                }

                // The birth date is required for the dirigente, just as DataNascimento is for
                // every proponent.
                PropertyIsValid(x => x.Dirigente, x => x.Dirigente.DataNascimento != null && x.Dirigente.DataNascimento.HasValue, "Data de nascimento do dirigente é obrigatória.");

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Sexo), "O gênero do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Sexo.Length <= 50, "O gênero do dirigente deve ter o tamanho máximo de 50 caracteres.");
                }

                PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Escolaridade != null && x.Dirigente.Escolaridade.Id > 0, "A escolaridade do dirigente é obrigatória.");

                PropertyIsValid(x => x.Dirigente, x => x.Dirigente.EscolaridadeSituacao != null && x.Dirigente.EscolaridadeSituacao.Id > 0, "A situação da escolaridade do dirigente é obrigatória.");

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Telefone), "O telefone do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Telefone.Length <= 11, "O telefone do dirigente deve ter o tamanho máximo de 11 caracteres.");
                }

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Celular), "O celular do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Celular.Length <= 11, "O celular do dirigente deve ter o tamanho máximo de 11 caracteres.");
                }

                // Fax is optional here as well: blank passes, and a filled value is limited to 10
                // characters.
                PropertyIsValid(x => x.Dirigente, x => string.IsNullOrWhiteSpace(x.Dirigente.Fax) || x.Dirigente.Fax.Length <= 10, "O fax do dirigente deve ter o tamanho máximo de 10 caracteres.");

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Email), "O email do dirigente é obrigatório."))
                {
                    if (PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Email.Length <= 250, "O email do dirigente deve ter o tamanho máximo de 250 caracteres."))
                    {
                        EmailIsValid(x => x.Dirigente.Email, "O email do dirigente está inválido.");
                    }
                }

                // These helpers read _entity.Dirigente without their own null check. They are safe
                // only because they are called from inside the non-null guard above.
                ValideAtuacaoDirigente();

                ValideEnderecoDirigente();

                ValideDeclaracaoDirigente();
                
                ValideDirigenteParticipaOutrosProjetos();

                ValideDirigentePossuiProjetoEmLeisDeFinanciamento();
            }
        }

        /// <summary>
        /// Called only for a person. The Endereco object must exist, and then all seven fields are
        /// required, each with its own length limit.
        /// </summary>
        private void ValideEnderecoProponente()
        {
            // Every sub-check below reads x.Endereco and relies on this guard passing first.
            if (PropertyIsValid(x => x.Endereco, x => x.Endereco != null, "O endereço do proponente é obrigatório."))
            {
                if (PropertyIsValid(x => x.Endereco, x => !string.IsNullOrWhiteSpace(x.Endereco.Cep), "O CEP do endereço do proponente é obrigatório."))
                {
                    PropertyIsValid(x => x.Endereco, x => x.Endereco.Cep.Length <= 10, "O CEP do endereço do proponente deve ter o tamanho máximo de 10 caracteres.");
                }

                if (PropertyIsValid(x => x.Endereco, x => !string.IsNullOrWhiteSpace(x.Endereco.Bairro), "O bairro do endereço do proponente é obrigatório."))
                {
                    PropertyIsValid(x => x.Endereco, x => x.Endereco.Bairro.Length <= 200, "O bairro do endereço do proponente deve ter o tamanho máximo de 200 caracteres.");
                }

                if (PropertyIsValid(x => x.Endereco, x => !string.IsNullOrWhiteSpace(x.Endereco.Logradouro), "O logradouro do endereço do proponente é obrigatório."))
                {
                    PropertyIsValid(x => x.Endereco, x => x.Endereco.Logradouro.Length <= 250, "O logradouro do endereço do proponente deve ter o tamanho máximo de 250 caracteres.");
                }

                if (PropertyIsValid(x => x.Endereco, x => !string.IsNullOrWhiteSpace(x.Endereco.Municipio), "O município do endereço do proponente é obrigatório."))
                {
                    PropertyIsValid(x => x.Endereco, x => x.Endereco.Municipio.Length <= 200, "O município do endereço do proponente deve ter o tamanho máximo de 200 caracteres.");
                }

                if (PropertyIsValid(x => x.Endereco, x => !string.IsNullOrWhiteSpace(x.Endereco.UF), "A UF do endereço do proponente é obrigatória."))
                {
                    // UF allows at most 2 characters. A two-letter state code passes and a full
                    // state name fails.
                    PropertyIsValid(x => x.Endereco, x => x.Endereco.UF.Length <= 2, "A UF do endereço do proponente deve ter o tamanho máximo de 2 caracteres.");
                }

                // Complemento is treated as required here, unlike optional fields such as Fax and
                // Site.
                if (PropertyIsValid(x => x.Endereco, x => !string.IsNullOrWhiteSpace(x.Endereco.Complemento), "O complemento do endereço do proponente é obrigatório."))
                {
                    PropertyIsValid(x => x.Endereco, x => x.Endereco.Complemento.Length <= 250, "O complemento do endereço do proponente deve ter o tamanho máximo de 250 caracteres.");
                }

                if (PropertyIsValid(x => x.Endereco, x => !string.IsNullOrWhiteSpace(x.Endereco.Numero), "O número do endereço do proponente é obrigatório."))
                {
                    PropertyIsValid(x => x.Endereco, x => x.Endereco.Numero.Length <= 50, "O número do endereço do proponente deve ter o tamanho máximo de 50 caracteres.");
                }
            }
        }

        /// <summary>
        /// Mirrors ValideEnderecoProponente for the dirigente's address, with all messages stored
        /// under Dirigente.
        /// </summary>
        private void ValideEnderecoDirigente()
        {
            // Dereferences x.Dirigente without testing it, so this method must run only after the
            // Dirigente non-null check.
            if (PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Endereco != null, "O endereço do dirigente é obrigatório."))
            {
                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Endereco.Cep), "O CEP do endereço do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Endereco.Cep.Length <= 10, "O CEP do endereço do dirigente deve ter o tamanho máximo de 10 caracteres.");
                }

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Endereco.Bairro), "O bairro do endereço do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Endereco.Bairro.Length <= 200, "O bairro do endereço do dirigente deve ter o tamanho máximo de 200 caracteres.");
                }

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Endereco.Logradouro), "O logradouro do endereço do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Endereco.Logradouro.Length <= 250, "O logradouro do endereço do dirigente deve ter o tamanho máximo de 250 caracteres.");
                }

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Endereco.Municipio), "O município do endereço do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Endereco.Municipio.Length <= 200, "O município do endereço do dirigente deve ter o tamanho máximo de 200 caracteres.");
                }

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Endereco.UF), "A UF do endereço do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Endereco.UF.Length <= 2, "A UF do endereço do dirigente deve ter o tamanho máximo de 2 caracteres.");
                }

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Endereco.Complemento), "O complemento do endereço do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Endereco.Complemento.Length <= 250, "O complemento do endereço do dirigente deve ter o tamanho máximo de 250 caracteres.");
                }

                if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.Endereco.Numero), "O número do endereço do dirigente é obrigatório."))
                {
                    PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Endereco.Numero.Length <= 50, "O número do endereço do dirigente deve ter o tamanho máximo de 50 caracteres.");
                }
            }
        }

        /// <summary>
        /// Requires an activity and then, depending on which one, a free-text area and function.
        /// For example, Estudante needs both AtuacaoArea and AtuacaoFuncao, Outra or NaoTrabalha
        /// needs only AtuacaoArea, and any other activity needs neither.
        /// </summary>
        private void ValideAtuacaoProponente() 
        {
            // A reference with Id 0 or below counts as missing, and the direct _entity.Atuacao.Id
            // reads below depend on this check passing.
            if(PropertyIsValid(x => x.Atuacao, x => x.Atuacao != null && x.Atuacao.Id > 0, "A atuação do proponente é obrigatória."))
            {
                // The Id is compared with AtuacaoEnum members, so the activity's stored Id must
                // match those enum values.
                if(_entity.Atuacao.Id == AtuacaoEnum.Estudante || _entity.Atuacao.Id == AtuacaoEnum.NaoTrabalha || _entity.Atuacao.Id == AtuacaoEnum.Outra)
                {
                    if (PropertyIsValid(x => x.AtuacaoArea, x => !string.IsNullOrWhiteSpace(x.AtuacaoArea), "A área de atuação do proponente é obrigatória."))
                    {
                        PropertyIsValid(x => x.AtuacaoArea, x => x.AtuacaoArea.Length <= 250, "A área de atuação do proponente deve ter o tamanho máximo de 250 caracteres.");
                    }
                }

                // Kept separate from the check above because Estudante is the only activity that
                // also needs a function.
                if(_entity.Atuacao.Id == AtuacaoEnum.Estudante)
                {
                    if (PropertyIsValid(x => x.AtuacaoFuncao, x => !string.IsNullOrWhiteSpace(x.AtuacaoFuncao), "A função de atuação do proponente é obrigatória."))
                    {
                        PropertyIsValid(x => x.AtuacaoFuncao, x => x.AtuacaoFuncao.Length <= 250, "A função de atuação do proponente deve ter o tamanho máximo de 250 caracteres.");
                    }
                }

            }
        }

        /// <summary>
        /// Same rules as ValideAtuacaoProponente, applied to the dirigente, with every message
        /// stored under Dirigente.
        /// </summary>
        private void ValideAtuacaoDirigente()
        {
            if (PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Atuacao != null && x.Dirigente.Atuacao.Id > 0, "A atuação do dirigente é obrigatória."))
            {
                // Reaching this line means Dirigente and its Atuacao are non-null, because of the
                // guard above and the caller's guard.
                if (_entity.Dirigente.Atuacao.Id == AtuacaoEnum.Estudante || _entity.Dirigente.Atuacao.Id == AtuacaoEnum.NaoTrabalha || _entity.Dirigente.Atuacao.Id == AtuacaoEnum.Outra)
                {
                    if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.AtuacaoArea), "A área de atuação do dirigente é obrigatória."))
                    {
                        PropertyIsValid(x => x.Dirigente, x => x.Dirigente.AtuacaoArea.Length <= 250, "A área de atuação do dirigente deve ter o tamanho máximo de 250 caracteres.");
                    }
                }

                if (_entity.Dirigente.Atuacao.Id == AtuacaoEnum.Estudante)
                {
                    if (PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.AtuacaoFuncao), "A função de atuação do dirigente é obrigatória."))
                    {
                        PropertyIsValid(x => x.Dirigente, x => x.Dirigente.AtuacaoFuncao.Length <= 250, "A função de atuação do dirigente deve ter o tamanho máximo de 250 caracteres.");
                    }
                }
            }
        }

        /// <summary>
        /// A public employee skips the declaration entirely. Anyone else must attach a non-empty
        /// file within the size limit.
        /// </summary>
        private void ValideDeclaracaoProponente()
        {
            if (!_entity.FuncionarioPublico)
            {
                if(PropertyIsValid(x => x.Declaracao, x => x.Declaracao != null,  "A declaração do proponente é obrigatória."))
                {
                    // A Conteudo that is null and one of zero length are both treated as no file
                    // attached.
                    if(PropertyIsValid(x => x.Declaracao, x => x.Declaracao.Conteudo != null && x.Declaracao.Conteudo.Length > 0, "O arquivo da declaração do proponente é obrigatório."))
                    {
                        // Tamanho is compared with 10 as stored. No size is derived here from
                        // Conteudo's length, so Tamanho must already be in the unit the message
                        // states.
                        PropertyIsValid(x => x.Declaracao, x => x.Declaracao.Tamanho <= 10, "O tamanho do arquivo da declaração do proponente deve ser de no máximo 10 MB.");
                    }
                }
            }
        }

        /// <summary>
        /// Same declaration rule for the dirigente. It reads _entity.Dirigente directly and relies
        /// on the caller's non-null guard.
        /// </summary>
        private void ValideDeclaracaoDirigente()
        {
            if (!_entity.Dirigente.FuncionarioPublico)
            {
                if (PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Declaracao != null, "A declaração do dirigente é obrigatória."))
                {
                    if (PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Declaracao.Conteudo != null && x.Dirigente.Declaracao.Conteudo.Length > 0, "O arquivo da declaração do dirigente é obrigatório."))
                    {
                        PropertyIsValid(x => x.Dirigente, x => x.Dirigente.Declaracao.Tamanho <= 10, "O tamanho do arquivo da declaração do dirigente deve ser de no máximo 10 MB.");
                    }
                }
            }
        }

        /// <summary>
        /// A conditional requirement: when ParticipaOutrosProjetos is false, any text in
        /// OutrosProjetosParticipantes is neither required nor checked.
        /// </summary>
        private void ValideProponenteParticipaOutrosProjetos()
        {
            if(_entity.ParticipaOutrosProjetos)
            {
                // Only presence is enforced; no length limit applies to this text here.
                PropertyIsValid(x => x.OutrosProjetosParticipantes, x => !string.IsNullOrWhiteSpace(x.OutrosProjetosParticipantes), "Quando o proponente participa de outro(s) projeto(s) inscrito(s) a informação do(s) projeto(s) é obrigatória.");
            }

        }

        /// <summary>
        /// Same pattern as above: the list of approved projects is required only when
        /// PossuiProjetosAprovados is true.
        /// </summary>
        private void ValideProponentePossuiProjetoEmLeisDeFinanciamento()
        {
            if(_entity.PossuiProjetosAprovados)
            {
                PropertyIsValid(x => x.ProjetosParticipantes, x => !string.IsNullOrWhiteSpace(x.ProjetosParticipantes), "Quando o proponente já teve projeto(s) aprovado(s) em leis de financiamento a informação do(s) projeto(s) é obrigatória.");
            }
        }

        /// <summary>
        /// Dirigente version of the other-projects rule, with the message stored under Dirigente.
        /// It relies on Dirigente being non-null.
        /// </summary>
        private void ValideDirigenteParticipaOutrosProjetos()
        {
            if (_entity.Dirigente.ParticipaOutrosProjetos)
            {
                PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.OutrosProjetosParticipantes), "Quando o dirigente participa de outro(s) projeto(s) inscrito(s) a informação do(s) projeto(s) é obrigatória.");
            }
        }

        /// <summary>
        /// Dirigente version of the approved-projects rule. Like the other dirigente helpers, it
        /// runs only inside ValideDirigente's non-null guard.
        /// </summary>
        private void ValideDirigentePossuiProjetoEmLeisDeFinanciamento()
        {
            if (_entity.Dirigente.PossuiProjetosAprovados)
            {
                PropertyIsValid(x => x.Dirigente, x => !string.IsNullOrWhiteSpace(x.Dirigente.ProjetosParticipantes), "Quando o dirigente já teve projeto(s) aprovado(s) em leis de financiamento a informação do(s) projeto(s) é obrigatória.");
            }
        }

    }
}
