// Stand-in for the maker's Prisarix.Common.CodeConventions attributes: markers only, as in the maker's library.
namespace Prisarix.Common.CodeConventions.Attributes
{
    [AttributeUsage(AttributeTargets.Struct)]
    public sealed class StructShouldBeCheckedBeforeUseAttribute(string checkMember) : Attribute
    {
        public string CheckMember { get; } = checkMember;
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class InheritedAttribute : Attribute;

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DocumentationAttribute : Attribute
    {
        public string Url { get; set; }
    }
}
