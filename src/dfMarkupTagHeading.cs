using UnityEngine;

[dfMarkupTagInfo("h1")]
[dfMarkupTagInfo("h2")]
[dfMarkupTagInfo("h3")]
[dfMarkupTagInfo("h4")]
[dfMarkupTagInfo("h5")]
[dfMarkupTagInfo("h6")]
public class dfMarkupTagHeading : dfMarkupTag
{

	public dfMarkupTagHeading() : base("h1") { }
	public dfMarkupTagHeading( dfMarkupTag original ) : base( original ) { }

	protected override void _PerformLayoutImpl( dfMarkupBox container, dfMarkupStyle style )
	{

		dfMarkupBorders margins = new dfMarkupBorders();
		dfMarkupStyle paragraphStyle = applyDefaultStyles( style, ref margins );
		paragraphStyle = applyTextStyleAttributes( paragraphStyle );

		// Check for specified margins
		var marginAttr = findAttribute( "margin") ;
		// A margin attribute replaces all derived margins, including top and bottom, rather than
		// adding to them.
		if( marginAttr != null )
			margins = dfMarkupBorders.Parse( marginAttr.Value ) ;

		// Create the heading box
		var headingBox = new dfMarkupBox( this, dfMarkupDisplayType.block, paragraphStyle );
		headingBox.Margins = margins;

		container.AddChild( headingBox );

		// Layout contents
		base._PerformLayoutImpl( headingBox, paragraphStyle );
		// Must follow the content layout, because the box sizes itself to the children added
		// there.
		headingBox.FitToContents();

	} // function _PerformLayoutImpl

	private dfMarkupStyle applyDefaultStyles( dfMarkupStyle style, ref dfMarkupBorders margins )
	{

		// Headings H1 - H6 each have their own vertical spacing factor.
		// It is only applied vertically, so the horizontal
		// spacing remains constant regardless.
		float lineSpacing = 1f;

		// H1 - H6 all have different scaling factors
		float headingScaling = 1f;
		// Any other tag name keeps scale 1 and spacing 1, so the margins equal the font size.
		switch( TagName ) 
		{
			case "h1":
				headingScaling = 2.0f;
				lineSpacing = 0.65f;
				break;
			case "h2":
				headingScaling = 1.5f;
				lineSpacing = 0.75f;
				break;
			case "h3":
				headingScaling = 1.35f;
				lineSpacing = 0.85f;
				break;
			case "h4":
				headingScaling = 1.15f;
				// h4 gets no vertical margins at all.
				lineSpacing = 0.00f;
				break;
			case "h5":
				headingScaling = 0.85f;
				lineSpacing = 1.50f;
				break;
			case "h6": 
				headingScaling = 0.75f;
				lineSpacing = 1.75f;
				break;
		}

		// Adjust the font appropriately
		style.FontSize = (int)( style.FontSize * headingScaling );
		style.FontStyle = FontStyle.Bold;
		style.Align = dfMarkupTextAlign.Left;

		// The vertical margins are derived from the scaled font size.
		// This is just an approximation of HTML rendering behavior.
		lineSpacing *= style.FontSize;
		// Truncates toward zero. For example, an h1 at base size 12 scales to 24, and 0.65 × 24 =
		// 15.6 gives 15 pixels top and bottom.
		int verticalMargins = (int)lineSpacing;
		margins.bottom = verticalMargins;
		margins.top = verticalMargins;

		return style;

	} // function applyDefaultStyles

}
