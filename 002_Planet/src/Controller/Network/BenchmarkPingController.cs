/*
 * Ends the connection once a benchmark finishes: the finish event sets a one-shot flag and runs
 * the ping check at once, which then reports a keep-alive timeout.
 */
using System.Collections.Generic;
using Planet.Service.Benchmark;
using Planet.Service.Network;
using Planet.Service.Tools;
using Zenjector.Interface;

namespace Planet.Controller.Network
{
  public class BenchmarkPingController : PingController
  {
    private readonly IBenchmark _benchmark;
    private bool _isNeedDisconnect;

    private long _lastEventReceivedTime;
    private long _lastPingSendTime;
    private long _lastUserActivityTime;

    public BenchmarkPingController( IBenchmark benchmark, IProcessEventService processEventService, IToolsService toolsService, IThreadController threadController ) : base( processEventService, toolsService, threadController )
    {
      _benchmark = benchmark;
      _benchmark.BenchmarkFinish += BenchmarkOnBenchmarkFinish;
    }

    private void BenchmarkOnBenchmarkFinish()
    {
      _isNeedDisconnect = true;
      CheckPing();
    }

    public override IList<IReleasable> Release()
    {
      _benchmark.BenchmarkFinish -= BenchmarkOnBenchmarkFinish;
      return base.Release();
    }

    protected override bool IsKeepAliveTimeOut()
    {
      // The flag is cleared after it has produced a timeout, so one benchmark finish causes only
      // one disconnect.
      bool ret = _isNeedDisconnect || base.IsKeepAliveTimeOut();
      if( ret )
        _isNeedDisconnect = false;
      return ret;
    }
  }
}
