/*
 * Records the debug panel's FPS readings to a CSV file during a benchmark replay, then uploads a
 * reshaped copy over FTP when the run ends. BenchmarkStart opens an appending writer and writes a
 * header line stamped with day.hour.minute.second. While that writer exists, each ShowFPS call
 * from the base panel's once-per-second display appends one reading. BenchmarkFinish closes the
 * writer, reads the whole file back and sends it. The writer field is the state shared by the
 * three, so the order start, readings, finish matters. OnDestroy removes the subscriptions made in
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Planet.Service.Benchmark;
using Planet.Service.Localization;
using Planet.Tools;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;
using StreamWriter = System.IO.StreamWriter;
using Planet.Enums;

namespace Planet.View.Game.DebugPanelView
{
    class BenchmarkDebugPanelView : DebugPanelView
    {
        private const string FileName = "result.csv";
        private const string FolderName = "Benchmark";

        private readonly IBenchmarkReplay _benchmarkReplay;
        private readonly string _dataPath;
        private TextWriter _textWriter;

        public BenchmarkDebugPanelView(
            [Resource("Prefabs/View/Game/DebugPanel", ScenePath = "UIRoot/Game/Toolbox")] TestableGameObject obj, 
            IUnityEventService eventService, IBenchmark benchmark,
            ILocalizationService localizationService)
            : base(obj, eventService, localizationService)
        {
            _dataPath = Application.persistentDataPath;
            // The injected benchmark is cast directly to IBenchmarkReplay, so an instance that
            // does not implement it throws here.
            _benchmarkReplay = (IBenchmarkReplay) benchmark;
            _benchmarkReplay.BenchmarkStart += BenchmarkReplayOnBenchmarkStart;
            _benchmarkReplay.BenchmarkFinish += BenchmarkReplayOnBenchmarkFinish;
        }

        private void BenchmarkReplayOnBenchmarkFinish()
        {
            try
            {
                // Closing flushes the buffered readings so that the read below sees the whole run.
                // Clearing the field makes ShowFPS stop recording.
                _textWriter.Close();
                _textWriter = null;
                var timeString = string.Format("{0}.{1}.{2}.{3}", DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute,
                    DateTime.Now.Second);
                var path = Path.Combine(Path.Combine(_dataPath, FolderName), FileName);
                var data = new List<List<string>>();
                List<string> array = null;
                var max = 0;
                // The file holds every run appended so far. A line that does not parse as a float
                // is a header and starts a new list. Numeric lines go into the current list. max
                // ends as the longest list length, header included: runs with 3 and 5 readings
                // give lists of 4 and 6 lines, so max = 6.
                using (var fs = File.OpenRead(path))
                {
                    using (var file = new StreamReader(fs))
                    {
                        var i = 0;
                        while (!file.EndOfStream)
                        {
                            var line = file.ReadLine();
                            float result;
                            if (!float.TryParse(line, out result))
                            {
                                data.Add(new List<string>());
                                array = data[data.Count - 1];
                                max = Mathf.Max(max, i);
                                i = 0;
                            }
                            array.Add(line);
                            i++;
                        }
                        max = Mathf.Max(max, i);
                    }
                }
                // The remote file name carries the finish-time stamp and is placed on
                // Constants.ServerHost.
                var request = (FtpWebRequest)WebRequest.Create(new Uri(string.Format("ftp://{0}/benchmarkResult({1}).csv", Constants.ServerHost, timeString)));
                request.KeepAlive = true;
                request.UseBinary = true;
                // STOR writes the request stream's contents as a file on the server, and binary
                // mode sends the bytes unchanged.
                request.Method = "STOR";
                request.Credentials = new NetworkCredential("FTP_USER", "FTP_PASSWORD");
                using (var requestStream = request.GetRequestStream())
                {
                    using (var writer = new StreamWriter(requestStream))
                    {
                        // Transposes the lists into rows: row i holds the i-th line of every run,
                        // newest run first because j counts down. A run with fewer lines gets a
                        // blank cell. With the 4- and 6-line lists above, rows 4 and 5 read
                        // "newValue, ".
                        for (var i = 0; i < max; i++)
                        {
                            for (var j = data.Count - 1; j >= 0; j--)
                            {
                                // Only the newest run's cell has no leading comma, so every row
                                // has data.Count comma-separated cells.
                                writer.Write(j == data.Count - 1 ? "{0}" : ",{0}", data[j].Count <= i ? " " : data[j][i]);
                            }
                            writer.Write("\n");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while reading or uploading is logged and swallowed; the local
                // result.csv is left in place.
                SLogger.LogForcibly("Exception: " + ex);
            }
        }

        private void BenchmarkReplayOnBenchmarkStart()
        {
            var timeString = string.Format("{0}.{1}.{2}.{3}", DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute,
                DateTime.Now.Second);
            // Creates the Benchmark folder and an empty result.csv if either is missing.
            // File.Create's stream is disposed at once so the StreamWriter below can open the
            // file.
            var path = Path.Combine(_dataPath, FolderName);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            path = Path.Combine(path, FileName);
            if (!File.Exists(path))
            {
                using (File.Create(path))
                {
                    //just close
                }
            }
            // Append mode keeps earlier runs in the file. The header is not a number, so when the
            // file is read back at finish it marks where this run's column begins.
            _textWriter = new StreamWriter(path, true);
            _textWriter.WriteLine("Average FPS({0})", timeString);
        }

        public override void OnDestroy()
        {
            // Detaches both handlers before base teardown so a later replay start or finish does
            // not reach this destroyed view.
            _benchmarkReplay.BenchmarkStart -= BenchmarkReplayOnBenchmarkStart;
            _benchmarkReplay.BenchmarkFinish -= BenchmarkReplayOnBenchmarkFinish;
            base.OnDestroy();
        }

        protected override void ShowFPS(float fps)
        {
            // The base call updates the label and resets the averaging counters. Recording comes
            // after it and stores the same averaged value.
            base.ShowFPS(fps);
            // The writer exists only between BenchmarkStart and BenchmarkFinish; FPS updates
            // outside a run are not recorded.
            if (_textWriter != null)
            {
                // Two-decimal text parses back as a float, which keeps readings apart from header
                // lines when the file is read at finish.
                _textWriter.WriteLine("{0:0.00}", fps);
            }
        }
    }
}
