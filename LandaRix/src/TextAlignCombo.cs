/*
 * Owner-drawn drop-down list with one item per eTextAlignment name, each painted as an image plus
 * its centered name. SelectedStyle converts between the selected name and the enum value.
 */
namespace LandaRix
{
	using System;
	using System.Windows.Forms;
	using System.Collections;
	using System.Drawing;


	public class TextAlignCombo : System.Windows.Forms.ComboBox
	{
		private string[] alignmentOptions;
		private Hashtable imageTable;

		public TextAlignCombo()
		{
			 // With fixed owner drawing, every item is ItemHeight pixels tall and is painted by
			 // TextAlignCombo_DrawItem.
			 DrawMode = DrawMode.OwnerDrawFixed;
			 this.DropDownStyle = ComboBoxStyle.DropDownList;
			 this.AllowDrop = false;

             alignmentOptions = Enum.GetNames(typeof(eTextAlignment));
			 Items.AddRange(alignmentOptions);

			// Default height of combo item
			ItemHeight = 32;

			this.Size = new Size(150, 150);

			DrawItem += new DrawItemEventHandler(this.TextAlignCombo_DrawItem);

			// Initialize Hash Table
			imageTable = new Hashtable();
			// Images are matched to names by position, so the enum needs at least three names, and
			// its first three get the left, center and right images.
			imageTable.Add(alignmentOptions[0], Properties.Resources.LeftJustified);
			imageTable.Add(alignmentOptions[1], Properties.Resources.CenterJustified);
			imageTable.Add(alignmentOptions[2], Properties.Resources.RightJustified);
		}


		public eTextAlignment SelectedStyle
		{
			get
			{
				// When nothing is selected, the property reports Left.
				if (this.SelectedIndex == -1)
                    return eTextAlignment.Left;
				else
                    return (eTextAlignment)Enum.Parse(typeof(eTextAlignment), (string)SelectedItem);
			}

			set
			{
                SelectedItem = Enum.GetName(typeof(eTextAlignment), value);
			}
		}

		private void TextAlignCombo_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// Skips the -1 index and any index past the item list.
			if (e.Index == -1 || e.Index >= this.Items.Count)
				return;

			e.DrawBackground();

			if ((e.State & DrawItemState.Focus) != 0)
				e.DrawFocusRectangle();

			// Draw image
			e.Graphics.DrawImage((Image)imageTable[alignmentOptions[e.Index]], e.Bounds.Location);

			// Draw text
			Rectangle rectText = new Rectangle(e.Bounds.Left+32, e.Bounds.Top, e.Bounds.Width-32, e.Bounds.Height);
			// The text area starts 32 pixels in, past the image drawn at the item's left edge, and
			// the name is centered both ways in what remains.
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;

			e.Graphics.DrawString(alignmentOptions[e.Index], SystemFonts.MessageBoxFont, SystemBrushes.MenuText, rectText, format);
		}

	}
}
