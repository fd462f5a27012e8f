/*
 * Polls every 200 ms for a top-level window with a fixed class and title, and stops when it
 * appears or after 50 ticks (about 10 seconds). RunTimer creates the timer with an
 * OpenOficeTimStat as its state and blocks its caller until the timer is gone. The callback counts
 * and checks under a lock on that state object. StopTimer ends the wait early through the shared
 * static m_oTimer. Init must set the logger first, because every tick writes to it.
 */
using System;
using System.Threading;
using Syneza.Debug;

namespace Syneza.SecurePack.PDFCreator
{
  /// <summary>
  /// Callback state holding the ticks so far, the tick limit and the timer; the instance is also
  /// the lock object.
  /// </summary>
  internal class OpenOficeTimStat
  {
    private int count;
    private int endCount;
    private Timer timer;

    internal int Count
    {
      get { return count; }
      set { count = value; }
    }
    internal int EndCount
    {
      get { return endCount; }
      set { endCount = value; }
    }
    internal Timer Timer
    {
      get { return timer; }
      set { timer = value; }
    }
  }

  static class OpenOfficeTimer
  {
    //inicializace
    private static WDebugSupp log;

    private static Timer m_oTimer;
    public static void Init(WDebugSupp dbg)
    {
      log = dbg;
    }

    internal static void RunTimer()
    {
      int iEndCount = 50;
      int iNextOOHandleTime = 200;

      OpenOficeTimStat oooTimStat = new OpenOficeTimStat();
      oooTimStat.EndCount = iEndCount;

      // An infinite due time stops any callback from firing before the state's Timer is set;
      // Change(0, 200) then starts ticking at once.
      m_oTimer = new Timer(DoTestWarningOODialog, oooTimStat, Timeout.Infinite, iNextOOHandleTime);
      oooTimStat.Timer = m_oTimer;
      m_oTimer.Change(0, iNextOOHandleTime);

      // Returns once the callback has cleared the state's Timer or StopTimer has cleared m_oTimer.
      while (oooTimStat.Timer != null && m_oTimer != null)
      {
        Thread.Sleep(100);
      }
    }
    internal static void StopTimer()
    {
      // Stop timer
      // Null when the timer thread has not reached RunTimer yet.
      if (m_oTimer != null) m_oTimer.Dispose();
      m_oTimer = null;
    }

    private static bool FindWarningWindow()
    {
      int iHWnd = 0;
      iHWnd = Win32.FindWindow("SALSUBFRAME", "Chyby během exportu PDF");

      log.WriteLn(string.Format(@"- handle: {0}", iHWnd));
      if (iHWnd == 0)
      {
        log.WriteLn(@"- Window handle not found");
        return false;
      }
      return true;
    }

    private static void DoTestWarningOODialog(Object state)
    {
      OpenOficeTimStat oooTimStat = (OpenOficeTimStat)state;
      lock (oooTimStat)
      {
        // Thread-pool callbacks can queue behind the lock; once one has disposed the timer, the
        // later ones see null here and return.
        if (oooTimStat.Timer == null)
          return;
        ++oooTimStat.Count;

        log.WriteLn(string.Format(@"Actual state timer is {0}: {1}", oooTimStat.EndCount, oooTimStat.Count));
        if ((oooTimStat.Count == oooTimStat.EndCount) || FindWarningWindow())
        {
          log.WriteLn(@"- timer was stoped.");

          // Dispose the timer.
          oooTimStat.Timer.Dispose();
          oooTimStat.Timer = null;
        }
      }
    }
  }

}
