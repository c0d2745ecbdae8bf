/*
 * Edits an eTextWrapStyle value in a property grid by dropping down a WarpEffectCombo preset to
 * the current style, then returning whichever style is selected when the drop-down closes.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace LandaRix
{
    public class PropertyWrapEffectEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            System.Windows.Forms.Design.IWindowsFormsEditorService svc = provider.GetService(
            typeof(System.Windows.Forms.Design.IWindowsFormsEditorService))
            as System.Windows.Forms.Design.IWindowsFormsEditorService;
            // Without an editor service, no drop-down is shown and the value comes back unchanged.
            if (svc != null)
            {
                WarpEffectCombo combo = new WarpEffectCombo();
                combo.SelectedStyle = (eTextWrapStyle)value;
                svc.DropDownControl(combo);
                return combo.SelectedStyle;
            }
            return value;
        }
    }
}
