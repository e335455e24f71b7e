using System.Globalization;
using System.Linq.Expressions;
using System.Text.Json;
using Velranex.Core.Interfaces.Services;

namespace Velranex.Core.Views.Services;

/// <summary>
/// One key -> text table. A language model's texts are keyed by the model's name and the member
/// path ("WorkflowLanguageModel.Menu.Root"), an enum value's by the model's name, the enum's name
/// and the value ("WorkflowLanguageModel.WorkflowStatus.Active"). The texts of the language models
/// ship as embedded "*LanguageModel.json" files; other keys are added with AddTexts.
/// </summary>
public class LocalizationService : ILocalizationService
{
    private readonly Dictionary<string, string> texts = new();

    public LocalizationService()
    {
        var assembly = typeof(LocalizationService).Assembly;
        foreach (var name in assembly.GetManifestResourceNames().Where(x => x.EndsWith("LanguageModel.json")))
        {
            using var stream = assembly.GetManifestResourceStream(name)!;
            using var document = JsonDocument.Parse(stream);
            var model = Path.GetFileNameWithoutExtension(name).Split('.').Last();
            Flatten(model, document.RootElement);
        }
    }

    /// <summary>
    /// Adds texts under free keys, such as the names of templates.
    /// </summary>
    public void AddTexts(IEnumerable<KeyValuePair<string, string>> keyedTexts)
    {
        foreach (var (key, text) in keyedTexts)
        {
            texts[key] = text;
        }
    }

    public string GetString<TModel>(Expression<Func<TModel, string>> selector, params object[] args)
    {
        var path = new Stack<string>();
        for (var expression = selector.Body as MemberExpression; expression is not null; expression = expression.Expression as MemberExpression)
        {
            path.Push(expression.Member.Name);
        }
        return Format($"{typeof(TModel).Name}.{string.Join('.', path)}", args);
    }

    public string GetEnumAsString<TModel, TEnum>(TEnum value) where TEnum : struct, Enum
        => GetEnumAsString<TModel>(typeof(TEnum), value);

    public string GetEnumAsString<TModel>(Type enumType, object value)
        => Format($"{typeof(TModel).Name}.{enumType.Name}.{Enum.GetName(enumType, value)}");

    public string GetStringOrDefault(string key, string defaultValue)
        => key is not null && texts.TryGetValue(key, out var text) ? text : defaultValue;

    /// <summary>
    /// The text under the key, formatted with the args; the key itself where there is no text.
    /// </summary>
    private string Format(string key, params object[] args)
    {
        if (!texts.TryGetValue(key, out var text))
        {
            return key;
        }
        return args is { Length: > 0 } ? string.Format(CultureInfo.CurrentCulture, text, args) : text;
    }

    private void Flatten(string prefix, JsonElement element)
    {
        if (element.ValueKind != JsonValueKind.Object)
        {
            texts[prefix] = element.GetString();
            return;
        }
        foreach (var property in element.EnumerateObject())
        {
            Flatten($"{prefix}.{property.Name}", property.Value);
        }
    }
}
