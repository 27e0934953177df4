/*
 * Test helpers. Site serves fixed JSON for two list pages and three sellers on a free loopback
 * port, and records every path it is asked for. Host creates a shown plug-in with every interval
 * at zero, reaches the form's private controls by reflection, and starts a run. It then pumps the
 * message loop until the run ends. Host also drives the modal options dialog from an
 * Application.Idle handler. Tests run one at a time, so Console redirection and the
 * Application.OpenForms lookup see only one test's forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Obsalin.Tests
{
    /// <summary>Two list pages and three sellers laid out like the site's API, on 127.0.0.1.</summary>
    sealed class Site : IDisposable
    {
        /// <summary>
        /// Ends with "/", so "list/1" can be appended directly.
        /// </summary>
        public readonly string Root;
        /// <summary>
        /// Every requested path in order, including 404s. It is locked because the listener's
        /// thread adds to it while tests read it.
        /// </summary>
        public readonly List<string> Asked = new List<string>();
        readonly HttpListener listener = new HttpListener();

        public Site()
        {
            // Port 0 makes the system pick a free port. The listener is stopped again before
            // HttpListener binds that port.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Root = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
            free.Stop();
            // Newtonsoft parsing accepts the unquoted names and single quotes. list/2 has no next
            // page and repeats seller 1. Seller 2 has no phone and seller 3 has no address.
            var pages = new Dictionary<string, string>
            {
                ["/list/1"] = "{data:[{user_id:1},{user_id:2}],metadata:{next_page_url:'" + Root + "list/2'}}",
                ["/list/2"] = "{data:[{user_id:3},{user_id:1}],metadata:{}}",
                ["/api/users/1"] = "{data:{id:1,phone:'0812-111',showroom_address:{addressLine1:'Jl. Merdeka 1',locality:'',city:'Jakarta'}}}",
                ["/api/users/2"] = "{data:{id:2}}",
                ["/api/users/3"] = "{data:{id:3,phone:'0857-333'}}",
            };
            listener.Prefixes.Add(Root);
            listener.Start();
            // Serves one request at a time until Dispose closes the listener, after which
            // GetContext throws and the task ends.
            Task.Run(() =>
            {
                while (true)
                {
                    var context = listener.GetContext();
                    var path = context.Request.Url.AbsolutePath;
                    lock (Asked) Asked.Add(path);
                    // Unknown paths get 404 with an empty body, which makes WebClient throw.
                    context.Response.StatusCode = pages.TryGetValue(path, out var page) ? 200 : 404;
                    var body = Encoding.UTF8.GetBytes(page ?? "");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose() => listener.Close();
    }

    static class Host
    {
        public static AppPlugin Plugin(string code)
        {
            // Each test passes its own code, so each reads and writes its own code_7.json.
            var plugin = new AppPlugin(new Account { Code = code, Id = 7 }, new Form());
            plugin.PluginForm().Show();
            var cfg = plugin.FrmPlugin.Session.Cfg;
            // With every bound at 0, Rnd.Next(0, 1) is 0 and no Wait delays.
            cfg.IntervalListMin = cfg.IntervalListMax = cfg.IntervalNextPageMin = cfg.IntervalNextPageMax = cfg.IntervalDetailMin = cfg.IntervalDetailMax = 0;
            return plugin;
        }

        /// <summary>
        /// NonPublic | Instance finds fields declared on the runtime type and protected ones
        /// inherited from its bases, such as btnOK. A wrong name fails with a
        /// NullReferenceException.
        /// </summary>
        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        public static void Run(AppPlugin plugin, params string[] urls)
        {
            Field<TextBox>(plugin.FrmPlugin, "Targets").Lines = urls;
            plugin.Start();
            // Start returns at its first await; its continuations run only as the message loop is
            // pumped here.
            Pump(() => !plugin.FrmPlugin.Session.IsProcessing);
        }

        public static void Pump(Func<bool> done)
        {
            // Polls every 10 ms and gives up after 20 seconds, so a stuck run fails its assertions
            // instead of hanging.
            for (var end = DateTime.Now.AddSeconds(20); !done() && DateTime.Now < end; Thread.Sleep(10)) Application.DoEvents();
        }

        /// <summary>
        /// PerformClick blocks inside ShowDialog until the dialog closes. The modal loop raises
        /// Idle, so the handler finds the dialog, unhooks itself to run once, and calls act. act
        /// must close the dialog. An exception in act closes the dialog and is rethrown wrapped
        /// after ShowDialog returns.
        /// </summary>
        public static void Options(AppPlugin plugin, Action<FrmClassifiedzInSetting> act)
        {
            Exception error = null;
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                var dialog = Application.OpenForms.OfType<FrmClassifiedzInSetting>().FirstOrDefault();
                if (dialog == null) return;
                Application.Idle -= idle;
                try { act(dialog); }
                catch (Exception exception) { error = exception; dialog.Close(); }
            };
            Application.Idle += idle;
            Field<Button>(plugin.FrmPlugin, "BtnOptions").PerformClick();
            if (error != null) throw new Exception("in the dialog", error);
        }
    }
}
