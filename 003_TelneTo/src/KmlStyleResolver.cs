/// <summary>
/// Builds style and placemark lookups from a KML feature tree. CollectStyles first adds every plain
/// Style under its Id, then maps each style map's Id to the style named by its Normal pair, so
/// plain styles must be present before maps resolve; a duplicate id makes Dictionary.Add throw.
/// CollectPlacemarks recurses through containers and pairs each placemark's geometry with its
/// resolved style. StripHashPrefix removes a single leading '#', so "#road" finds id "road".
/// </summary>
internal class KmlStyleResolver
{
	private readonly System.Collections.Generic.List<System.Tuple<SharpKml.Dom.Geometry, SharpKml.Dom.Style>> placemarks = new System.Collections.Generic.List<System.Tuple<SharpKml.Dom.Geometry, SharpKml.Dom.Style>>();

	private readonly System.Collections.Generic.Dictionary<string, SharpKml.Dom.Style> styles = new System.Collections.Generic.Dictionary<string, SharpKml.Dom.Style>();

	private fk stylePool;

	private fj currentStyle;

	private void CollectStyles(SharpKml.Dom.Feature feature)
	{
		foreach (SharpKml.Dom.StyleSelector selector in feature.Styles)
		{
			if (!(selector is SharpKml.Dom.Style style))
			{
				continue;
			}
			styles.Add(style.Id, style);
		}
		foreach (SharpKml.Dom.StyleSelector selector2 in feature.Styles)
		{
			if (!(selector2 is SharpKml.Dom.StyleMapCollection styleMapCollection))
			{
				continue;
			}
			foreach (SharpKml.Dom.Pair item in styleMapCollection)
			{
				if (item.State == SharpKml.Dom.StyleState.Normal)
				{
					styles.Add(styleMapCollection.Id, styles[StripHashPrefix(item.StyleUrl.OriginalString)]);
				}
			}
		}
	}

	private void CollectPlacemarks(SharpKml.Dom.Feature feature)
	{
		if (feature is SharpKml.Dom.Container container)
		{
			foreach (SharpKml.Dom.Feature child in container.Features)
			{
				CollectPlacemarks(child);
			}
		}
		else if (feature is SharpKml.Dom.Placemark placemark)
		{
			// A placemark without a style URL gets no style; otherwise the URL must name a collected style, or the lookup throws.
			placemarks.Add(new System.Tuple<SharpKml.Dom.Geometry, SharpKml.Dom.Style>(placemark.Geometry, (placemark.StyleUrl == null) ? null : styles[StripHashPrefix(placemark.StyleUrl.OriginalString)]));
		}
	}

	private static string StripHashPrefix(string url)
	{
		if (url.Length > 0 && url[0] == '#')
		{
			return url.Substring(1);
		}
		return url;
	}
}
