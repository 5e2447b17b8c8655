// Stand-in for the Daikon Forge (dfGUI) interface library: only the controls and markup members that
// these scripts call. A click on a shown control calls OnClick on the scripts of its object and of
// its parents; the markup lays text out with a plain size estimate, not real font metrics.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class dfMouseEventArgs
{
    public dfControl Source;
}

public class dfControl : MonoBehaviour
{
    public int ZOrder;

    public void Click() { Raise("OnClick"); }
    public void DoubleClick() { Raise("OnDoubleClick"); }

    void Raise(string message)
    {
        if (!gameObject.activeInHierarchy) return;
        var args = new dfMouseEventArgs { Source = this };
        for (var t = transform; t != null; t = t.parent)
            foreach (var script in t.gameObject.Behaviours()) script.Send(message, this, args);
    }
}

public class dfLabel : dfControl { public string Text = ""; }
public class dfButton : dfControl { public string Text = ""; }
public class dfTextbox : dfControl { public string Text = ""; }

public class dfSlicedSprite : dfControl
{
    public float FillAmount = 1;
    public Color Color = Color.white;
}

// Markup

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class dfMarkupTagInfoAttribute : Attribute
{
    public string TagName;
    public dfMarkupTagInfoAttribute(string tagName) { TagName = tagName; }
}

public enum dfMarkupDisplayType { inline, block }
public enum dfMarkupTextAlign { Left, Right, Center, Justify }

public struct dfMarkupStyle
{
    public int FontSize;
    public FontStyle FontStyle;
    public dfMarkupTextAlign Align;
}

public struct dfMarkupBorders
{
    public int left, right, top, bottom;

    /// <summary>One to four numbers, as a CSS margin: all; vertical horizontal; top horizontal
    /// bottom; top right bottom left.</summary>
    public static dfMarkupBorders Parse(string value)
    {
        var n = value.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        int top = n[0], right = n.Length > 1 ? n[1] : top, bottom = n.Length > 2 ? n[2] : top;
        return new dfMarkupBorders { top = top, right = right, bottom = bottom, left = n.Length > 3 ? n[3] : right };
    }

    public override string ToString() { return string.Format("top {0}, right {1}, bottom {2}, left {3}", top, right, bottom, left); }
}

public class dfMarkupAttribute
{
    public string Name, Value;
    public dfMarkupAttribute(string name, string value) { Name = name; Value = value; }
}

public abstract class dfMarkupElement
{
    public readonly List<dfMarkupElement> ChildNodes = new List<dfMarkupElement>();

    public void PerformLayout(dfMarkupBox container, dfMarkupStyle style) { _PerformLayoutImpl(container, style); }

    protected abstract void _PerformLayoutImpl(dfMarkupBox container, dfMarkupStyle style);
}

/// <summary>A run of text: one line, each character half the font size wide.</summary>
public class dfMarkupString : dfMarkupElement
{
    public readonly string Text;
    public dfMarkupString(string text) { Text = text; }

    protected override void _PerformLayoutImpl(dfMarkupBox container, dfMarkupStyle style)
    {
        container.AddChild(new dfMarkupBox(this, dfMarkupDisplayType.inline, style) { Width = Text.Length * style.FontSize / 2, Height = style.FontSize });
    }
}

public class dfMarkupTag : dfMarkupElement
{
    public readonly string TagName;
    public readonly List<dfMarkupAttribute> Attributes = new List<dfMarkupAttribute>();

    public dfMarkupTag(string tagName) { TagName = tagName; }

    public dfMarkupTag(dfMarkupTag original)
    {
        TagName = original.TagName;
        Attributes.AddRange(original.Attributes);
        ChildNodes.AddRange(original.ChildNodes);
    }

    public dfMarkupAttribute findAttribute(string name) { return Attributes.FirstOrDefault(a => a.Name == name); }

    /// <summary>Applies the tag's own "font-size" attribute.</summary>
    protected dfMarkupStyle applyTextStyleAttributes(dfMarkupStyle style)
    {
        var size = findAttribute("font-size");
        if (size != null) style.FontSize = int.Parse(size.Value);
        return style;
    }

    protected override void _PerformLayoutImpl(dfMarkupBox container, dfMarkupStyle style)
    {
        foreach (var child in ChildNodes) child.PerformLayout(container, style);
    }
}

public class dfMarkupBox
{
    public readonly dfMarkupElement Element;
    public readonly dfMarkupDisplayType Display;
    public readonly dfMarkupStyle Style;
    public readonly List<dfMarkupBox> Children = new List<dfMarkupBox>();
    public dfMarkupBorders Margins;
    public int Width, Height;

    public dfMarkupBox(dfMarkupElement element, dfMarkupDisplayType display, dfMarkupStyle style)
    {
        Element = element;
        Display = display;
        Style = style;
    }

    public void AddChild(dfMarkupBox box) { Children.Add(box); }

    /// <summary>Inline children share a line; each block child takes its own line, with its margins.</summary>
    public void FitToContents()
    {
        int width = 0, height = 0, lineWidth = 0, lineHeight = 0;
        foreach (var child in Children)
        {
            if (child.Display == dfMarkupDisplayType.block)
            {
                height += lineHeight + child.Margins.top + child.Height + child.Margins.bottom;
                width = Math.Max(width, child.Margins.left + child.Width + child.Margins.right);
                lineWidth = lineHeight = 0;
            }
            else
            {
                lineWidth += child.Width;
                lineHeight = Math.Max(lineHeight, child.Height);
                width = Math.Max(width, lineWidth);
            }
        }
        Width = width;
        Height = height + lineHeight;
    }
}
