// Stand-in for the host program (not to be had here): the types the plug-in uses from it, with only
// the members it calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

public interface IPlugin2
{
    string Name();
    FrmTemplate PluginForm();
    Task Start();
    void Stop();
    void ResetCount();
}

public class Account
{
    public string Code { get; set; }
    public int Id { get; set; }
    public string Name { get; set; }
}

/// <summary>The host's frame for one account: shows the plug-in's working form inside itself.</summary>
public class FrmTemplate : Form
{
    public FrmTemplate(Account account, Form frmMenu, Form form)
    {
        Text = account.Name;
        Embed(form, this);
    }

    public static void Embed(Form form, Control into)
    {
        form.TopLevel = false;
        form.FormBorderStyle = FormBorderStyle.None;
        form.Dock = DockStyle.Fill;
        into.Controls.Add(form);
        form.BringToFront();
        form.Show();
    }
}

public static class App
{
    public static List<Form> TranslateForms = new List<Form>();

    public static void Debug(string message, string title) => Console.WriteLine(title + ": " + message);
}

public static class BaseConfig<T> where T : new()
{
    public static T Current { get; set; } = new T();
}

public class CT
{
    public string Options = "Options";
    public string Filters = "Filters";
    public string Login = "Login";
    public string Username = "Username";
    public string Password = "Password";
    public string IsSaveOnlyHasPhone = "Save only sellers with a phone";
    public string Interval = "Interval";
    public string GetList = "Get list";
    public string NextPage = "Next page";
    public string GetDetail = "Get detail";
    public string Seconds = "seconds";
    public string FilterBlockedUrls = "Blocked URLs (one a line)";
    public string ResetDefault = "Reset to default";
    public string PhoneInitial = "Phone initial";
}

public static class StringHelper
{
    public static string GetBetween(string text, string start, string end)
    {
        int from = text.IndexOf(start, StringComparison.Ordinal);
        if (from < 0) return "";
        from += start.Length;
        int to = text.IndexOf(end, from, StringComparison.Ordinal);
        return to < 0 ? "" : text.Substring(from, to - from);
    }
}

namespace Obsalin.Modules.Leads
{
    public class Lead
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
    }

    public class LeadTarget
    {
        public string Url { get; set; }
    }

    public class Log
    {
        public DateTime Time { get; set; } = DateTime.Now;
        public string Message { get; set; }
    }
}
