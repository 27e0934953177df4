// Stand-in for the SunnyUI controls library (not served here): thin subclasses of the Windows Forms
// controls, with only what the plug-in uses.
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIPage : Form { }
    public class UITabControl : TabControl { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { public UILabel() { AutoSize = true; } }
    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { public UICheckBox() { AutoSize = true; } }
    public class UIComboBox : ComboBox { }

    public class UIEditForm : Form
    {
        protected Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
        protected Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public UIEditForm()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }
}
