/*
 * Lays out a heading tag around the five-letter text "Title" inside a block container and fits the
 * container to it. Under the stub's layout the text box is length × font size / 2 wide and font
 * size high. The container is therefore top margin + heading height + bottom margin tall.
 */
using UnityEngine;
using Xunit;

public class HeadingTests
{
    static dfMarkupBox Layout(string tagName, int fontSize, string margin = null)
    {
        var tag = new dfMarkupTag(tagName);
        if (margin != null) tag.Attributes.Add(new dfMarkupAttribute("margin", margin));
        tag.ChildNodes.Add(new dfMarkupString("Title"));
        var container = new dfMarkupBox(null, dfMarkupDisplayType.block, new dfMarkupStyle());
        // The base size is 12 and the align is Center; the heading is expected to replace both,
        // with its own size and Left.
        new dfMarkupTagHeading(tag).PerformLayout(container, new dfMarkupStyle { FontSize = fontSize, Align = dfMarkupTextAlign.Center });
        container.FitToContents();
        return container;
    }

    [Theory]
    [InlineData("h1", 24, 15)]
    [InlineData("h2", 18, 13)]
    [InlineData("h3", 16, 13)]
    [InlineData("h4", 13, 0)]
    [InlineData("h5", 10, 15)]
    [InlineData("h6", 9, 15)]
    public void Heading_ScalesTheFontBoldLeftWithVerticalMarginsFromItsSpacing(string tagName, int fontSize, int margin)
    {
        // For example, h1 on base 12 gives font size 24 and margins of 15, so the container is 15
        // + 24 + 15 = 54 tall.
        var container = Layout(tagName, 12);
        var heading = container.Children[0];

        Assert.Equal(fontSize, heading.Style.FontSize);
        Assert.Equal(FontStyle.Bold, heading.Style.FontStyle);
        Assert.Equal(dfMarkupTextAlign.Left, heading.Style.Align);
        Assert.Equal(margin, heading.Margins.top);
        Assert.Equal(margin, heading.Margins.bottom);
        Assert.Equal(0, heading.Margins.left);
        Assert.Equal(fontSize, heading.Height);
        Assert.Equal(margin * 2 + fontSize, container.Height);
    }

    [Fact]
    public void MarginAttribute_ReplacesTheDerivedMargins()
    {
        var container = Layout("h1", 12, "2 4");
        var heading = container.Children[0];

        Assert.Equal(2, heading.Margins.top);
        Assert.Equal(2, heading.Margins.bottom);
        Assert.Equal(4, heading.Margins.left);
        Assert.Equal(4, heading.Margins.right);
        // "2 4" parses as 2 for top and bottom and 4 for left and right, so the width is 5 × 24 /
        // 2 = 60, plus 4 + 4, giving 68.
        Assert.Equal(5 * 24 / 2 + 8, container.Width);
    }
}
