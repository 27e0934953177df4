using Sunny.UI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    partial class FrmClassifiedzInSetting
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.Tab1 = new UITabControl { Dock = DockStyle.Fill };
            this.TabOptions = new TabPage();
            this.TabFilters = new TabPage();
            this.LblLogin = new UILabel { Location = new Point(10, 10) };
            this.LblUsername = new UILabel { Location = new Point(20, 40) };
            this.Username = new UITextBox { Location = new Point(160, 37), Width = 200 };
            this.LblPassword = new UILabel { Location = new Point(20, 70) };
            this.Password = new UITextBox { Location = new Point(160, 67), Width = 200, PasswordChar = '*' };
            this.LblOptions = new UILabel { Location = new Point(10, 100) };
            this.IsSaveOnlyHasPhone = new UICheckBox { Location = new Point(20, 127) };
            this.LblPhoneFormat = new UILabel { Location = new Point(20, 160), Text = "Phone format" };
            this.PhoneFormat = new UIComboBox { Location = new Point(160, 157), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
            this.LblFilterPhoneInitial = new UILabel { Location = new Point(20, 190), Text = "Phone initial" };
            this.FilterPhoneInitial = new UITextBox { Location = new Point(160, 187), Width = 200 };
            this.FilterPhoneInitialInfo = new UILabel { Location = new Point(160, 215) };
            this.LblInterval = new UILabel { Location = new Point(10, 245) };
            this.LblIntervalList = new UILabel { Location = new Point(20, 275) };
            this.IntervalListMin = new UITextBox { Location = new Point(160, 272), Width = 50 };
            this.LblDash1 = new UILabel { Location = new Point(215, 275), Text = "-" };
            this.IntervalListMax = new UITextBox { Location = new Point(230, 272), Width = 50 };
            this.LblSecond1 = new UILabel { Location = new Point(285, 275) };
            this.LblIntervalNextPage = new UILabel { Location = new Point(20, 305) };
            this.IntervalNextPageMin = new UITextBox { Location = new Point(160, 302), Width = 50 };
            this.LblDash2 = new UILabel { Location = new Point(215, 305), Text = "-" };
            this.IntervalNextPageMax = new UITextBox { Location = new Point(230, 302), Width = 50 };
            this.LblSecond2 = new UILabel { Location = new Point(285, 305) };
            this.LblIntervalDetail = new UILabel { Location = new Point(20, 335) };
            this.IntervalDetailMin = new UITextBox { Location = new Point(160, 332), Width = 50 };
            this.LblDash3 = new UILabel { Location = new Point(215, 335), Text = "-" };
            this.IntervalDetailMax = new UITextBox { Location = new Point(230, 332), Width = 50 };
            this.LblSecond3 = new UILabel { Location = new Point(285, 335) };
            this.BtnReset = new UISymbolButton { Location = new Point(20, 370), Width = 160 };
            this.LblFilterUrls = new UILabel { Location = new Point(10, 10) };
            this.FilterUrls = new UITextBox { Location = new Point(10, 35), Size = new Size(370, 340), Multiline = true, ScrollBars = ScrollBars.Vertical };
            this.Tab1.SuspendLayout();
            this.SuspendLayout();
            this.PhoneFormat.Items.AddRange(new object[] { "0812-3456-7890", "+62 812-3456-7890" });
            this.PhoneFormat.SelectedIndexChanged += new EventHandler(this.PhoneFormat_SelectedIndexChanged);
            this.IsSaveOnlyHasPhone.CheckedChanged += new EventHandler(this.IsSaveOnlyHasPhone_CheckedChanged);
            this.FilterPhoneInitial.TextChanged += new EventHandler(this.FilterPhoneInitial_TextChanged);
            this.BtnReset.Click += new EventHandler(this.BtnReset_Click);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.TabOptions.Controls.AddRange(new Control[] {
                this.LblLogin, this.LblUsername, this.Username, this.LblPassword, this.Password,
                this.LblOptions, this.IsSaveOnlyHasPhone, this.LblPhoneFormat, this.PhoneFormat,
                this.LblFilterPhoneInitial, this.FilterPhoneInitial, this.FilterPhoneInitialInfo, this.LblInterval,
                this.LblIntervalList, this.IntervalListMin, this.LblDash1, this.IntervalListMax, this.LblSecond1,
                this.LblIntervalNextPage, this.IntervalNextPageMin, this.LblDash2, this.IntervalNextPageMax, this.LblSecond2,
                this.LblIntervalDetail, this.IntervalDetailMin, this.LblDash3, this.IntervalDetailMax, this.LblSecond3,
                this.BtnReset });
            this.TabFilters.Controls.AddRange(new Control[] { this.LblFilterUrls, this.FilterUrls });
            this.Tab1.Controls.AddRange(new Control[] { this.TabOptions, this.TabFilters });
            this.ClientSize = new Size(460, 480);
            this.Controls.Add(this.Tab1);
            this.Tab1.BringToFront();
            this.Load += new EventHandler(this.FrmClassifiedzInSetting_Load);
            this.Tab1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
