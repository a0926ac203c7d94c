/*
 * Provides one lazily created instance that hands out the three control-limit reference types,
 * each paired with its display text.
 */
using System;
using System.Collections.Generic;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    public class AdvancedQAQCController
    {
        private static AdvancedQAQCController m_advancedQAQCController;
        private AdvancedQAQCController()
        {

        }

        public static AdvancedQAQCController Instance
        {
            get
            {
                if (m_advancedQAQCController == null)
                {
                    m_advancedQAQCController = new AdvancedQAQCController();
                }
                return m_advancedQAQCController; 
            }
        }

        public Dictionary<ControlLimitReferenceType, String> GetControlLimitReferenceTypeList()
        {
            // Builds a new dictionary on each call, so a caller may change it freely. The texts
            // are read from AppStrings at each call.
            return new Dictionary<ControlLimitReferenceType, string>{{ControlLimitReferenceType.MeanSeaLevel,AppStrings.appControlLimitReferenceMeanSeaLevel},
                {ControlLimitReferenceType.GroundSurface,AppStrings.appControlLimitReferenceGroundSurface},
                {ControlLimitReferenceType.TopOfCasing,AppStrings.appControlLimitReferenceTopOfCasing}};
        }
    }
}
