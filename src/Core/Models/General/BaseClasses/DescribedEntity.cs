namespace Velranex.Core.Models.General.BaseClasses;

public class DescribedEntity : NamedEntity
{
    /// <summary>
    /// A localization key, like Name.
    /// </summary>
    public string Description { get; set; }
}
