/*
 * Options dialog tests through Host.Options. OK writes every field to code_7.json, and a new
 * AppPlugin reads them back. A non-number interval keeps the dialog open and stores nothing. Reset
 * shows the defaults, and typing a phone prefix changes its info line.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Z.ExtensionMethods;
using static Obsalin.Tests.Host;

namespace Obsalin.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Names of both the dialog's text boxes and AppSettings properties, in matching order. The
        /// first test gives index i the value i + 2.
        /// </summary>
        static readonly string[] Intervals = { "IntervalListMin", "IntervalListMax", "IntervalNextPageMin", "IntervalNextPageMax", "IntervalDetailMin", "IntervalDetailMax" };

        [Fact]
        public void Ok_stores_every_field_and_a_new_working_form_reads_them_back()
        {
            // The file is kept beside the assembly between runs; deleting it starts this test from
            // defaults.
            File.Delete(Path.Combine(Path.GetDirectoryName(typeof(AppPlugin).Assembly.Location), "saved_7.json"));
            var plugin = Plugin("saved");
            // Stored encrypted with key "", as Start expects; the dialog is checked to show it
            // decrypted.
            plugin.FrmPlugin.Session.Cfg.Password = "old".EncryptRSA("");
            Options(plugin, dialog =>
            {
                Assert.Equal("old", Field<TextBox>(dialog, "Password").Text);
                Field<TextBox>(dialog, "Username").Text = "bob";
                Field<TextBox>(dialog, "Password").Text = "new";
                // Index 1 is "+62 812-3456-7890" in the designer's item list, hence the check that
                // PhoneFormat starts with "+".
                Field<ComboBox>(dialog, "PhoneFormat").SelectedIndex = 1;
                Field<TextBox>(dialog, "FilterPhoneInitial").Text = "0812";
                Field<CheckBox>(dialog, "IsSaveOnlyHasPhone").Checked = true;
                for (int i = 0; i < 6; i++) Field<TextBox>(dialog, Intervals[i]).Text = (i + 2).ToString();
                Field<TextBox>(dialog, "FilterUrls").Text = "/ads/";
                Field<Button>(dialog, "btnOK").PerformClick();
            });
            // The constructor reads saved_7.json, so this sees only what OK wrote.
            var cfg = new AppPlugin(new Account { Code = "saved", Id = 7 }, null).FrmPlugin.Session.Cfg;
            Assert.Equal(new[] { "bob", "0812", "/ads/" }, new[] { cfg.Username, cfg.FilterPhoneInitial, cfg.FilterUrls });
            Assert.NotEqual("new", cfg.Password);
            // Saved encrypted again, so the stored text differs from "new" but decrypts to it.
            Assert.Equal("new", cfg.Password.DecryptRSA(""));
            Assert.True(cfg.IsSaveOnlyHasPhone && cfg.PhoneFormat.StartsWith("+"));
            Assert.Equal(new[] { 2, 3, 4, 5, 6, 7 }, Intervals.Select(n => (int)typeof(AppSettings).GetProperty(n).GetValue(cfg)));
        }

        [Fact]
        public void A_non_number_interval_is_reported_and_stays_as_it_was()
        {
            var plugin = Plugin("bad");
            var output = new StringWriter();
            var console = Console.Out;
            // The stub's App.Debug writes "title: message" to Console, so the report is caught
            // here.
            Console.SetOut(output);
            Options(plugin, dialog =>
            {
                Field<TextBox>(dialog, "IntervalListMin").Text = "3";
                Field<TextBox>(dialog, "IntervalNextPageMin").Text = "soon";
                Field<Button>(dialog, "btnOK").PerformClick();
                // OK leaves DialogResult at None, so the dialog must be closed by hand.
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                dialog.Close();
            });
            // Restored before the assertions, so a failure does not leave Console redirected.
            Console.SetOut(console);
            Assert.Contains("ind: 3", output.ToString());
            // Even the valid 3 is not stored: a rejected OK keeps every interval as it was.
            Assert.Equal(0, plugin.FrmPlugin.Session.Cfg.IntervalListMin);
            Assert.Equal(0, plugin.FrmPlugin.Session.Cfg.IntervalNextPageMin);
        }

        [Fact]
        public void Reset_shows_the_defaults_and_the_phone_initial_refreshes_its_line()
        {
            var plugin = Plugin("shown");
            plugin.FrmPlugin.Session.Cfg.PhoneFormat = "0812-3456-7890";
            Options(plugin, dialog =>
            {
                var info = Field<Label>(dialog, "FilterPhoneInitialInfo");
                var before = info.Text;
                Field<TextBox>(dialog, "FilterPhoneInitial").Text = "0812";
                Assert.NotEqual(before, info.Text);
                Field<Button>(dialog, "BtnReset").PerformClick();
                // Reset sets each pair back to a minimum of 1 and a maximum of 5.
                Assert.Equal(new[] { "1", "5", "1", "5", "1", "5" }, Intervals.Select(n => Field<TextBox>(dialog, n).Text));
                dialog.Close();
            });
        }
    }
}
