/*
 * Checks where rulers record their marks. Draw renders a ruler onto an inch-unit bitmap, then
 * reads back the positions the ruler enumerates after drawing, rounded to four places. The tests
 * cover plain rulers, the template designer's rulers after loading a sheet or starting a new one,
 * and a ruler that has a hard margin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using LandaRix;
using LandaRix.ui;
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
				// Drawing more than once shows whether marks pile up or are recorded a single
				// time.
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
			// A 2 in width gives quarter marks from 0.5 to 2.5, offset by the 0.5 in corner; the 1
			// in height gives 0.5 to 1.5.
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
		public void DesignerRulersAndGroupFollowANewSheet()
		{
			EditTemplateDocument doc = new EditTemplateDocument();
			doc.FileNew(null);
			// PaperSize counts in hundredths of an inch, so this sheet is 4 x 5 in.
			doc.SheetSize = new PaperSize("Small", 400, 500);
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".plt");
			doc.FileSave(file);
			TemplateForm designer = new TemplateForm(file);
			TemplateToolStrip strip = (TemplateToolStrip)designer.Controls["templateToolStrip"];
			TemplateEditor editor = TestHost.Field<TemplateEditor>(designer, "templateEditor");
			designer.Show();
			// A new template is a letter sheet, 8.5 x 11 inches after the 0.5 inch corner.
			strip.FireMenuEvent(strip, eTemplateMenuAction.NewTemplate);
			List<double> across = Draw(editor.HRuler, 1), down = Draw(editor.VRuler, 1);
			Assert.Equal(9.0, across[across.Count - 1]);
			// The rulers would end at 4.5 and 5.5 if they still followed the saved 4 x 5 in sheet.
			Assert.Equal(11.5, down[down.Count - 1]);
			Assert.Equal(new SizeF(8.5f, 11), TestHost.Field<GroupLabelProperty>(editor, "groupProperty").PaperSize);
			designer.Dispose();
		}

		[Fact]
		public void PrintRulerSkipsMarksBeforeTheHardMargin()
		{
			HorizontalRuler ruler = new HorizontalRuler(new SizeF(1, 1));
			ruler.CornerOffset = 0;
			ruler.HardMarginX = 0.3f;
			// With no corner, each mark sits 0.3 in before a quarter-inch point (0.5 − 0.3 = 0.2);
			// the points at 0 and 0.25 fall inside the margin and are absent.
			Assert.Equal(new[] { 0.2, 0.45, 0.7, 0.95 }, Draw(ruler, 1));
		}
	}
}
