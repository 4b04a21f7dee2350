/*
 * Collects rule failures for one entity at a time and throws them together. ValidatePost or
 * ValidatePut stores the entity and the operation, then the subclass's CommonValidations calls the
 * protected rule helpers, and each failing helper adds its message and returns false. Helpers
 * taking a ValidationType run only for Both or the matching operation; those taking a custom
 * message always run. The CPF, CNPJ and email checks accept blank values, leaving emptiness to the
 * required length checks.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using FrameworkWebApi.DataAccess;
using FrameworkWebApi.Validations;

namespace FrameworkWebApi.Entities
{
    /// <summary>
    /// Base of the entity validators: rules add messages to ValidationsContainer, and
    /// ValidatePost/ValidatePut throw a ValidationException carrying all of them.
    /// </summary>
    public abstract class EntityValidator<T>
    {
        private const string Obrigatorio = "O campo {0} é obrigatório.";
        private const string TamanhoMaximo = "O campo {0} tem o tamanho máximo permitido de: {1} caracteres.";
        private const string CpfInvalido = "O CPF informado no campo {0} é inválido.";
        private const string EmailInvalido = "O email informado no campo {0} é inválido.";

        /// <summary>
        /// State shared between Validate and the rule helpers, so one instance validates one entity
        /// at a time.
        /// </summary>
        protected T _entity;
        private ValidationType _operation = ValidationType.Both;

        protected ValidationsContainer ValidationsContainer { get; } = new ValidationsContainer();

        protected abstract void CommonValidations(IEntityRepository<T> repository);

        public void ValidatePost(T entity, IEntityRepository<T> repository)
        {
            Validate(entity, repository, ValidationType.Insert);
        }

        public void ValidatePut(T entity, IEntityRepository<T> repository)
        {
            Validate(entity, repository, ValidationType.Update);
        }

        private void Validate(T entity, IEntityRepository<T> repository, ValidationType operation)
        {
            _entity = entity;
            // Decides which ValidationType-restricted helpers apply during the rules that follow.
            _operation = operation;
            CommonValidations(repository);
            ValidationsContainer.Validate();
        }

        /// <summary>
        /// The property name is not kept; only the message reaches the container.
        /// </summary>
        protected void AddValidation(string property, string message)
        {
            ValidationsContainer.Add(message);
        }

        protected bool PropertyIsValid<TProp>(Expression<Func<T, TProp>> property, Func<T, bool> rule, string message)
        {
            return PropertyIsValid(NameOf(property), rule, message);
        }

        /// <summary>
        /// A rule that reads a missing value (NullReferenceException) fails.
        /// </summary>
        protected bool PropertyIsValid(string propertyName, Func<T, bool> rule, string message)
        {
            bool valid;
            // A rule that throws any other exception propagates out of validation.
            try { valid = rule(_entity); }
            catch (NullReferenceException) { valid = false; }
            if (valid)
                return true;
            AddValidation(propertyName, message);
            return false;
        }

        protected bool PropertyLengthIsValid(string name, string value, int maxLength, bool required = false, ValidationType type = ValidationType.Both)
        {
            if (!Applies(type))
                return true;
            // Blank passes unless required; through the short-circuit, Fail runs only when the
            // value is required.
            if (string.IsNullOrWhiteSpace(value))
                return !required || Fail(name, string.Format(Obrigatorio, name));
            // Counts the characters of the untrimmed value: with maxLength 5, "abcdef" adds the
            // maximum-size message with 5.
            return value.Length <= maxLength || Fail(name, string.Format(TamanhoMaximo, name, maxLength));
        }

        protected bool PropertyLengthIsValid<TE>(Expression<Func<TE, string>> property, int maxLength, bool required, ValidationType type)
        {
            return PropertyLengthIsValid(NameOf(property), ValueOf(property), maxLength, required, type);
        }

        protected bool CpfIsValid(string name, string value, ValidationType type = ValidationType.Both)
        {
            return !Applies(type) || IsCpf(value) || Fail(name, string.Format(CpfInvalido, name));
        }

        protected bool CpfIsValid<TE>(Expression<Func<TE, string>> property, ValidationType type)
        {
            return CpfIsValid(NameOf(property), ValueOf(property), type);
        }

        protected bool CpfIsValid(Expression<Func<T, string>> property, string message)
        {
            return IsCpf(ValueOf(property)) || Fail(NameOf(property), message);
        }

        protected bool CnpjIsValid(Expression<Func<T, string>> property, string message)
        {
            return IsCnpj(ValueOf(property)) || Fail(NameOf(property), message);
        }

        protected bool EmailIsValid(string name, string value, ValidationType type = ValidationType.Both)
        {
            return !Applies(type) || IsEmail(value) || Fail(name, string.Format(EmailInvalido, name));
        }

        protected bool EmailIsValid<TE>(Expression<Func<TE, string>> property, ValidationType type)
        {
            return EmailIsValid(NameOf(property), ValueOf(property), type);
        }

        protected bool EmailIsValid(Expression<Func<T, string>> property, string message)
        {
            return IsEmail(ValueOf(property)) || Fail(NameOf(property), message);
        }

        private bool Applies(ValidationType type)
        {
            return type == ValidationType.Both || type == _operation;
        }

        private bool Fail(string name, string message)
        {
            AddValidation(name, message);
            return false;
        }

        private string ValueOf<TE>(Expression<Func<TE, string>> property)
        {
            // The cast throws InvalidCastException unless the entity is a TE; the expression is
            // compiled on every call.
            return property.Compile()((TE)(object)_entity);
        }

        private static string NameOf(LambdaExpression property)
        {
            // Unwraps a conversion such as a boxing Convert, then takes the member name; any other
            // expression yields its text.
            var body = property.Body is UnaryExpression u ? u.Operand : property.Body;
            return body is MemberExpression m ? m.Member.Name : body.ToString();
        }

        private static bool IsEmail(string value)
        {
            // After trimming, the value must have exactly one @, no whitespace, and a dot with
            // characters on both sides somewhere after the @.
            return string.IsNullOrWhiteSpace(value) || Regex.IsMatch(value.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        private static bool IsCpf(string value)
        {
            return string.IsNullOrWhiteSpace(value) || HasCheckDigits(value, 11, new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        private static bool IsCnpj(string value)
        {
            return string.IsNullOrWhiteSpace(value) || HasCheckDigits(value, 14, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        /// <summary>
        /// Brazilian modulo-11 check: the last two digits follow from the others, the first with the
        /// weights after the first one, the second with all of them.
        /// </summary>
        private static bool HasCheckDigits(string value, int length, int[] weights)
        {
            var digits = value.Where(c => c != '.' && c != '-' && c != '/' && c != ' ').ToArray();
            // Rejects a wrong digit count, any other character, and repeated digits such as
            // 000.000.000-00, which would otherwise pass because a zero sum gives check digit 0.
            if (digits.Length != length || digits.Any(c => c < '0' || c > '9') || digits.All(c => c == digits[0]))
                return false;
            // n is the index of the check digit and also the count of digits it covers.
            for (var n = length - 2; n < length; n++)
            {
                var sum = 0;
                for (var i = 0; i < n; i++)
                    sum += (digits[i] - '0') * weights[weights.Length - n + i];
                var rest = sum % 11;
                if (digits[n] - '0' != (rest < 2 ? 0 : 11 - rest))
                    return false;
            }
            return true;
        }
    }
}
