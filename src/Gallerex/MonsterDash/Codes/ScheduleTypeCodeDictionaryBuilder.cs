/*
 * Builds per-language lookup tables that map each ScheduleTypeCode to a DocCode holding the code
 * and its display label. Build picks a builder by language, and each builder returns a newly
 * allocated six-entry dictionary: INVALID plus five schedule types. Japanese labels are separate
 * strings, while the Korean table repeats the English ones.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	internal class ScheduleTypeCodeDictionaryBuilder : CodeDictionaryBuilder<ScheduleTypeCode>
	{
		/// <summary>
		/// Only JA, EN and KO produce a table; every other language returns null, so callers must
		/// check for null before using the result.
		/// </summary>
		public Dictionary<ScheduleTypeCode, DocCode<ScheduleTypeCode>> Build(LanguageCode languageCode)
		{
			if (languageCode == LanguageCode.JA)
			{
				return BuildJA();
			}
			else if (languageCode == LanguageCode.EN)
			{
				return BuildEN();
			}
			else if (languageCode == LanguageCode.KO)
			{
				return BuildKO();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// INVALID carries the "--" placeholder here and in the other two tables, so all three
		/// share one key set.
		/// </summary>
		private Dictionary<ScheduleTypeCode, DocCode<ScheduleTypeCode>> BuildEN()
		{
			// Duplicate keys in this initializer would throw ArgumentException at build time,
			// because each pair goes through Add.
			return new Dictionary<ScheduleTypeCode, DocCode<ScheduleTypeCode>>()
			{
				{ ScheduleTypeCode.INVALID, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.INVALID, "--") },
				{ ScheduleTypeCode.DIRECT, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.DIRECT, "direct") },
				{ ScheduleTypeCode.REPEAT, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.REPEAT, "repeat") },
				{ ScheduleTypeCode.DAILY, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.DAILY, "daily") },
				{ ScheduleTypeCode.WEEKLY, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.WEEKLY, "weekly") },
				{ ScheduleTypeCode.SEASON, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.SEASON, "season") },
			};
		}

		private Dictionary<ScheduleTypeCode, DocCode<ScheduleTypeCode>> BuildJA()
		{
			// Same six keys as BuildEN; only the label text changes.
			return new Dictionary<ScheduleTypeCode, DocCode<ScheduleTypeCode>>()
			{
				{ ScheduleTypeCode.INVALID, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.INVALID, "--") },
				{ ScheduleTypeCode.DIRECT, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.DIRECT, "日時指定") },
				{ ScheduleTypeCode.REPEAT, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.REPEAT, "繰り返し") },
				{ ScheduleTypeCode.DAILY, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.DAILY, "デイリー") },
				{ ScheduleTypeCode.WEEKLY, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.WEEKLY, "ウィークリー") },
				{ ScheduleTypeCode.SEASON, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.SEASON, "シーズン") },
			};
		}

		private Dictionary<ScheduleTypeCode, DocCode<ScheduleTypeCode>> BuildKO()
		{
			// Labels match BuildEN exactly, so changes to English labels need repeating here for
			// Korean to stay the same.
			return new Dictionary<ScheduleTypeCode, DocCode<ScheduleTypeCode>>()
			{
				{ ScheduleTypeCode.INVALID, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.INVALID, "--") },
				{ ScheduleTypeCode.DIRECT, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.DIRECT, "direct") },
				{ ScheduleTypeCode.REPEAT, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.REPEAT, "repeat") },
				{ ScheduleTypeCode.DAILY, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.DAILY, "daily") },
				{ ScheduleTypeCode.WEEKLY, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.WEEKLY, "weekly") },
				{ ScheduleTypeCode.SEASON, new DocCode<ScheduleTypeCode>(ScheduleTypeCode.SEASON, "season") },
			};
		}
	}
}
