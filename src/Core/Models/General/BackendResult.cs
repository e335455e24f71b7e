namespace Velranex.Core.Models.General;

/// <summary>
/// Outcome of a backend call, handed to the caller's callback.
/// </summary>
public class BackendResult
{
    public bool IsSuccessful { get; set; }

    public string Message { get; set; }

    public static BackendResult Success() => new() { IsSuccessful = true };

    public static BackendResult Failure(string message) => new() { IsSuccessful = false, Message = message };
}
