/*
 * Keeps one running copy of the application. The first instance runs MainForm, and any later
 * instance connects to that form over .NET Remoting IPC, forwards its command line or asks it to
 * activate, and then returns. A named semaphore, when it exists, makes later instances take turns
 * around the whole hand-off. Connecting and delivering the message are each retried up to 20
 * times, with 5-second pauses.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using SecurePack.MainForms;

public class SingleApplication
{
    public static void Run(bool first_instance)
    {
        if (!first_instance)
        {
            // upozorni prvni instanci
            Semaphore sem_sync;
            try
            {
                // Any error while opening or waiting is ignored, so the hand-off then runs without
                // the semaphore.
                sem_sync = Semaphore.OpenExisting("sem1_47B6495A-74E7-4589-8FD6-4AD02CE23F14");
                sem_sync.WaitOne();
            }
            catch (Exception exc)
            {
                // ignorujeme vsechny chyby, jenom by to mohlo za nejakych okolnosti nesemaforovat
            }

            string[] args;
            args = Environment.GetCommandLineArgs();

            string RemotingChannelName = "VerisignITChannel";

            // pripoj se remote (binarni formatter je i vychozi volba .NET; Mono s null formatterem spadne)
            IpcClientChannel clientChannel = new IpcClientChannel(RemotingChannelName, new BinaryClientFormatterSinkProvider());
            ChannelServices.RegisterChannel(clientChannel, false);
            
            MainForm mf = null;
            // cekame max. 20 pokusu kazdych 5 vterin
            for (int i = 0; i < 20; i++)
            {
                try
                {
                    // pripoj se k remote objektu pres jmeno kanalu a pres URI
                    mf = (MainForm)RemotingServices.Connect(typeof(MainForm),
                        String.Format("ipc://{0}/{1}", RemotingChannelName, RemotingChannelName));
                }
                catch (Exception exc)
                {
                    Thread.Sleep(5000);
                    continue;
                }

                break;
            }

            if (mf == null)
            {
              // If there is still no proxy after all attempts, the process ends with exit code -1.
              System.Environment.Exit(-1);
            }
            
            // GetCommandLineArgs puts the executable at index 0, so a length of 3 means exactly
            // two user arguments, which are passed to ProcessMessage in reversed order.
            if ((args != null) && (args.Length == 3))
            {
                // posli informace do prvni instance
                for (int i = 0; i < 20; i++)
                {
                    try
                    {
                        mf.ProcessMessage(args[2], args[1]);
                    }
                    catch (Exception exc)
                    {
                        // After 20 failed deliveries, about 100 seconds of waiting, the arguments
                        // are dropped without notice.
                        Thread.Sleep(5000);
                        continue;
                    }

                    break;
                }
            }
            else
            {
              try
              {
                mf.ActivateInstance();
              }
              catch (Exception exc)
              {
                // ignorujeme vsechny chyby
              }
            }

            // The channel is unregistered, then the semaphore is reopened and released; if it does
            // not exist, the release error is ignored.
            ChannelServices.UnregisterChannel(clientChannel);
            mf = null;

            try
            {
                sem_sync = Semaphore.OpenExisting("sem1_47B6495A-74E7-4589-8FD6-4AD02CE23F14");
                sem_sync.Release();
            }
            catch (Exception exc)
            {
                // ignorujeme vsechny chyby
            }

            return;
        }
        else
        {
            // jsme jedina instance
            System.Windows.Forms.Application.Run(new MainForm());
        }

    }

    public static bool IsAlreadyRunning()
    {
        System.Diagnostics.Process current = System.Diagnostics.Process.GetCurrentProcess();
        System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();

        foreach (System.Diagnostics.Process process in processes)
        {
            // Any other process with the same process name counts, whatever its executable path or
            // user.
            if (process.ProcessName == current.ProcessName)
                if (process.Id != current.Id)
                    return true;
        }
        return false;
    }
}
