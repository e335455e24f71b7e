namespace Velranex.Core.Models.General.BaseClasses;

public class NamedEntity
{
    public int EntryId { get; set; }

    /// <summary>
    /// A localization key; the views show its text through GetStringOrDefault.
    /// </summary>
    public string Name { get; set; }
}
