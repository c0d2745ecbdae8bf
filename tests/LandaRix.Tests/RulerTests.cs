using System.Collections.Generic;
using System.Drawing;
using LandaRix;
using Xunit;

namespace LandaRix.Tests
{
	public class RulerTests
	{
		private static List<double> Draw(Ruler ruler, int times)
		{
			using (Bitmap bitmap = new Bitmap(400, 400))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.PageUnit = GraphicsUnit.Inch;
				for (int i = 0; i < times; i++)
					ruler.DrawRuler(g);
			}
			List<double> positions = new List<double>();
			foreach (double p in ruler)
				positions.Add(System.Math.Round(p, 4));
			return positions;
		}

		[Fact]
		public void RulersRecordInchAndQuarterMarksOnceFromTheCorner()
		{
			SizeF paper = new SizeF(2, 1);
			Assert.Equal(new[] { 0.5, 0.75, 1, 1.25, 1.5, 1.75, 2, 2.25, 2.5 }, Draw(new HorizontalRuler(paper), 2));
			Assert.Equal(new[] { 0.5, 0.75, 1, 1.25, 1.5 }, Draw(new VerticalRuler(paper), 2));
		}

		[Fact]
		public void DesignerRulersFollowTheLoadedSheet()
		{
			TemplateEditor editor = new TemplateEditor();
			editor.LoadTemplate(TestHost.ShippedTemplate());
			List<double> marks = Draw(TestHost.Field<HorizontalRuler>(editor, "horizRuler"), 1);
			// A letter sheet is 8.5 inches wide, after the 0.5 inch corner.
			Assert.Equal(9.0, marks[marks.Count - 1]);
		}

		[Fact]
		public void PrintRulerSkipsMarksBeforeTheHardMargin()
		{
			HorizontalRuler ruler = new HorizontalRuler(new SizeF(1, 1));
			ruler.CornerOffset = 0;
			ruler.HardMarginX = 0.3f;
			Assert.Equal(new[] { 0.2, 0.45, 0.7, 0.95 }, Draw(ruler, 1));
		}
	}
}
