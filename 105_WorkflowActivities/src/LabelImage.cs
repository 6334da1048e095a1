using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace WorkflowActivities
{
	/// <summary>
	/// Draws a plain label: one line of black text per item on white.
	/// </summary>
	internal static class LabelImage
	{
		private const int LINE_HEIGHT = 20;
		private const int CHAR_WIDTH = 9;
		private const int MARGIN = 10;

		internal static Bitmap Render(IList<string> lines)
		{
			int width = 2 * MARGIN + CHAR_WIDTH * lines.Select(l => l.Length).DefaultIfEmpty(1).Max();
			var bitmap = new Bitmap(width, 2 * MARGIN + LINE_HEIGHT * lines.Count);
			using (var graphics = Graphics.FromImage(bitmap))
			using (var font = new Font(FontFamily.GenericMonospace, 10))
			{
				graphics.Clear(Color.White);
				for (int i = 0; i < lines.Count; i++)
				{
					graphics.DrawString(lines[i], font, Brushes.Black, MARGIN, MARGIN + i * LINE_HEIGHT);
				}
			}

			return bitmap;
		}
	}
}
