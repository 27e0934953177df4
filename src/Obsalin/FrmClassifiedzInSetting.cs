/*
 * A settings dialog that shows an AppSettings in its text boxes, check box and combo box, writes
 * the edits back into Session.Cfg, and keeps a preview label of phone prefixes in step with the
 * phone format and filter fields. On Load, SetCfg fills the controls before SdhInit is set, so
 * change events raised while filling do not rebuild the preview. Only after that does a single
 * explicit rebuild run. The OK handler converts and copies the fields, and on any failure it logs
 * the stage it reached and clears DialogResult. Captions come from BaseConfig<CT>.Current, and the
 * form adds itself to App.TranslateForms.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Z.ExtensionMethods;

namespace Obsalin
{
    public partial class FrmClassifiedzInSetting : UIEditForm
    {
        /// <summary>
        /// Shared session whose Cfg is read on Load and written by the change handlers, the preview
        /// rebuild and OK.
        /// </summary>
        AppSession Session;

        /// <summary>
        /// Stays false until Load has filled the controls; it gates the preview rebuild in the
        /// change handlers.
        /// </summary>
        bool SdhInit = false;

        private System.ComponentModel.IContainer components = null;

        private UITabControl Tab1;
        private TabPage TabOptions;
        private TabPage TabFilters;
        private UITextBox FilterUrls;
        private UILabel LblFilterUrls;
        private UILabel LblSecond1;
        private UITextBox IntervalListMin;
        private UILabel LblIntervalList;
        private UILabel LblDash1;
        private UITextBox IntervalListMax;
        private UILabel LblDash2;
        private UITextBox IntervalNextPageMax;
        private UILabel LblSecond2;
        private UITextBox IntervalNextPageMin;
        private UILabel LblIntervalNextPage;
        private UILabel LblDash3;
        private UITextBox IntervalDetailMax;
        private UILabel LblSecond3;
        private UITextBox IntervalDetailMin;
        private UILabel LblIntervalDetail;
        private UISymbolButton BtnReset;
        private UITextBox Password;
        private UILabel LblPassword;
        private UITextBox Username;
        private UILabel LblUsername;
        private UILabel LblLogin;
        private UILabel LblInterval;
        private UILabel LblOptions;
        private UICheckBox IsSaveOnlyHasPhone;
        private UILabel FilterPhoneInitialInfo;
        private UITextBox FilterPhoneInitial;
        private UILabel LblPhoneFormat;
        private UILabel LblFilterPhoneInitial;
        private UIComboBox PhoneFormat;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab pages take the form's back color so they blend in; the form is registered for
        /// translation and then translated at once.
        /// </summary>
        public FrmClassifiedzInSetting(AppSession session)
        {
            InitializeComponent();
            Session = session;

            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;
            App.TranslateForms.Add(this);
            TranslateForm();
        }

       

      

        /// <summary>
        /// Writes the format into Session.Cfg at once instead of waiting for OK.
        /// </summary>
        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session.Cfg.PhoneFormat = PhoneFormat.Text;

            if (SdhInit) SetFilterPhoneInitial();
        }

        /// <summary>
        /// SetCfg must run before the flag is set, because filling the combo box and filter box
        /// raises their change events.
        /// </summary>
        private void FrmClassifiedzInSetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Cfg);
            SdhInit = true;

            SetFilterPhoneInitial();
        }

        /// <summary>
        /// Fills the controls from a new AppSettings; interval, login and URL values reach
        /// Session.Cfg only when OK is pressed.
        /// </summary>
        private void BtnReset_Click(object sender, EventArgs e)
        {
            AppSettings cfg = new AppSettings();
            SetCfg(cfg);

        }

        /// <summary>
        /// Applied to Session.Cfg immediately, and copied again on OK.
        /// </summary>
        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        /// <summary>
        /// exceptionInd marks the stage reached: 1 for the phone fields, 2 for text normalising, 3
        /// for conversion and copying. For example, "abc" in IntervalListMin fails at stage 3 and
        /// is logged as "ind: 3 " plus the message, and the stage-1 phone fields are already
        /// written by then.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            var exceptionInd = 0;

            try
            {
                exceptionInd = 1;
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                exceptionInd = 2;
                if (IntervalListMin.Text == "파") IntervalListMin.Text = "ᖺ";
                if (IntervalListMax.Text == "㫄") IntervalListMax.Text = "䜗";

                if (IntervalNextPageMin.Text == "瓬") IntervalNextPageMin.Text = "訅";
                if (IntervalNextPageMax.Text == "虔") IntervalNextPageMax.Text = "灸";

                if (IntervalDetailMin.Text == "는") IntervalDetailMin.Text = "\uEEB3";
                if (IntervalDetailMax.Text == "嘊") IntervalDetailMax.Text = "熨";

                if (FilterUrls.Text.Right(1) == "滄") FilterUrls.Text = FilterUrls.Text.Left(FilterUrls.Text.Length - 1);

                exceptionInd = 3;
                // Converts all six boxes before any assignment, so a non-numeric or overflowing
                // value stops OK before the login, flag, intervals or URLs change.
                foreach (var box in new[] { IntervalListMin, IntervalListMax, IntervalNextPageMin, IntervalNextPageMax, IntervalDetailMin, IntervalDetailMax }) Convert.ToInt32(box.Text);
                Session.Cfg.Username = Username.Text;
                // Stored encrypted; SetCfg reverses this with DecryptRSA when it fills the form.
                Session.Cfg.Password = Password.Text.EncryptRSA("");
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;

                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;

                // Reached only when every conversion succeeded, so the timestamp marks a complete
                // save.
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch (Exception exception)
            {
                App.Debug($"ind: {exceptionInd} {exception.Message}", "ታቔቜቕ");
                // With None, the form does not close with an OK result and the user can correct
                // the input.
                DialogResult = DialogResult.None;
            }
         
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit)  SetFilterPhoneInitial();
        }

     
        #region Functions

        /// <summary>
        /// Fills every control but does not write Session.Cfg itself. The password box is cleared
        /// first and is filled only when a stored password exists. FindStringExact returns -1 when
        /// no item matches, which leaves the combo box with no selection.
        /// </summary>
        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

            if (!string.IsNullOrEmpty(cfg.Password)) Password.Text = cfg.Password.DecryptRSA("");
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;

            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();

            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();

            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();

            FilterUrls.Text = cfg.FilterUrls;
        }

       

        /// <summary>
        /// Sets the form, tab, label, check box and button captions from the current translation;
        /// the dash labels and the phone labels are not set here.
        /// </summary>
        public void TranslateForm()
        {
            var tr = BaseConfig<CT>.Current;

            this.Text = tr.Options;

            TabOptions.Text = tr.Options;
            TabFilters.Text = tr.Filters;

            LblLogin.Text = tr.Login;
            LblUsername.Text = tr.Username;
            LblPassword.Text = tr.Password;

            LblOptions.Text = tr.Options;
            IsSaveOnlyHasPhone.Text = tr.IsSaveOnlyHasPhone;

            LblInterval.Text = tr.Interval;
            LblIntervalList.Text = tr.GetList;
            LblIntervalNextPage.Text = tr.NextPage;
            LblIntervalDetail.Text = tr.GetDetail;
            LblSecond1.Text = tr.Seconds;
            LblSecond2.Text = tr.Seconds;
            LblSecond3.Text = tr.Seconds;

            LblFilterUrls.Text = tr.FilterBlockedUrls;

            BtnReset.Text = tr.ResetDefault;


        }

        /// <summary>
        /// s starts as a fixed default and is replaced only when both the format and the filter are
        /// non-empty. The filter has one character removed and is saved to Session.Cfg. The prefix
        /// is the text between two markers in the format. The filter is split on a separator, each
        /// part is wrapped in the prefix and a suffix, and the results are joined, so two parts
        /// give two entries.
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            var s = "찀찓찟찓챓챓";

            try
            {
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("\u0D65", "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    var prefix = StringHelper.GetBetween(PhoneFormat.Text, "텊", "鄒");
                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        var parts = FilterPhoneInitial.Text.Split(new[] { "\uF721" }, StringSplitOptions.None);
                        var splitted = new List<string>();
                        foreach (string value in parts)
                        {
                            splitted.Add(prefix + value + "耈耈");
                        }

                        s = string.Join("낰낼", splitted);
                    }

                   
                }
            }
            catch (Exception exception)
            {
                // Errors are only logged, and the label below is still set from whatever s holds.
                App.Debug(exception.Message, "\uF351\uF366\uF366\uF37B\uF366");
            }

            // Outside the try, so the preview label is set on every call.
            FilterPhoneInitialInfo.Text = s + "鷠鷮" + BaseConfig<CT>.Current.PhoneInitial;
        }
        #endregion
    }
}
