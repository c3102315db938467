/*
 * Numbers a 3×3 screen grid row by row from the top left, so value = row × 3 + column + 1; for
 * example, MIDDLE_RIGHT is 1 × 3 + 2 + 1 = 6.
 */
namespace Ads
{
	public class TemplateAdPosition
	{
		public TemplateAdPosition ()
		{
		}
		public static readonly int TOP_LEFT   = 1;
		public static readonly int TOP_CENTER = 2;
		public static readonly int TOP_RIGHT  = 3;

		public static readonly int MIDDLE_LEFT   = 4;
		public static readonly int MIDDLE_CENTER = 5;
		public static readonly int MIDDLE_RIGHT  = 6;

		public static readonly int BOTTOM_LEFT   = 7;
		public static readonly int BOTTOM_CENTER = 8;
		public static readonly int BOTTOM_RIGHT  = 9;
	}
}
