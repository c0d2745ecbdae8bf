/*
 * Shows every eTextWrapStyle name in a fixed-height owner-drawn drop-down list, each with a
 * resource icon on the left and the name centred beside it. The names come from Enum.GetNames, so
 * an item's index maps straight back to its enum value. The icon is looked up by that name in a
 * table built in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;

namespace LandaRix
{
    public class WarpEffectCombo : ComboBox
    {
        private Hashtable imageTable;
        private string [] warpNames;
        public WarpEffectCombo()
        {
            //Make the list box owner-drawn so we can draw an image for each item
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.AllowDrop = false;
            // Items and warpNames share this order, which SelectedStyle relies on to turn
            // SelectedIndex back into a name.
            warpNames = Enum.GetNames(typeof(eTextWrapStyle));
            
            Items.AddRange(warpNames);
            // Items are 32 pixels high, matching the 32-pixel strip DrawItem keeps for the icon.
            this.ItemHeight = 32;
            this.Size = new Size(160, 150);
            this.DrawItem += new DrawItemEventHandler(WarpEffectCombo_DrawItem);
            
            // Keyed by enum name because DrawItem looks icons up by warpNames; each eTextWrapStyle
            // name needs an entry here.
            imageTable = new Hashtable();
            imageTable.Add("Arc", global::LandaRix.Properties.Resources.WarpArc);
            imageTable.Add("ArcLeft", global::LandaRix.Properties.Resources.WarpArcLeft);
            imageTable.Add("ArcRight", global::LandaRix.Properties.Resources.WarpArcRight);
            imageTable.Add("ArcUpperLower", global::LandaRix.Properties.Resources.WarpUpperLower);
            imageTable.Add("Pinch", global::LandaRix.Properties.Resources.WarpPinch);
            imageTable.Add("Bulge", global::LandaRix.Properties.Resources.WarpBulge);
            imageTable.Add("Concave", global::LandaRix.Properties.Resources.WarpConcave);
            imageTable.Add("None", global::LandaRix.Properties.Resources.WarpNone);
        }

        public eTextWrapStyle SelectedStyle
        {
            get 
            {
                // With nothing selected, the style reads as None.
                if(SelectedIndex == -1)
                    return eTextWrapStyle.None;
                return (eTextWrapStyle)Enum.Parse(typeof(eTextWrapStyle),warpNames[SelectedIndex]); 
            }
            set
            {
                // Matches because Items holds the same name strings.
                SelectedItem = Enum.GetName(typeof(eTextWrapStyle), value);
            }
        }

        void WarpEffectCombo_DrawItem(object sender, DrawItemEventArgs e)
        {
            //Make sure there's a valid item to draw
            if (e.Index == -1 || e.Index >= this.Items.Count)
                return;

            //Paint the background.
            e.DrawBackground();

            //draw a focus rectange if necessary; otherwise, this item won't look any different than
            //the rest
            if ((e.State & DrawItemState.Focus) != 0)
                e.DrawFocusRectangle();
            // The icon is drawn at its own size at the item's top-left corner.
            e.Graphics.DrawImage((Image)imageTable[warpNames[e.Index]], e.Bounds.Location);
            Rectangle r = e.Bounds;
            // The text gets the rest of the row to the right of the 32-pixel icon strip and is
            // centred there both ways.
            r = new Rectangle(r.Left + 32, e.Bounds.Top, e.Bounds.Width - 32, e.Bounds.Height);
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString(warpNames[e.Index], SystemFonts.MessageBoxFont, 
                SystemBrushes.MenuText, r, sf);
            sf.Dispose();
        
        }
    }
}
