// Stand-in for the host program's start: loads the plug-in from this folder for one account and
// shows its form in a small menu window whose buttons call Start, Stop and ResetCount.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

static class Program
{
    [STAThread]
    static void Main()
    {
        var types = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Obsalin.dll")).GetTypes();
        var menu = new Form { Width = 900, Height = 600 };
        var account = new Account { Code = "demo", Id = 1, Name = "Demo" };
        var plugin = (IPlugin2)Activator.CreateInstance(types.First(typeof(IPlugin2).IsAssignableFrom), account, menu);
        menu.Text = plugin.Name();
        var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 35 };
        bar.Controls.Add(MenuButton("Start", () => plugin.Start()));
        bar.Controls.Add(MenuButton("Stop", plugin.Stop));
        bar.Controls.Add(MenuButton("Reset count", plugin.ResetCount));
        menu.Controls.Add(bar);
        FrmTemplate.Embed(plugin.PluginForm(), menu);
        Application.Run(menu);
    }

    static Button MenuButton(string text, Action action)
    {
        var button = new Button { Text = text, AutoSize = true };
        button.Click += (sender, e) => action();
        return button;
    }
}
