using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Velranex.Core.Views.Components.DataGrid;

/// <summary>
/// One column of a DataGrid: the item's Property (sorted and filtered by its member name), shown
/// through CellTemplate; without a Property, a column of CellTemplate alone.
/// </summary>
public class DataGridColumn<TUiResult> : ComponentBase
{
    [Parameter] public Expression<Func<TUiResult, object>> Property { get; set; }
    [Parameter] public string Title { get; set; }
    [Parameter] public RenderFragment<TUiResult> CellTemplate { get; set; }

    /// <summary>
    /// Keeps the column in view when the grid scrolls sideways.
    /// </summary>
    [Parameter] public bool Sticky { get; set; }
    [Parameter] public bool Filterable { get; set; } = true;
    [Parameter] public bool Sortable { get; set; } = true;

    [CascadingParameter(Name = "DataGridDefaultSorting")]
    private (Expression<Func<TUiResult, object>> Property, SortDirection Direction)? DefaultSorting { get; set; }

    private LambdaExpression typedProperty;

    /// <summary>
    /// The member without the boxing to object, so the MudBlazor column is typed by the member
    /// (its filter fits the type) and sorts under the member's name.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (Property is null)
            return;
        typedProperty = Expression.Lambda(Unboxed(Property), Property.Parameters);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Property is null)
        {
            builder.OpenComponent<TemplateColumn<TUiResult>>(0);
        }
        else
        {
            builder.OpenComponent(0, typeof(PropertyColumn<,>).MakeGenericType(typeof(TUiResult), typedProperty.ReturnType));
            builder.AddAttribute(1, "Property", typedProperty);
        }
        builder.AddAttribute(2, "Title", Title);
        builder.AddAttribute(3, "StickyLeft", Sticky);
        builder.AddAttribute(4, "Sortable", (bool?)Sortable);
        builder.AddAttribute(5, "Filterable", (bool?)Filterable);
        if (CellTemplate is not null)
            builder.AddAttribute(6, "CellTemplate", (RenderFragment<CellContext<TUiResult>>)(cell => CellTemplate(cell.Item)));
        if (Property is not null)
            builder.AddAttribute(7, "InitialDirection", InitialDirection);
        builder.CloseComponent();
    }

    /// <summary>
    /// The grid's DefaultSorting direction when it sorts by this column's member.
    /// </summary>
    private SortDirection InitialDirection =>
        DefaultSorting is { } sorting && Property is not null && MemberName(sorting.Property) == MemberName(Property) ? sorting.Direction : SortDirection.None;

    private static string MemberName(LambdaExpression expression) =>
        Unboxed(expression) is MemberExpression member ? member.Member.Name : null;

    /// <summary>
    /// The expression's body without the conversion to object that a boxed member gets.
    /// </summary>
    private static Expression Unboxed(LambdaExpression expression) =>
        expression.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : expression.Body;
}
