/*
 * Wraps one account as a host plug-in. The constructor builds the working form, then a template
 * form that receives it. Start, Stop and ResetCount all go to the working form.
 */
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obsalin;
using Z.ExtensionMethods;

namespace Obsalin
{
	public class AppPlugin : IPlugin2
	{
		public readonly FrmClassifiedzIn FrmPlugin;
		public readonly FrmTemplate FrmTemplate;
		public readonly Account Account;
		public AppPlugin(Account account, dynamic frmMenu)
		{
			Account = account;
			FrmPlugin = new FrmClassifiedzIn(account, frmMenu);
			FrmTemplate = new FrmTemplate(account, frmMenu, FrmPlugin);
		}
		public string Name()
		{
			// The result is the account code, then the string SERT returns, then the id.
			return Account.Code + Module1.SERT("\ud8a6", 1148573831) + Account.Id;
		}
		public FrmTemplate PluginForm()
		{
			return FrmTemplate;
		}
		public void Stop()
		{
			FrmPlugin.Close();
		}
		public async Task Start()
		{
			// The method has no await, so the returned task is already complete when
			// FrmPlugin.Start returns.
			FrmPlugin.Start();
		}
		public void ResetCount()
		{
			FrmPlugin.ResetCount();
		}
	}
}
