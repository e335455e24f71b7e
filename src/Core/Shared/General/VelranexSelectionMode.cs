namespace Velranex.Core.Shared.General;

public enum VelranexSelectionMode
{
    /// <summary>Offers the items whose text contains the typed text.</summary>
    Single,

    /// <summary>Offers the items whose text starts with the typed text.</summary>
    SingleFromStart
}
