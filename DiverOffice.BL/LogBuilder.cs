using System;
using System.Text;

namespace DiverOffice.BL
{
    /// <summary>
    /// Writes the parts of the logs shown after an import, an upload or a compensation: a summary
    /// section with the time and a line per count, then a details section listing the items. The
    /// layout is the one of the compensation log.
    /// </summary>
    public static class LogBuilder
    {
        private static readonly string Line = "".PadRight(100, '-');

        public static void AddSummarySectionTitleToLog(ref StringBuilder log)
        {
            AddSectionTitle(AppStrings.appBuildLogSumary, log);
        }

        public static void AddDetailsSectionTitleToLog(ref StringBuilder log)
        {
            log.AppendLine();
            AddSectionTitle(AppStrings.appBuildLogDetails, log);
        }

        /// <summary>
        /// Local time, in the current culture's format.
        /// </summary>
        public static void AddTimeStampToLog(ref StringBuilder log)
        {
            log.Append(AppStrings.appBuildLogSumaryDateTime);
            log.AppendLine(DateTime.Now.ToString());
        }

        /// <summary>
        /// For example "Imported: 3 monitoring points".
        /// </summary>
        public static void AddSummaryLineToLog(string text, int count, string items, ref StringBuilder log)
        {
            log.Append(text);
            log.Append(count);
            log.AppendLine(items);
        }

        public static void AddItemToLog(string item, ref StringBuilder log)
        {
            log.Append("  ");
            log.AppendLine(item);
        }

        /// <summary>
        /// The item in a column of 20, then what is said about it.
        /// </summary>
        public static void AddItemToLog(string item, string information, ref StringBuilder log)
        {
            log.Append("  ");
            log.Append(item.PadRight(20));
            log.Append("  ");
            log.AppendLine(information);
        }

        private static void AddSectionTitle(string title, StringBuilder log)
        {
            log.AppendLine(Line);
            log.AppendLine(title);
            log.AppendLine(Line);
        }
    }
}
