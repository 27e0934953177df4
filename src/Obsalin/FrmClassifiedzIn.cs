/*
 * The working form of one account: the targets box, the options button, the counts and a grid of
 * the leads. Start walks every list URL's pages and turns each ad's seller into a lead.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Obsalin.Modules.Leads;
using Sunny.UI;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Z.ExtensionMethods;

namespace Obsalin
{
    /// <summary>
    /// Working form for one account. Session carries the state that Start, AddLead and ShowCount
    /// share: the settings, the counts, the page number, the last URL fetched and the collected
    /// leads.
    /// </summary>
    public class FrmClassifiedzIn : UIPage
    {
        /// <summary>
        /// Built in the constructor from the account's code and name and the loaded settings. The
        /// options dialog is given this same object, and Start reads Session.Cfg again on each run.
        /// </summary>
        public AppSession Session;

        /// <summary>
        /// JSON settings file beside the plug-in assembly, named code_id, so account Code "saved"
        /// with Id 7 uses saved_7.json. It is read once in the constructor and written only when
        /// the options dialog closes with OK.
        /// </summary>
        readonly string CfgPath;
        readonly Random Rnd = new Random();

        private UITextBox Targets;
        private UISymbolButton BtnOptions;
        private UILabel LblCount;
        private DataGridView Grid;

        public FrmClassifiedzIn(Account account, dynamic frmMenu)
        {
            // A missing file gives a fresh AppSettings, so a new account starts from that class's
            // defaults.
            CfgPath = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), $"{account.Code}_{account.Id}.json");
            var cfg = File.Exists(CfgPath) ? JsonConvert.DeserializeObject<AppSettings>(File.ReadAllText(CfgPath)) : new AppSettings();
            Session = new AppSession(account.Code, account.Name, cfg);

            Targets = new UITextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Top, Height = 80 };
            BtnOptions = new UISymbolButton { Text = BaseConfig<CT>.Current.Options, Dock = DockStyle.Top };
            BtnOptions.Click += BtnOptions_Click;
            LblCount = new UILabel { AutoSize = false, Dock = DockStyle.Top };
            Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            // WinForms docks the last control in the collection first, so Targets goes on top,
            // then BtnOptions, then LblCount, and Grid, which is first in the list, fills the
            // space left.
            Controls.AddRange(new Control[] { Grid, LblCount, BtnOptions, Targets });
            // Closing the form clears IsProcessing, so a running Start loop ends at its next check
            // instead of fetching more pages.
            Disposed += (sender, e) => Session.IsProcessing = false;
            ShowCount();
        }

        private void BtnOptions_Click(object sender, EventArgs e)
        {
            using (var frm = new FrmClassifiedzInSetting(Session))
            {
                // Cancel leaves the file as it was; OK rewrites the whole Session.Cfg.
                if (frm.ShowDialog() == DialogResult.OK) File.WriteAllText(CfgPath, JsonConvert.SerializeObject(Session.Cfg));
            }
        }

        /// <summary>
        /// async void returns to the caller at the first await, and the IsProcessing guard makes a
        /// second call during a run do nothing. An error inside one target is logged and the loop
        /// moves on to the next target.
        /// </summary>
        public async void Start()
        {
            if (Session.IsProcessing) return;
            Session.IsProcessing = true;
            // Blank lines are dropped and each URL is trimmed.
            Session.Targets = Targets.Lines.Where(s => s.Trim() != "").Select(s => new LeadTarget { Url = s.Trim() }).ToList();
            var cfg = Session.Cfg;
            var client = new WebClient { Encoding = Encoding.UTF8 };
            if (!string.IsNullOrEmpty(cfg.Username))
                client.Credentials = new NetworkCredential(cfg.Username, string.IsNullOrEmpty(cfg.Password) ? "" : cfg.Password.DecryptRSA(""));

            foreach (var target in Session.Targets)
            {
                var url = target.Url;
                Session.Page = 1;
                try
                {
                    // A blocked list URL ends its target before any request is made.
                    while (Session.IsProcessing && !string.IsNullOrEmpty(url) && !IsBlocked(url))
                    {
                        Session.LastProcess = url;
                        ShowCount();
                        // An HTTP error or a body that is not JSON throws and jumps to the catch,
                        // dropping the rest of this target's pages.
                        var list = JObject.Parse(await client.DownloadStringTaskAsync(url));
                        await Wait(cfg.IntervalListMin, cfg.IntervalListMax);
                        foreach (var ad in list["data"])
                        {
                            var userUrl = new Uri(new Uri(url), "/api/users/" + ad["user_id"]).ToString();
                            // Checked before each seller request, so Stop takes effect in the
                            // middle of a page.
                            if (!Session.IsProcessing) break;
                            if (IsBlocked(userUrl)) continue;
                            Session.LastProcess = userUrl;
                            AddLead(JsonConvert.DeserializeObject<OlxUser>(await client.DownloadStringTaskAsync(userUrl)).data);
                            await Wait(cfg.IntervalDetailMin, cfg.IntervalDetailMax);
                        }
                        // A missing next_page_url gives null, which ends this target after its
                        // last page.
                        url = (string)list.SelectToken("metadata.next_page_url");
                        if (string.IsNullOrEmpty(url) || !Session.IsProcessing) break;
                        await Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax);
                        // Raised only when another page will be read, so a two-page target ends
                        // with Page 2.
                        Session.Page++;
                    }
                }
                catch (Exception exception)
                {
                    // url still holds the list page URL, so a failed seller fetch is logged under
                    // the page it came from.
                    Session.Logs.Add(new Log { Message = $"{url}: {exception.Message}" });
                }
            }
            Session.IsProcessing = false;
            ShowCount();
        }

        /// <summary>
        /// Only the counts are cleared; Results and ListIds stay, so a seller seen earlier still
        /// counts as an update.
        /// </summary>
        public void ResetCount()
        {
            Session.JmlInsert = 0;
            Session.JmlUpdate = 0;
            Session.JmlIgnored = 0;
            ShowCount();
        }

        #region Functions

        /// <summary>
        /// Each CR/LF-separated line blocks any URL that contains it as a substring. "/api/users/3"
        /// also blocks /api/users/30. Null or empty FilterUrls blocks nothing.
        /// </summary>
        bool IsBlocked(string url) =>
            (Session.Cfg.FilterUrls ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Any(url.Contains);

        /// <summary>
        /// The upper bound is inclusive through max + 1, so min 1 and max 5 picks a whole number of
        /// seconds from 1 to 5. Zero and zero waits no time.
        /// </summary>
        Task Wait(int min, int max) => Task.Delay(Rnd.Next(min, max + 1) * 1000);

        void AddLead(OlxUserData user)
        {
            var phone = user.phone ?? "";
            // Only the digits are matched against the prefixes: "0812-111" becomes "0812111".
            var digits = new string(phone.Where(char.IsDigit).ToArray());
            // "0812, 0813" gives ["0812", "0813"]. An empty setting gives no prefixes, which turns
            // this filter off.
            var initials = (Session.Cfg.FilterPhoneInitial ?? "").Split(',').Select(s => s.Trim()).Where(s => s != "").ToList();
            // With prefixes set, a seller without a phone is also ignored, because "" starts with
            // none of them.
            if ((Session.Cfg.IsSaveOnlyHasPhone && phone == "") || (initials.Count > 0 && !initials.Any(digits.StartsWith)))
            {
                Session.JmlIgnored++;
            }
            else
            {
                // A missing address becomes an empty one, so every part is null and Address is "".
                var a = user.showroom_address ?? new OlxShowroomAddress();
                var parts = new[] { a.addressLine1, a.addressLine2, a.locality, a.city, a.state, a.Pincode };
                // Null and empty parts are skipped: "Jl. Merdeka 1", locality "", city "Jakarta"
                // gives "Jl. Merdeka 1, Jakarta".
                var lead = new Lead { Id = user.id.ToString(), Name = user.name, Phone = phone, Address = string.Join(", ", parts.Where(s => !string.IsNullOrEmpty(s))) };
                // ListIds and Results gain each new id together. An update replaces the lead in
                // place, so the grid keeps the order in which sellers were first seen.
                if (Session.ListIds.Contains(lead.Id))
                {
                    Session.Results[Session.Results.FindIndex(l => l.Id == lead.Id)] = lead;
                    Session.JmlUpdate++;
                }
                else
                {
                    Session.ListIds.Add(lead.Id);
                    Session.Results.Add(lead);
                    Session.JmlInsert++;
                }
                Session.Logs.Add(new Log { Message = $"{lead.Id} {lead.Name} {lead.Phone}" });
            }
            ShowCount();
        }

        void ShowCount()
        {
            // A run that outlives the form still calls here, and this return keeps it off the
            // disposed controls.
            if (IsDisposed) return;
            LblCount.Text = $"{Session.LastProcess}   Insert: {Session.JmlInsert}   Update: {Session.JmlUpdate}   Ignored: {Session.JmlIgnored}";
            // Clearing the source first makes the grid re-read the list; assigning the same list
            // object again would not refresh it.
            Grid.DataSource = null;
            Grid.DataSource = Session.Results;
        }

        #endregion
    }
}
