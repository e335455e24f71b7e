/*
 * Renders one participant as a single row: an uppercased label from the pair's key, then a link to
 * the users search page showing the person's name in bold. BuildRenderTree opens a MudStack whose
 * content is BuildStackContent, which in turn hands BuildLinkContent to the MudLink, so each
 * fragment reads Participant when it renders.
 */
using Velranex.Core.Models.User;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace Velranex.Workflow.Views.Components;

public class WorkflowParticipantsCard
    : ComponentBase
{
    /// <summary>
    /// The key becomes the label text and the value supplies the username for the link and the
    /// displayed name.
    /// </summary>
    [Parameter]
    public KeyValuePair<string, UserBaseData> Participant { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Sequence numbers are fixed literals, so the diff can match frames between renders; keep
        // them unique and unchanged when editing.
        builder.OpenComponent<MudStack>(0);
        builder.AddAttribute(1, nameof(MudStack.Spacing), 2);
        builder.AddAttribute(2, nameof(MudStack.Row), true);
        builder.AddAttribute(3, nameof(MudStack.ChildContent), (RenderFragment)BuildStackContent);
        builder.CloseComponent();
    }

    private void BuildStackContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(4);
        builder.AddAttribute(5, nameof(MudText.Align), Align.Start);
        builder.AddAttribute(6, nameof(MudText.Typo), Typo.body2);
        // For a key of "reviewer" the label reads "REVIEWER: ".
        builder.AddAttribute(7, nameof(MudText.ChildContent), (RenderFragment)(roleBuilder =>
            roleBuilder.AddContent(8, Participant.Key.ToUpper() + ": ")));
        builder.CloseComponent();

        builder.AddMarkupContent(9, "\r\n    ");

        builder.OpenComponent<MudLink>(10);
        builder.AddAttribute(11, nameof(MudLink.Underline), Underline.None);
        // A null Value yields "./users?search=" with an empty search; the username is appended
        // escaped, so characters such as & or + stay part of the search.
        builder.AddAttribute(12, nameof(MudLink.Href), "./users?search=" + Uri.EscapeDataString(Participant.Value?.Username ?? ""));
        builder.AddAttribute(13, nameof(MudLink.ChildContent), (RenderFragment)BuildLinkContent);
        builder.CloseComponent();
    }

    private void BuildLinkContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(14);
        builder.AddAttribute(15, nameof(MudText.Align), Align.Start);
        builder.AddAttribute(16, nameof(MudText.Typo), Typo.body2);
        builder.AddAttribute(17, nameof(MudText.ChildContent), (RenderFragment)(nameBuilder =>
        {
            nameBuilder.OpenElement(18, "strong");
            // When Value is null, an empty strong element is rendered.
            nameBuilder.AddContent(19, Participant.Value?.PersonName);
            nameBuilder.CloseElement();
        }));
        builder.CloseComponent();
    }
}
