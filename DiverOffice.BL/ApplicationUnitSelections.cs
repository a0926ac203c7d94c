/*
 * Holds one selected ApplicationUnit for each of fourteen measurement kinds, each exposed as a
 * plain get/set property with no checks. The object starts empty: the constructor sets nothing, so
 * every property reads null until assigned. Dispose calls Dispose on all fourteen units in field
 * order, so each must be set before it is called.
 */
using System;

namespace DiverOffice.BL
{
    public class ApplicationUnitSelections:IDisposable
    {

        /// <summary>
        /// Fields start null. The setters store any value, null included, without validation or
        /// copying, so the same ApplicationUnit object can also be held elsewhere.
        /// </summary>
        private ApplicationUnit lengthUnit;
        private ApplicationUnit diverPressureUnit;
        private ApplicationUnit temperatureUnit;
        private ApplicationUnit conductivityUnit;
        private ApplicationUnit flowmanUnit;
        private ApplicationUnit altitudeUnit;
       
        /// <summary>
        /// This group uses the m_ prefix but behaves exactly like the fields above.
        /// </summary>
        private ApplicationUnit m_volumePerTime;
        private ApplicationUnit m_velocity;
        private ApplicationUnit m_latitudeUnit;
        private ApplicationUnit m_gravityUnit;
        private ApplicationUnit m_densityUnit;
        private ApplicationUnit m_tdsUnit;
        private ApplicationUnit m_lengthTimeUnit;
        private ApplicationUnit m_pressureTimeUnit;

        /// <summary>
        /// A null field stops the sequence with a NullReferenceException, and the units after it
        /// are not reached. ApplicationUnit.Dispose itself has an empty body.
        /// </summary>
        public void Dispose()
        {
            lengthUnit.Dispose();            
            diverPressureUnit.Dispose();
            temperatureUnit.Dispose();
            conductivityUnit.Dispose();
            flowmanUnit.Dispose();
            altitudeUnit.Dispose();

            m_volumePerTime.Dispose();
            m_velocity.Dispose();
            m_latitudeUnit.Dispose();
            m_gravityUnit.Dispose();
            m_densityUnit.Dispose();
            m_tdsUnit.Dispose(); 
            m_lengthTimeUnit.Dispose();
            m_pressureTimeUnit.Dispose();
        } 

        /// <summary>
        /// Leaves every unit null; callers fill the selections through the setters.
        /// </summary>
        public ApplicationUnitSelections()
        {

        }

        /// <summary>
        /// Each getter returns whatever was last assigned, or null, and each setter replaces the
        /// previous unit without disposing it.
        /// </summary>
        public ApplicationUnit LengthUnit
        {
            get
            {
                return lengthUnit;
            }
            set
            {
                lengthUnit = value;
            }
        }

        public ApplicationUnit DiverPressureUnit
        {
            get
            {
                return diverPressureUnit;
            }
            set
            {
                diverPressureUnit = value;
            }
        }
        
        public ApplicationUnit TemperatureUnit
        {
            get
            {
                return temperatureUnit;
            }
            set
            {
                temperatureUnit = value;
            }
        }

        public ApplicationUnit ConductivityUnit
        {
            get
            {
                return conductivityUnit;
            }
            set
            {
                conductivityUnit = value;
            }
        }

        public ApplicationUnit FlowmanUnit
        {
            get
            {
                return flowmanUnit;
            }
            set
            {
                flowmanUnit = value;
            }
        }

        public ApplicationUnit AltitudeUnit
        {
            get
            {
                return altitudeUnit;
            }
            set
            {
                altitudeUnit = value;
            }
        }

        public ApplicationUnit VolumePerTime
        {
            get
            {
                return m_volumePerTime;
            }
            set
            {
                m_volumePerTime = value;
            }
        }

        public ApplicationUnit Velocity
        {
            get
            {
                return m_velocity;
            }
            set
            {
                m_velocity = value;
            }
        }

        public ApplicationUnit LatitudeUnit
        {
            get
            {
                return m_latitudeUnit;
            }
            set
            {
                m_latitudeUnit = value;
            }
        }

        public ApplicationUnit GravityUnit
        {
            get
            {
                return m_gravityUnit;
            }
            set
            {
                m_gravityUnit = value;
            }
        }

        public ApplicationUnit DensityUnit
        {
            get
            {
                return m_densityUnit;
            }
            set
            {
                m_densityUnit = value;
            }
        }
        
        public ApplicationUnit TDSUnit
        {
            get
            {
                return m_tdsUnit;
            }
            set
            {
                m_tdsUnit = value;
            }
        }

        public ApplicationUnit LengthTimeUnit
        {
            get
            {
                return m_lengthTimeUnit;
            }
            set
            {
                m_lengthTimeUnit = value;
            }
        }

        public ApplicationUnit PressureTimeUnit
        {
            get
            {
                return m_pressureTimeUnit;
            }
            set
            {
                m_pressureTimeUnit = value;
            }
        }
       

        
    }
}
