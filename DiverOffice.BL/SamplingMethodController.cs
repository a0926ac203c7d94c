/*
 * Provides one shared controller for sampling methods, built by GetInstance and held in a static
 * field until Dispose or DisposeInstanceIfExists clears it. Most members hand the work to the
 * shared SamplingMethodCollection, which the constructor gets from that collection's own
 * GetInstance, or to static checks on SamplingMethod and SamplingMethodCollection. The controller
 * also holds one method under edit, the temp method. SetTempMethodByShortName or
 * SetTempMethodEmpty chooses it, IsTempMethodModified compares it with its stored or empty form,
 * and SaveMethod writes it back as a new or an existing method. The static string tools convert
 * between event-based method codes such as "L234" and percentage text such as "23.4".
 */
using System;
using System.Text;
using DiverOffice.DB;
using System.Data;

namespace DiverOffice.BL
{
    public class SamplingMethodController : IDisposable
    {
        /// <summary>
        /// Shared instance, null until the first GetInstance call and null again after Dispose.
        /// </summary>
        private static SamplingMethodController methodController;
        private SamplingMethod currentMethod;
        /// <summary>
        /// Method under edit. It starts out as an empty SamplingMethod, is replaced by
        /// SetTempMethodByShortName or SetTempMethodEmpty, and is the method that SaveMethod and
        /// IsTempMethodModified work on.
        /// </summary>
        private SamplingMethod tempMethod;
        private SamplingMethodCollection samplingMethodCollection;

        #region Construction and destruction
        /// <summary>
        /// Protected, so callers outside the class hierarchy get the controller through
        /// GetInstance.
        /// </summary>
        protected SamplingMethodController()
        {
            this.currentMethod = new SamplingMethod();
            this.tempMethod = new SamplingMethod();

            this.samplingMethodCollection = SamplingMethodCollection.GetInstance();
        }

        /// <summary>
        /// Does nothing when no instance has been created, so it can be called more than once.
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            if (methodController != null)
            {
                methodController.Dispose();
                methodController = null;
            }
        }

        /// <summary>
        /// Disposing also disposes the shared collection. A later GetInstance then builds a new
        /// controller, which fetches the collection again through
        /// SamplingMethodCollection.GetInstance.
        /// </summary>
        public void Dispose()
        {
            this.currentMethod = null;
            this.tempMethod = null;

            if (this.samplingMethodCollection != null)
            {
                this.samplingMethodCollection.Dispose();
                this.samplingMethodCollection = null;
            }

            // Clearing the static field here means a direct Dispose call also resets the shared
            // instance, not only DisposeInstanceIfExists.
            methodController = null;
        }
        #endregion


        /// <summary>
        /// Creates the instance lazily on first use and returns the same object on every later call
        /// until it is disposed.
        /// </summary>
        public static SamplingMethodController GetInstance()
        {
            if (methodController == null)
            {
                methodController = new SamplingMethodController();
            }
            return methodController;
        }


        /// <summary>
        /// Reads a static limit on SamplingMethodClusterCollection, so it does not depend on the
        /// collection instance.
        /// </summary>
        public int MaximumNumberOfSamplesForUserDefinedSamplingMethod
        {
            get
            {
                return SamplingMethodClusterCollection.MaximumNumberOfSamples;
            }
        }


        public SamplingMethod TempMethod
        {
            get
            {
                return this.tempMethod;
            }
        }



        public DataView LoadMethodList(MethodListCategory methodCategory)
        {
            return samplingMethodCollection.GetMethodListByCategory(methodCategory);
        }


        

        /// <summary>
        /// The temp method becomes whatever object the collection returns for this short name.
        /// </summary>
        public void SetTempMethodByShortName(string strShortName)
        {
            tempMethod = samplingMethodCollection.GetSamplingMethod(strShortName);
        }

        /// <summary>
        /// Checks whether a (user defined) sampling method exists for a given name
        /// </summary>
        /// <param name="strMethodName"></param>
        /// <returns></returns>
        public bool DoesMethodExist(string strMethodName)
        {
            // Only pumping tests are looked up, other methods always exist
            if (!this.IsPumpingTest(strMethodName))
                return true;
            else
                return this.samplingMethodCollection.DoesUserDefinedSamplingMethodExist(strMethodName);
        }


        /// <summary>
        /// These instance wrappers forward to the static classification checks on
        /// SamplingMethodCollection.
        /// </summary>
        public bool IsPumpingTest(string strSampleMethod)
        {
            return SamplingMethodCollection.IsPumpingTest(strSampleMethod);
        }

        public bool IsFixedSampleMethod(string strSampleMethod)
        {
            return SamplingMethodCollection.IsFixedSampleMethod(strSampleMethod);
        }

        public bool IsAveragingSampleMethod(string strSampleMethod)
        {
            return SamplingMethodCollection.IsAveragingSampleMethod(strSampleMethod);
        }

        public bool IsFixedSampleMethodRing(string strSampleMethod)
        {
            return SamplingMethodCollection.IsFixedSampleMethodRing(strSampleMethod);
        }



        /// <summary>
        /// Uses the same check as the static IsEventBase below.
        /// </summary>
        public bool IsEventBasedSampleMethod(string strSampleMethod)
        {
            return SamplingMethodCollection.IsEventBase(strSampleMethod);
        }



        #region Validation

        /// <summary>Checks if valid logger percentage threshold</summary>
        /// <remarks>If no percentage should be there for this method, it is always valid</remarks>
        public bool IsValidThreshold(string strLoggerMethod, string strLoggerPercent)
        {
            // Check if there is a percentage
            if (!IsEventBase(strLoggerMethod))
                return true;

            // A text that is not a number fails at once. Parsing uses the current culture, so the
            // expected decimal separator follows the machine settings.
            double loggerPercentA;
            if (!(double.TryParse(strLoggerPercent, out loggerPercentA)))
                return false;
            // Scaling by ten and truncating keeps one decimal place. For example "12.37" becomes
            // 123.7, then 123, which is valid. "0.05" becomes 0, which is below the minimum, and
            // "25.09" becomes 250, which still passes.
            loggerPercentA *= 10;
            int loggerPercent = (int)loggerPercentA;

            // Check witin range 
            int minatom = 1;  // 0.1
            int maxatom = 250;  // 25.0

            // Both bounds are inclusive, so the accepted range is 0.1 to 25.0 after truncation.
            if ((loggerPercent >= minatom) && (loggerPercent <= maxatom))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// The only combination rejected is half-second sampling on a CTD logger; every other unit
        /// passes.
        /// </summary>
        public bool IsValidSamplingUnit(LoggerSampleRateUnit enumSampleRateUnit, bool CTD)
        {
            // Half second sampling is not valid for CTD
            if ((enumSampleRateUnit == LoggerSampleRateUnit.HalfSecond) && (CTD))
            {
                return false;
            }
            else
            {
                return true;
            }
            
        }

        #endregion


        #region Method string tools
        /// <summary>
        /// Get percentage from sample method string (example: input "L234" output: "23.4")
        /// </summary>
        /// <param name="strSampleMethod"></param>
        /// <returns></returns>
        public static string GetEventBasedPercent(string strSampleMethod)
        {
            // Reads the three characters after the leading letter as a decimal number and divides
            // by ten. "L234" gives "23.4", and "L010" gives "1". Input shorter than four
            // characters throws ArgumentOutOfRangeException, and non-digits throw FormatException.
            double dblPercent = Convert.ToInt32(strSampleMethod.Substring(1, 3).Trim(), 10);
            dblPercent = dblPercent / 10;
            return dblPercent.ToString();
        }

        /// <summary>
        /// L stands for Levelogger : Event based 
        /// </summary> 
        public static string GetEventBaseShortName()
        {
            // These return fixed code templates without any lookup.
            return "L000";
        }

        /// <summary>
        /// T stands for Levelogger : Averaging 
        /// </summary> 
        public static string GetAveragingShortName()
        {
            return "TXYY";
        }

        public static bool IsEventBase(string strSampleMethod)
        {
            return SamplingMethodCollection.IsEventBase(strSampleMethod);
        }


        /// <summary>
        /// Inverse of GetEventBasedPercent. For an event-based method the percentage is scaled by
        /// ten, truncated and padded to three digits: "23.4" gives "L234", "5" gives "L050" and
        /// "1.25" gives "L012". Any other method is returned unchanged and the percentage is
        /// ignored.
        /// </summary>
        public static string CreateSampleMethodCommand(string strLoggerMethod, string strLoggerPercent)
        {
            string strCommand = strLoggerMethod;
            if (IsEventBase(strLoggerMethod))
            {
                int value = (int)(Convert.ToDouble(strLoggerPercent) * 10);
                strCommand = "L" + value.ToString("D3");
            }
            return strCommand;
        }
        #endregion



        /// <summary>
        /// A fresh empty method is new and equals an empty method, so IsTempMethodModified reports
        /// false right after this call.
        /// </summary>
        public void SetTempMethodEmpty()
        {
            tempMethod = new SamplingMethod();
        }




        #region Validation

        /// <summary>
        /// The cluster checks run on the collection that is passed in, not on the temp method.
        /// </summary>
        public bool IsValidClustersEveryRow(SamplingMethodClusterCollection samplingMethodClusterCollection)
        {
            return samplingMethodClusterCollection.IsValidClustersEveryRow();
        }

        public bool IsValidClustersAllRows(SamplingMethodClusterCollection samplingMethodClusterCollection)
        {
            return samplingMethodClusterCollection.IsValidClustersAllRows();
        }

        public bool IsValidClustersSummary(SamplingMethodClusterCollection samplingMethodClusterCollection)
        {
            return samplingMethodClusterCollection.IsValidClustersSummary();
        }

        public bool IsValidSampleRate(string strLoggerRateValue, LoggerSampleRateUnit enumSampleRateUnit)
        {
            return SamplingMethod.IsValidSampleRate(strLoggerRateValue, enumSampleRateUnit);
        }

        public bool IsValidDisplayName(string strDisplayName)
        {
            return SamplingMethod.IsValidDisplayName(strDisplayName);
        }

        #endregion Validation



        #region Save

        /// <summary>
        /// Saving is done by the collection; SaveMethod decides which of these two to call.
        /// </summary>
        public void SaveNewMethod(SamplingMethod newSamplingMethod)
        {
            samplingMethodCollection.SaveNewSamplingMethod(newSamplingMethod);
        }

        public void SaveExistingMethod(SamplingMethod existingSamplingMethod)
        {
            samplingMethodCollection.SaveExistingSamplingMethod(existingSamplingMethod);
        }

        /// <summary>
        /// A new method is only saved when the collection supplies a non-empty NewShortName, which
        /// is assigned to it before saving. Otherwise nothing is saved and the caller gets no
        /// signal.
        /// </summary>
        public void SaveMethod()
        {
            if (tempMethod.IsNew())
            {
                if (samplingMethodCollection.NewShortName != "")
                {
                    tempMethod.ShortName = samplingMethodCollection.NewShortName;
                    SaveNewMethod(tempMethod);
                }
            }
            else
            {
                SaveExistingMethod(tempMethod);
            }
        }

        public bool DeleteSamplingMethod(string strShortName)
        {
            return samplingMethodCollection.DeleteSamplingMethod(strShortName);
        }
        

        public bool CanCreateNewMethod()
        {
            return samplingMethodCollection.CanCreateNewMethod();
        }

        #endregion Save


        /// <summary>
        /// A new method counts as modified when it differs from a freshly built empty method. An
        /// existing method is compared with the stored version fetched again by its short name.
        /// Both cases rely on SamplingMethod.Equals.
        /// </summary>
        public bool IsTempMethodModified()
        {
            if (TempMethod.IsNew())
            {
                SamplingMethod emptyMethod = new SamplingMethod();
                return !TempMethod.Equals(emptyMethod);
            }
            else
            {
                return !(samplingMethodCollection.GetSamplingMethod(tempMethod.ShortName).Equals(tempMethod));
            }
        }

        /// <summary>
        /// The collection's display name is used as a resource key, and the localized text is
        /// returned. ResourceManager.GetString returns null when the key is not found.
        /// </summary>
        public string GetSamplingMethodDisplayName(string shortName)
        {
            string displayName = string.Empty;

            displayName = samplingMethodCollection.GetSamplingMethodDisplayName(shortName);
            displayName = AppStrings.ResourceManager.GetString(displayName);
            return displayName;
        }

    }
}
