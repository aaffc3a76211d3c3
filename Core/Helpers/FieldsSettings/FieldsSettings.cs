/*
 * Three interface-and-class pairs, all empty: each class implements its interface but declares no
 * members or behaviour.
 */
namespace Core.Helpers.FieldsSettings
{
    public interface IOrganizationFieldsSettingsHelper { }
    public class OrganizationFieldsSettingsHelper : IOrganizationFieldsSettingsHelper { }
    public interface IFormHelper { }
    public class FormHelper : IFormHelper { }
    public interface IFormListConverter { }
    public class FormListConverter : IFormListConverter { }
}
