/*
 * An XML-bound entry: version strings, filters and a log component name are read as text. They are
 * parsed on first access to LogComponent or Versions and then cached, so later changes to the
 * strings have no effect.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Planet.Tools;

namespace Planet.Model.View.GameConfiguration
{
	public class LogToReportConfiguration
	{
		private SLogger.LogComponents? _logComponent;
		private List<Version> _versions;

		[XmlElement("version")]
		public List<string> StringVersions { get; set; }
		[XmlElement("filter")]
		public List<string> Filter { get; set; }
		public SLogger.LogComponents LogComponent
		{
			get
			{
				// None is passed as the fallback for parsing.
				return (_logComponent ?? (_logComponent = ParseLogComponent())).Value;
			}
		}
		[XmlAttribute("logComponent")]
		public string StringLogComponent { get; set; }	
		[XmlIgnore]
		public List<Version> Versions
		{
			get
			{
				return _versions ?? (_versions = ParseVersions());
			}
		}
		private SLogger.LogComponents ParseLogComponent()
		{
			return Tools.Tools.EnumTryParse(StringLogComponent, SLogger.LogComponents.None);
		}

		private List<Version> ParseVersions()
		{
			var versions = new List<Version>(StringVersions.Count);
			foreach (var v in StringVersions)
			{
				try
				{
					versions.Add(new Version(v));
				}
				catch (Exception ex)
				{
					// An unparsable string becomes version 0.0 and its exception is logged. The
					// result keeps one entry per string, in the same order.
					versions.Add(new Version(0, 0));
					SLogger.LogException(ex, true);
				}
			}

			return versions;
		}
	}
}
