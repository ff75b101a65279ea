/*
 * Keeps a connection alive by pinging on a one-second timer and declaring it lost when no event
 * has arrived within the configured keep-alive timeout. StartAndSyncTime has to be called first:
 * it enables time sync, sends a burst of ten pings and seeds the send and receive timestamps
 * before starting the timer. Each tick runs CheckPing, which either handles the timeout or raises
 * PingAction once the configured ping interval has passed; the actual send is left to PingAction
 * handlers. Incoming ping events resync the clock and measure the round trip to flag a bad
 * connection. Callers report received events and user activity through UpdateEventReceivedTime and
 * UserActivity.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Planet.Enums.Thread;
using Planet.Service.Network;
using Planet.Service.Tools;
using Planet.Tools;
using protocol;
using Zenjector.Interface;

namespace Planet.Controller.Network
{
  public class PingController : IPingController
  {
    private const int MillisecondsPerMinute = 60000;
    private const int TimerPeriod = 1000;

    private readonly IThreadController _threadController;
    private readonly IProcessEventService _processEventService;
    protected readonly IToolsService ToolsService;
    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so CheckPing runs off the main
    /// thread; connection-lost and bad-connection events are therefore queued to the main thread
    /// through the thread controller.
    /// </summary>
    protected readonly Timer Timer = new Timer { Interval = TimerPeriod };
    
    private long _lastEventReceivedTime;
    private long _lastPingSendTime;
    private long _lastUserActivityTime;

    public PingController( IProcessEventService processEventService, IToolsService toolsService, IThreadController threadController )
    {
      ToolsService = toolsService;
      _threadController = threadController;
      Timer.Elapsed += TimerElapsed;
      _processEventService = processEventService;
      _processEventService.PingReceived += ProcessEventServiceOnPingReceived;
    }

    public event Action<bool> BadConnectionStateChanged;
    public event Action ConnectionLost;
    public event Action<bool, long> PingAction;

    public bool IsUserIdle()
    {
      return IsUserIdle( ToolsService.SetupProtocolSettings.MaxIdleTimeInMilliseconds );
    }

    public void StartAndSyncTime()
    {
      SyncTime();
      _lastPingSendTime = TimeController.GetCurrentMilliseconds();
      _lastEventReceivedTime = TimeController.GetCurrentMilliseconds();
      Timer.Start();
    }

    public virtual void Stop()
    {
      Timer.Stop();
    }

    public void UpdateEventReceivedTime()
    {
      _lastEventReceivedTime = TimeController.GetCurrentMilliseconds();
    }

    public void UserActivity()
    {
      _lastUserActivityTime = TimeController.GetCurrentMilliseconds();
    }

    public virtual IList<IReleasable> Release()
    {
      _processEventService.PingReceived -= ProcessEventServiceOnPingReceived;
      Timer.Elapsed -= TimerElapsed;
      Stop();
      ConnectionLost = null;
      BadConnectionStateChanged = null;

      return null;
    }

    private void TimerElapsed( object sender, ElapsedEventArgs e )
    {
      CheckPing();
    }

    private void ProcessEventServiceOnPingReceived( pPingEvent pingEvent )
    {
      ToolsService.TimeController.SyncTimeAndOffset( pingEvent );
      CheckBadConnection( pingEvent );
    }

    private void CheckBadConnection( pPingEvent pingEvent )
    {
      // Only events with a positive client_time give a round trip against the current clock; e.g.
      // client_time 10,000 ms read at 10,900 ms gives 900 ms, above 800, so a bad connection is
      // reported.
      if( pingEvent.client_timeSpecified & ( pingEvent.client_time > 0 ) )
      {
        var roundTripMilliseconds = ( int )( TimeController.GetCurrentMilliseconds() - pingEvent.client_time );

        SLogger.Log( SLogger.LogComponents.Network, () => string.Format( "Round trip time: {0} at {1} Milliseconds", roundTripMilliseconds, DateTime.Now ) );

        OnBadConnectionStateChanged( roundTripMilliseconds > 800 );
      }
    }

    protected void CheckPing()
    {
      // The timeout is checked first so a lost connection stops the timer instead of sending
      // another ping.
      if( IsKeepAliveTimeOut() )
      {
        ProcessKeepAliveTimeout();
        return;
      }

      long pingIntervalInMilliseconds = ToolsService.SetupProtocolSettings.PingIntervalInMilliseconds;

      //Limit sending rate of pings
      if( (TimeController.GetCurrentMilliseconds() - _lastPingSendTime ) > pingIntervalInMilliseconds )
        Ping();
    }

    protected virtual bool IsKeepAliveTimeOut()
    {
      long keepAliveTimeOutInMs = ToolsService.SetupProtocolSettings.KeepAliveTimeoutInMilliseconds;
      //Check whether we haven't received any event lately
      return TimeController.GetCurrentMilliseconds() - _lastEventReceivedTime > keepAliveTimeOutInMs;
    }

    protected void OnBadConnectionStateChanged( bool state )
    {
      _threadController.AddTaskToMainThread( () =>
      {
        var handler = BadConnectionStateChanged;
        if( handler != null )
          handler( state );
      }, true, TaskType.Connection );
    }

    private bool IsUserIdle( long idleTimeInMilliseconds )
    {
      // A zero limit disables idle detection, so this returns false rather than treating every
      // user as idle.
      return TimeController.GetCurrentMilliseconds() - _lastUserActivityTime >= idleTimeInMilliseconds && idleTimeInMilliseconds != 0;
    }

    private void OnConnectionLost()
    {
      _threadController.AddTaskToMainThread( () =>
      {
        var handler = ConnectionLost;
        if( handler != null )
          handler();
      }, true, TaskType.Connection );
    }

    protected void OnPingAction( bool isUserActive = false, long milliseconds = -1 )
    {
      var handler = PingAction;
      if( handler != null )
        handler( isUserActive, milliseconds );
    }

    private void Ping()
    {
      _lastPingSendTime = TimeController.GetCurrentMilliseconds();
      // The user counts as active when the last reported activity is under a minute old; the send
      // time goes along with that flag.
      OnPingAction( !IsUserIdle( MillisecondsPerMinute ), _lastPingSendTime ); //Sends inside
    }

    private void ProcessKeepAliveTimeout()
    {
      SLogger.LogError( SLogger.LogComponents.Network, "Keep alive timeout!" );
      Stop();
      OnConnectionLost();
    }

    private void SyncTime()
    {
      ToolsService.TimeController.EnableTimeSync();

      // Ten pings go out back to back, without the interval check that CheckPing applies.
      for( var i = 0; i < 10; ++i )
        Ping();
    }
  }
}
