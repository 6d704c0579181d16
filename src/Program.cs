using System;
using System.Threading;
using System.Windows.Forms;

namespace Zenbetix;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        // One instance: a later start asks the running one to show its window, then leaves.
        using var instance = new Mutex(true, "Zenbetix", out var isFirst);
        using var restoreRequest = new EventWaitHandle(false, EventResetMode.AutoReset, "Zenbetix.Restore");
        if (!isFirst)
        {
            restoreRequest.Set();
            return;
        }

        System.Windows.Forms.Application.EnableVisualStyles();
        var mainForm = new MainForm();
        new Thread(() => { while (restoreRequest.WaitOne()) mainForm.RestoreWindowFromExternalInstance(); }) { IsBackground = true }.Start();
        System.Windows.Forms.Application.Run(mainForm);
    }
}
