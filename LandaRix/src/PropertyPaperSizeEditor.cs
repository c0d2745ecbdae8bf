/*
 * Lets a property grid edit a PaperSize through a drop-down list of paper names, held in one
 * static SortedList that every PaperSizeComboBox shares. PopulatePaperSize fills that list in the
 * background from the printer settings of UnitConverter.printDoc, and until it runs new combos
 * start empty. The editor opens a combo seeded with the current value and returns whatever
 * PaperSize is selected when the drop-down closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections;
using System.Drawing;

namespace LandaRix
{
    public class PropertyPaperSizeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // If the host offers no editor service, the incoming value is returned unchanged.
            IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (edSvc != null)
            {
                PaperSizeComboBox lb = new PaperSizeComboBox();
                lb.PaperSize = (PaperSize)value;
                // DropDownControl blocks until the drop-down closes, so the read below sees the
                // user's choice; with nothing selected the getter yields null, and that null is
                // what gets returned.
                edSvc.DropDownControl(lb);
                return lb.PaperSize;
            }
            return value;
        }
    }

    #region PaperSizeComboBox // PaperSizeComboBox
    public class PaperSizeComboBox : ComboBox
    {
        #region Variables
        /// <summary>
        /// Keyed by paper name, so items appear in sorted key order; it is shared by all combos and
        /// replaced whole by PopulatePaperSize.
        /// </summary>
        public static SortedList paperSizes;
        #endregion

        public PaperSizeComboBox() : base()
        {
            if (paperSizes == null)
            {
                paperSizes = new SortedList();
            }

            foreach (String key in paperSizes.Keys)
            {
                Items.Add(key);
            }
            DropDownStyle = ComboBoxStyle.DropDownList;
            AllowDrop = false;
            Size = new Size(260,150);
            Font = SystemFonts.MessageBoxFont;
        }
        public PaperSize PaperSize
        {
            get
            {
                try
                {
                    // With no selection the key is null, the SortedList indexer throws, and the
                    // catch turns that into a null result.
                    String key = (String)(SelectedItem);
                    return (PaperSize)paperSizes[key];
                }
                catch(Exception)
                {
                    return null;
                }
            }
            set
            {
                if (value == null || paperSizes == null)
                {
                    return;
                }

                // A value matching an existing entry by name or by size is not added again;
                // otherwise it joins the shared list, so later combos list it too, and this
                // combo's items are rebuilt from the keys.
                PaperSize printPaperSize = Find(value.PaperName, value.Width, value.Height);
                if (printPaperSize == null)
                {
                    paperSizes.Add(value.PaperName, value);
                    Items.Clear();
                    foreach (String key in paperSizes.Keys)
                    {
                        Items.Add(key);
                    }
                }
                SelectedItem = value.PaperName;
                
            }
        }

        /// <summary>
        /// Looks up by exact name first, then scans for the first entry with the same width and
        /// height; e.g. a request named "Custom" at 850 x 1100 returns a stored entry of that size
        /// under its stored name.
        /// </summary>
        public static PaperSize Find(String paperName, int w, int h)
        {
            if (paperSizes == null)
            {
                return null;
            }
            if(paperSizes.Contains(paperName))
            {
                return (PaperSize)paperSizes[paperName];
            }
            foreach (String key in paperSizes.Keys)
            {
                PaperSize size = (PaperSize)paperSizes[key];
                if (size.Width == w && size.Height == h)
                {
                    return size;
                }
            }
            return null;
        }

        public static PaperSize DefaultPaperSize()
        {
            // PaperSize measures in hundredths of an inch, so 8.5 x 11 becomes 850 x 1100.
            return new PaperSize("Letter (8.5 x 11 inch)", (int)(8.5 * 100), (int)(11 * 100));
        }

    }
    #endregion

    #region PopulatePaperSize // AsynchTask
    public class PopulatePaperSize : AsynchTask
    {
        public PopulatePaperSize()
            : base()
        {
        }

        public override bool PreTask()
        {
            return true;
        }

        public override void StopTask()
        {
        }

        public override void AsynchRun()
        {
            try
            {
                // A new list is filled first and then shared, so readers never see it partly
                // filled.
                SortedList sizes = new SortedList();
                for (int i = 0; i < UnitConverter.printDoc.PrinterSettings.PaperSizes.Count; i++)
                {
                    // Add throws on a repeated paper name; the catch then drops the whole new list
                    // and the previous shared list stays in place.
                    sizes.Add(UnitConverter.printDoc.PrinterSettings.PaperSizes[i].PaperName, UnitConverter.printDoc.PrinterSettings.PaperSizes[i]);
                }
                PaperSizeComboBox.paperSizes = sizes;
            }
            catch (Exception)
            {
            }
        }
    }
    #endregion
}
