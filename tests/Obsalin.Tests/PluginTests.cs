/*
 * Plug-in tests through AppPlugin and its working form: loading, a full run against Site, the
 * phone filters, blocked URLs and a failing target, stopping, resetting the counts, and the
 * Module1 helpers. Each test uses its own account code.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Obsalin.Tests.Host;

namespace Obsalin.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// SERT gives null for these arguments, encoding then decoding with one key returns the
        /// text, and an empty key is expected to throw DivideByZeroException.
        /// </summary>
        [Fact]
        public void Module1_keeps_SERT_to_its_assembly_and_xor_undoes_itself()
        {
            Assert.Null(Module1.SERT("abc", 5));
            Assert.Equal("Leads 123", Module1.XorDecode(Module1.XorEncode("Leads 123", "k3y"), "k3y"));
            Assert.Throws<DivideByZeroException>(() => Module1.XorEncode("a", ""));
        }

        [Fact]
        public void Load_names_the_account_and_holds_the_working_form()
        {
            var plugin = Plugin("load");
            Assert.StartsWith("load", plugin.Name());
            Assert.EndsWith("7", plugin.Name());
            // The frame from PluginForm holds the working form among its controls.
            Assert.Contains(plugin.FrmPlugin, plugin.PluginForm().Controls.Cast<Control>());
        }

        [Fact]
        public void Start_collects_every_seller_of_every_page_once()
        {
            using (var site = new Site())
            {
                var plugin = Plugin("start");
                Run(plugin, site.Root + "list/1");
                var session = plugin.FrmPlugin.Session;
                Assert.Equal(new[] { "1", "2", "3" }, session.Results.Select(l => l.Id));
                Assert.Equal("Jl. Merdeka 1, Jakarta", session.Results[0].Address);
                // Sellers 1 and 2 come from page 1, then 3 and 1 again from page 2: three inserts,
                // one update, none ignored, and Page raised once to 2.
                Assert.Equal(new[] { 3, 1, 0, 2 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored, session.Page });
                Assert.Contains("Insert: 3", Field<Label>(plugin.FrmPlugin, "LblCount").Text);
            }
        }

        /// <summary>
        /// Only-phone ignores seller 2 once, keeping 1 and 3. Prefixes 0812 and 0813 keep seller 1
        /// (seen twice) and ignore 2, which has no phone, and 3, whose phone starts 0857.
        /// </summary>
        [Theory]
        [InlineData(true, "", "1 3", 1)]
        [InlineData(false, "0812, 0813", "1", 2)]
        public void Phone_filters_ignore_their_sellers(bool onlyHasPhone, string initials, string ids, int ignored)
        {
            using (var site = new Site())
            {
                var plugin = Plugin("phone");
                plugin.FrmPlugin.Session.Cfg.IsSaveOnlyHasPhone = onlyHasPhone;
                plugin.FrmPlugin.Session.Cfg.FilterPhoneInitial = initials;
                Run(plugin, site.Root + "list/1");
                Assert.Equal(ids, string.Join(" ", plugin.FrmPlugin.Session.Results.Select(l => l.Id)));
                Assert.Equal(ignored, plugin.FrmPlugin.Session.JmlIgnored);
            }
        }

        [Fact]
        public void Blocked_urls_are_not_asked_and_a_failing_target_is_logged_before_the_next()
        {
            using (var site = new Site())
            {
                var plugin = Plugin("block");
                plugin.FrmPlugin.Session.Cfg.FilterUrls = "/nothing\r\n/api/users/3";
                // The missing target 404s, is logged, and the run goes on to list/1. Seller 3 is
                // never requested, so two leads remain.
                Run(plugin, site.Root + "missing", site.Root + "list/1");
                Assert.DoesNotContain("/api/users/3", site.Asked);
                Assert.Contains(plugin.FrmPlugin.Session.Logs, l => l.Message.Contains("missing"));
                Assert.Equal(2, plugin.FrmPlugin.Session.Results.Count);
            }
        }

        [Fact]
        public void Stop_ends_a_run_without_touching_the_closed_form()
        {
            using (var site = new Site())
            {
                var plugin = Plugin("stop");
                Field<TextBox>(plugin.FrmPlugin, "Targets").Text = site.Root + "list/1";
                // Start has returned at its first await, so Stop lands while the first list
                // download is pending. At most that one request goes out, and no seller is added.
                plugin.Start();
                plugin.Stop();
                Assert.False(plugin.FrmPlugin.Session.IsProcessing);
                var end = DateTime.Now.AddSeconds(1);
                Pump(() => DateTime.Now > end);
                Assert.Empty(plugin.FrmPlugin.Session.Results);
                Assert.True(site.Asked.Count <= 1);
            }
        }

        [Fact]
        public void ResetCount_zeroes_the_counts_and_what_shows_them()
        {
            var plugin = Plugin("reset");
            var session = plugin.FrmPlugin.Session;
            session.JmlInsert = session.JmlUpdate = session.JmlIgnored = 4;
            // The label is emptied first, so the later check proves ResetCount rewrote it.
            Field<Label>(plugin.FrmPlugin, "LblCount").Text = "";
            plugin.ResetCount();
            Assert.Equal(new[] { 0, 0, 0 }, new[] { session.JmlInsert, session.JmlUpdate, session.JmlIgnored });
            Assert.Contains("Insert: 0   Update: 0   Ignored: 0", Field<Label>(plugin.FrmPlugin, "LblCount").Text);
        }
    }
}
