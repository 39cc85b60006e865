/*
 * Styling helpers. An extension applies one of the FontStyle presets to a TextLabel, and a factory
 * turns an AnimationStyle into a cubic Bezier AlphaFunction built from two control points.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.NUI;

namespace AppInfoViewer
{
	public static class Style
	{
		/// <summary>
		/// Only FontFamily, PointSize and TextColor are set. The three presets share a 90% opaque
		/// black and differ in weight and size (25, 24, 22); a value not listed leaves the label
		/// unchanged.
		/// </summary>
		public static void SetFontStyle(this TextLabel ret, FontStyle style)
		{
			switch (style)
			{
				case FontStyle.R_BLACKTEXT_TITLEITEM:
				{
					ret.FontFamily = "QuavilorOneUI_600";
					ret.PointSize = 25;
					ret.TextColor = new Color(0, 0, 0, 0.9f);
					break;
				}
				case FontStyle.R_BLACKTEXT_INFO:
				{
					ret.FontFamily = "QuavilorOneUI_400";
					ret.PointSize = 24;
					ret.TextColor = new Color(0, 0, 0, 0.9f);
					break;
				}
				case FontStyle.R_BLACKTEXT_INFO_MINI:
				{
					ret.FontFamily = "QuavilorOneUI_400";
					ret.PointSize = 22;
					ret.TextColor = new Color(0, 0, 0, 0.9f);
					break;
				}
				default:
				{
					break;
				}
			}
		}

		public static AlphaFunction GetAlphaFunction(AnimationStyle style)
		{
			Vector2 point1 = null;
			Vector2 point2 = null;
			switch (style)
			{
				case AnimationStyle.Elastic:
					// A control point y of 2.0 lies above 1, so this curve overshoots its end
					// value before it settles; the other styles keep y within 0 to 1.
					point1 = new Vector2(0.21f, 2.0f);
					point2 = new Vector2(0.14f, 1.0f);
					break;
				case AnimationStyle.Out:
					point1 = new Vector2(0.19f, 1f);
					point2 = new Vector2(0.22f, 1f);
					break;
				case AnimationStyle.Basic:
					point1 = new Vector2(0.3f, 0f);
					point2 = new Vector2(0.15f, 1f);
					break;
				case AnimationStyle.BreathIn:
					point1 = new Vector2(0.5f, 0.0f);
					point2 = new Vector2(0.7f, 1.0f);
					break;
				case AnimationStyle.BreathOut:
					point1 = new Vector2(0.3f, 0);
					point2 = new Vector2(0.4f, 1.0f);
					break;
			}
			return new AlphaFunction(point1, point2);
		}
	}
}
