namespace FrameworkWebApi.Validations
{
    /// <summary>
    /// When a rule applies: on insert (ValidatePost), on update (ValidatePut) or both.
    /// </summary>
    public enum ValidationType
    {
        Both = 0,
        Insert = 1,
        Update = 2
    }
}
