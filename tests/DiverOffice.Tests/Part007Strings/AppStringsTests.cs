/*
 * Reads every static string property of AppStrings by reflection and checks three things: the text
 * is not empty, its count of distinct numbered placeholders equals the argument count in Formats
 * (0 for keys not listed), and string.Format succeeds with that many arguments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DiverOffice.BL;
using Xunit;

namespace DiverOffice.Tests.Part007Strings
{
    public class AppStringsTests
    {
        // The keys that callers format, with the number of arguments they pass.
        private static readonly Dictionary<string, int> Formats = new Dictionary<string, int>
        {
            { "ErrMsgCanNotAccessFolder", 1 }, { "appDisplayErrors", 1 }, { "appDiverFieldInstructionsNumberOfCharacters", 1 },
            { "appDiverHubUploadProgressStatus", 2 }, { "appDxtScanRemainingTime", 1 }, { "appDxtTimeout", 1 },
            { "appFolderDoesNotExist", 1 }, { "appFormTitleRealTimeData", 2 }, { "appMsgAreYouSureToMoveDataSeries", 3 },
            { "appMsgCalibrationImmerseSolution", 1 }, { "appMsgDeleteDataSeries", 1 }, { "appMsgDiverNotSupportedInThisVersion", 1 },
            { "appMsgDownloadProgress", 3 }, { "appMsgDxtFilterCreated", 1 }, { "appMsgDxtFilterExists", 1 },
            { "appNoWriteAccessToFolder", 1 }, { "appParameterDepthToWaterName", 1 },
            { "msgDiverHubProjectIsNotCurrentProjectInDiverOffice", 1 }, { "msgFirmwareUpdated", 1 },
            { "msgKnmiImportNoDataImported", 1 }, { "msgNotRequiredPermissionsReadWrite", 1 },
            { "msgRemoveCompensatedDataAfterMerge", 1 }, { "msgRemoveCompensatedDataAfterMerge2", 2 },
        };

        [Fact]
        public void EveryStringHasAValueAndHoldsExactlyThePlaceholdersItsCallersFill()
        {
            var properties = typeof(AppStrings).GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(p => p.PropertyType == typeof(string)).ToList();
            // The lower bound fails the test if reflection finds hardly any properties, which
            // would otherwise let the loop pass while checking nothing.
            Assert.True(properties.Count > 700);
            foreach (var p in properties)
            {
                var value = (string)p.GetValue(null);
                Assert.False(string.IsNullOrEmpty(value), p.Name + " has no value");
                // Counts distinct indices, so "{0} and {0}" counts as one, and "{1:N2}" counts
                // index 1.
                var placeholders = Regex.Matches(value, @"\{(\d+)[^}]*\}").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).Distinct().Count();
                int count;
                // TryGetValue leaves count at 0 for keys not in Formats, so those strings must
                // contain no placeholders.
                Formats.TryGetValue(p.Name, out count);
                Assert.True(count == placeholders, p.Name + ": " + placeholders + " placeholders, callers pass " + count);
                // Throws a FormatException when an index is not below count. For example, "{0}
                // {2}" has two distinct placeholders and matches a count of 2, but it fails here
                // on {2}.
                string.Format(value, Enumerable.Range(0, count).Select(i => (object)i).ToArray());
            }
        }
    }
}
