using System.Linq.Expressions;

namespace Velranex.Core.Interfaces.Services;

/// <summary>
/// Turns keys into texts: a language model's member path, an enum value under a model, or a
/// free key such as a template's name.
/// </summary>
public interface ILocalizationService
{
    string GetString<TModel>(Expression<Func<TModel, string>> selector, params object[] args);

    string GetEnumAsString<TModel, TEnum>(TEnum value) where TEnum : struct, Enum;

    string GetEnumAsString<TModel>(Type enumType, object value);

    string GetStringOrDefault(string key, string defaultValue);
}
