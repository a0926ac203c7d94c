/*
 * Keeps one shared, lazily created object that loads every unit category from the database into
 * its own collection and tracks which unit the user has selected in each category. Construction
 * first reads all category tables through the database object, then reads the stored selected unit
 * IDs and resolves each one through its category collection, so the collections must exist before
 * the selections are built. Callers compare and save new selections by passing unit IDs. These are
 * resolved back to unit objects, written into the current selections and then stored in the
 * database as IDs. Dispose releases the collections, the selections and the database object and
 * clears the shared reference, so the next GetInstance builds and reloads a fresh instance.
 */
using System;
using System.Data;

using DiverOffice.BL;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    /*************************************************************/
    /*************************************************************/
    // Class to load and hold all application units in
    //  their 'categories'
    //
    // Singleton class
    /*************************************************************/
    /*************************************************************/
    
    public class ApplicationUnitController : IDisposable
    {
        #region Data member

        /// <summary>
        /// The single shared instance: GetInstance creates it on first use, and both Dispose and
        /// DisposeInstanceIfExists set it back to null.
        /// </summary>
        private static ApplicationUnitController m_applicationUnitController = null;
        
        // Application unit collections in their categories
        private ApplicationUnitCollectionInOneCategory m_lengthUnits;
        /// <summary>
        /// Each category field is assigned once in LoadAllUnits from its own DataTable and is not
        /// replaced afterwards; only Dispose sets it back to null.
        /// </summary>
        private ApplicationUnitCollectionInOneCategory m_diverPressureUnits;
        private ApplicationUnitCollectionInOneCategory m_barometricPressureUnits;
        private ApplicationUnitCollectionInOneCategory m_temperatureUnits;
        private ApplicationUnitCollectionInOneCategory m_conductivityUnits;
        private ApplicationUnitCollectionInOneCategory m_flowmanUnits;
        private ApplicationUnitCollectionInOneCategory m_altitudeUnits;
        private ApplicationUnitCollectionInOneCategory m_volumePerTimeUnits;
        /// <summary>
        /// This collection backs the Velocity selection and is also the one
        /// GetUnitByUnitIdParameterType returns units from for both the Rain and Velocity parameter
        /// types.
        /// </summary>
        private ApplicationUnitCollectionInOneCategory m_velocity;

        // Application unit collections
        private ApplicationUnitCollectionInOneCategory m_latitudeUnits;
        /// <summary>
        /// Latitude, gravity, density and TDS selections are resolved only at start-up in
        /// GetApplicationUnitSelections; neither SaveApplicationUnits overload assigns them or
        /// passes them to the database.
        /// </summary>
        private ApplicationUnitCollectionInOneCategory m_gravityUnits;
        private ApplicationUnitCollectionInOneCategory m_densityUnits;
        private ApplicationUnitCollectionInOneCategory m_tdsUnits;
        /// <summary>
        /// Length-time and pressure-time selections are set by the eight-argument
        /// SaveApplicationUnits; the five-argument overload passes their current IDs through, so
        /// they keep their units.
        /// </summary>
        private ApplicationUnitCollectionInOneCategory m_lengthTimeUnits;
        private ApplicationUnitCollectionInOneCategory m_pressureTimeUnits;
        
        // Application units
        private ApplicationUnitSelections currentApplicationUnits;

        // Database access object
        private IDataDB db = null;
        
        #endregion

        #region Constructor, destructor
        
        /***********************************************/
        // Constructor

        protected ApplicationUnitController()
        {
            // DB object
            db = DiverOffice.DB.DataDBController.GetInstance().IDataDB;
            
            // Load all application units.
            LoadAllUnits();

            //
            // Load user settings
            //
            GetApplicationUnitSelections();
        }

        /***********************************************/
        // Destructor
        
        public void  Dispose()
        {
            // Each block disposes a collection only if it exists and then nulls the field, so a
            // second Dispose call skips every field already released instead of disposing it
            // twice.
            if (m_lengthUnits != null)
            {
                m_lengthUnits.Dispose();
                m_lengthUnits = null;
            }
            
            if (m_diverPressureUnits != null)
            {
                m_diverPressureUnits.Dispose();
                m_diverPressureUnits = null;
            }
           
            if (m_barometricPressureUnits != null)
            {
                m_barometricPressureUnits.Dispose();
                m_barometricPressureUnits = null;
            }

            if (m_temperatureUnits != null)
            {
                m_temperatureUnits.Dispose();
                m_temperatureUnits = null;
            }
           
            if (m_conductivityUnits != null)
            {
                m_conductivityUnits.Dispose();
                m_conductivityUnits = null;
            }
            
            if (m_flowmanUnits != null)
            {
                m_flowmanUnits.Dispose();
                m_flowmanUnits = null;
            }
            
            if (m_altitudeUnits != null)
            {
                m_altitudeUnits.Dispose();
                m_altitudeUnits = null;
            }

            if (m_volumePerTimeUnits != null)
            {
                m_volumePerTimeUnits.Dispose();
                m_volumePerTimeUnits = null;
            }

            if (m_velocity != null)
            {
                m_velocity.Dispose();
                m_velocity = null;
            }

            if (m_latitudeUnits != null)
            {
                m_latitudeUnits.Dispose();
                m_latitudeUnits = null;
            }

            if (m_gravityUnits != null)
            {
                m_gravityUnits.Dispose();
                m_gravityUnits = null;
            }

            if (m_densityUnits != null)
            {
                m_densityUnits.Dispose();
                m_densityUnits = null;
            }

            if (m_tdsUnits != null)
            {
                m_tdsUnits.Dispose();
                m_tdsUnits = null;
            }

            if (m_lengthTimeUnits != null)
            {
                m_lengthTimeUnits.Dispose();
                m_lengthTimeUnits = null;
            }

            if (m_pressureTimeUnits != null)
            {
                m_pressureTimeUnits.Dispose();
                m_pressureTimeUnits = null;
            }

            // The selections object is released after the collections. After this,
            // CurrentApplicationUnits and every category property return null until a new instance
            // is built.
            if (currentApplicationUnits != null)
            {
                currentApplicationUnits.Dispose();
                currentApplicationUnits = null;
            }

            if(db != null)
            {
                db.Dispose();
                db = null;
            }

            // Clearing the static reference here also covers an instance disposed directly rather
            // than through DisposeInstanceIfExists, so the next GetInstance constructs a new
            // object and repeats every database load.
            m_applicationUnitController = null;
        }

        /// <summary>
        /// Static shutdown helper that does nothing when no instance exists, so calling it never
        /// triggers construction and its database queries.
        /// </summary>
        static public void DisposeInstanceIfExists()
        {
            if (m_applicationUnitController != null)
            {
                m_applicationUnitController.Dispose();
                m_applicationUnitController = null;
            }
        }

        /***********************************************/

        // Instance
        static public ApplicationUnitController GetInstance()
        {
            // The first call builds the instance, which runs every category query and then the
            // selection query; later calls return that same object until it is disposed.
            if( m_applicationUnitController == null)
            {
                m_applicationUnitController = new ApplicationUnitController();
            }
            return m_applicationUnitController;
        }
        #endregion

        #region Public members
        /// <summary>
        /// Each category property returns the collection object the controller holds, the same one
        /// used for lookups here, and returns null once Dispose has run.
        /// </summary>
        public ApplicationUnitCollectionInOneCategory LengthUnits
        {
            get
            {
                return m_lengthUnits;
            }

        }
        public ApplicationUnitCollectionInOneCategory DiverPressureUnits
        {
            get
            {
                return m_diverPressureUnits;
            }

        }
        public ApplicationUnitCollectionInOneCategory TemperatureUnits
        {
            get
            {
                return m_temperatureUnits;
            }

        }
        /// <summary>
        /// Barometric pressure is the only loaded category that has no selection in
        /// CurrentApplicationUnits and no case in GetUnitByUnitIdParameterType; this property is
        /// the way to reach it.
        /// </summary>
        public ApplicationUnitCollectionInOneCategory BarometricPressureUnits
        {
            get
            {
                return m_barometricPressureUnits;
            }

        }

        public ApplicationUnitCollectionInOneCategory ConductivityUnits
        {
            get
            {
                return m_conductivityUnits;
            }

        }

        /// <summary>
        /// The same flowman collection also answers ParameterType.Flowman and
        /// ParameterType.Intergrator lookups in GetUnitByUnitIdParameterType.
        /// </summary>
        public ApplicationUnitCollectionInOneCategory FlowmanUnits
        {
            get
            {
                return m_flowmanUnits;
            }

        }

        public ApplicationUnitCollectionInOneCategory AltitudeUnits
        {
            get
            {
                return m_altitudeUnits;
            }

        }

        public ApplicationUnitCollectionInOneCategory VolumePerTimeUnits
        {
            get
            {
                return m_volumePerTimeUnits;
            }
        }

        public ApplicationUnitCollectionInOneCategory Velocity
        {
            get
            {
                return m_velocity;
            }
        }

        public ApplicationUnitCollectionInOneCategory LatitudeUnits
        {
            get
            {
                return m_latitudeUnits;
            }
        }

        public ApplicationUnitCollectionInOneCategory GravityUnits
        {
            get
            {
                return m_gravityUnits;
            }
        }

        public ApplicationUnitCollectionInOneCategory DensityUnits
        {
            get
            {
                return m_densityUnits;
            }
        }

        public ApplicationUnitCollectionInOneCategory TDSUnits
        {
            get
            {
                return m_tdsUnits;
            }
        }

        public ApplicationUnitCollectionInOneCategory LengthTimeUnits
        {
            get
            {
                return m_lengthTimeUnits;
            }
        }

        public ApplicationUnitCollectionInOneCategory PressureTimeUnits
        {
            get
            {
                return m_pressureTimeUnits;
            }
        }

        /// <summary>
        /// Saves the units the Units form shows: length, pressure, temperature, conductivity and
        /// altitude. The other categories keep their current units.
        /// </summary>
        public bool SaveApplicationUnits(int nLengthUnitID, int nDiverPressureUnitID, int nTemperatureUnitID,
                                            int nConductivityUnitID, int nAltitudeUnitID)
        {
            // Conductivity is assigned here because the eight-argument overload has no
            // conductivity parameter. It must be set before that call so the database write there
            // reads the new conductivity ID from the selections.
            this.currentApplicationUnits.ConductivityUnit = m_conductivityUnits.GetApplicationUnit(nConductivityUnitID);
            // Volume-per-time, velocity, length-time and pressure-time are passed as their current
            // UnitIDs, so the inner overload resolves each back to the unit already selected. For
            // example, a current velocity UnitID of 3 is passed as 3 and looked up again in the
            // velocity collection.
            return SaveApplicationUnits(nLengthUnitID, nDiverPressureUnitID, nTemperatureUnitID, nAltitudeUnitID,
                                        this.currentApplicationUnits.VolumePerTime.UnitID, this.currentApplicationUnits.Velocity.UnitID,
                                        this.currentApplicationUnits.LengthTimeUnit.UnitID, this.currentApplicationUnits.PressureTimeUnit.UnitID);
        }

        /// <summary>
        /// Overwrites eight selections with the units their IDs resolve to, then writes ten unit
        /// IDs to the database in one call. Conductivity and flowman are written from whatever is
        /// currently selected, because this overload does not take them.
        /// </summary>
        public bool SaveApplicationUnits(int nLengthUnitID, int nDiverPressureUnitID, 
                                            int nTemperatureUnitID, 
                                            int nAltitudeUnitID, int nVolumePerTimeID, int nVelocityID,
                                            int lengthTimeUnitID, int pressureTimeUnitID)
        {
            //
            // New selections only
            //

            // Getting unit objects by their ID-s.
            // Not nice, but database must be updated along with all parameters' data.
            // Hence, ID his held in all variables and saved to database.
            this.currentApplicationUnits.LengthUnit = m_lengthUnits.GetApplicationUnit( nLengthUnitID );
            // The database call below reads UnitID back from each resolved unit, so what is stored
            // is the ID of the unit the collection returned rather than the raw argument.
            this.currentApplicationUnits.DiverPressureUnit = m_diverPressureUnits.GetApplicationUnit(nDiverPressureUnitID);
            this.currentApplicationUnits.TemperatureUnit = m_temperatureUnits.GetApplicationUnit( nTemperatureUnitID);
            this.currentApplicationUnits.AltitudeUnit = m_altitudeUnits.GetApplicationUnit(nAltitudeUnitID);
            this.currentApplicationUnits.VolumePerTime = m_volumePerTimeUnits.GetApplicationUnit(nVolumePerTimeID);
            this.currentApplicationUnits.Velocity = m_velocity.GetApplicationUnit(nVelocityID);
            this.currentApplicationUnits.LengthTimeUnit = m_lengthTimeUnits.GetApplicationUnit(lengthTimeUnitID);
            this.currentApplicationUnits.PressureTimeUnit = m_pressureTimeUnits.GetApplicationUnit(pressureTimeUnitID);

            //
            // Save to database
            //
            db.SaveApplicationUnits(this.currentApplicationUnits.LengthUnit.UnitID,
                                                this.currentApplicationUnits.DiverPressureUnit.UnitID,
                                                this.currentApplicationUnits.TemperatureUnit.UnitID,
                                                this.currentApplicationUnits.ConductivityUnit.UnitID,
                                                this.currentApplicationUnits.FlowmanUnit.UnitID,
                                                this.currentApplicationUnits.AltitudeUnit.UnitID,
                                                this.currentApplicationUnits.VolumePerTime.UnitID,
                                                this.currentApplicationUnits.Velocity.UnitID,
                                                this.currentApplicationUnits.LengthTimeUnit.UnitID,
                                                this.currentApplicationUnits.PressureTimeUnit.UnitID);

            // Every path that reaches the end of this method returns true.
            return true;
        }

        #endregion

        #region Private methods

        /***********************************************/
        // Load all application units from sub-categories.

        private void LoadAllUnits()
        {
            // Categories load in a fixed order, each into a fresh DataTable that is wrapped in a
            // collection. An exception from any query stops the sequence, leaving that category
            // and all later ones null, and is not rethrown to the constructor.
            try
            {
                // Length
                DataTable dt1 = new DataTable();
                // The database object fills the passed DataTable in place. The collection
                // constructor then builds its units from that table's rows.
                db.GetAllLengthUnits(dt1);
                m_lengthUnits = new ApplicationUnitCollectionInOneCategory(dt1);
                
                // DiverPressure
                DataTable dt2 = new DataTable();
                db.GetAllDiverPressureUnits(dt2);
                m_diverPressureUnits = new ApplicationUnitCollectionInOneCategory(dt2); ;
                
                // Barometric Pressure
                DataTable dt3 = new DataTable();
                db.GetAllBarometricPressureUnits(dt3);
                m_barometricPressureUnits = new ApplicationUnitCollectionInOneCategory(dt3);

                // Temperature
                DataTable dt4 = new DataTable();
                db.GetAllTemperatureUnits(dt4);
                m_temperatureUnits = new ApplicationUnitCollectionInOneCategory(dt4);
                
                // Conductivity
                DataTable dt5 = new DataTable();
                db.GetAllConductivityUnits(dt5);
                m_conductivityUnits = new ApplicationUnitCollectionInOneCategory(dt5);
                
                // Flowman
                DataTable dt6 = new DataTable();
                db.GetAllFlowmanUnits(dt6);
                m_flowmanUnits = new ApplicationUnitCollectionInOneCategory(dt6);
                
                // Altitude
                DataTable dt7 = new DataTable();
                db.GetAllAltitudeUnits(dt7);
                m_altitudeUnits = new ApplicationUnitCollectionInOneCategory(dt7);

                // Volume Per Time
                DataTable dt8 = new DataTable();
                db.GetAllVolumePerTimeUnits(dt8);
                m_volumePerTimeUnits = new ApplicationUnitCollectionInOneCategory(dt8);

                // Velocity
                DataTable dt9 = new DataTable();
                db.GetAllVelocityUnits(dt9);
                m_velocity = new ApplicationUnitCollectionInOneCategory(dt9);

                // Latitude
                DataTable dt10 = new DataTable();
                db.GetAllLatitudeUnits(dt10);
                m_latitudeUnits = new ApplicationUnitCollectionInOneCategory(dt10);

                // Gravity
                DataTable dt11 = new DataTable();
                db.GetAllGravityUnits(dt11);
                m_gravityUnits = new ApplicationUnitCollectionInOneCategory(dt11);

                // Density
                DataTable dt12 = new DataTable();
                db.GetAllDensityUnits(dt12);
                m_densityUnits = new ApplicationUnitCollectionInOneCategory(dt12);

                // TDS
                DataTable dt13 = new DataTable();
                db.GetAllDensityUnits(dt13);
                m_tdsUnits = new ApplicationUnitCollectionInOneCategory(dt13);

                // Time units
                DataTable dt14 = new DataTable();
                db.GetAllVelocityUnits(dt14);
                m_lengthTimeUnits = new ApplicationUnitCollectionInOneCategory(dt14);

                // PressureTime
                DataTable dt15 = new DataTable();
                // The pressure-per-time query feeds the collection that PressureTimeUnit
                // selections are resolved through at start-up and in SaveApplicationUnits.
                db.GetAllPressurePerTimeUnits(dt15);
                m_pressureTimeUnits = new ApplicationUnitCollectionInOneCategory(dt15);



            }
            catch(Exception)
            {
            }
        }

        /***********************************************/
        /***********************************************/

        private void GetApplicationUnitSelections()
        {
            // Every ID starts at -1 before it is passed by ref, so any value the database call
            // leaves unset reaches GetApplicationUnit as -1.
            int nLengthUnitID = -1;
            int nDiverPressureUnitID = -1;
            int nTemperatureUnitID = -1;
            int nConductivityUnitID = -1;
            int nFlowmanUnitID = -1;
            int nAltitudeUnitID = -1;
            int nVolumePerTimeUintID = -1;
            int nVelocityID = -1;
            int nLatitudeID = -1;
            int nGravityID = -1;
            int nDensityID = -1;
            int nTDSID = -1;
            int nLengthTimeUnitID = -1;
            int nPressureTimeUnitID = -1;

            // One call returns all fourteen stored selections through ref parameters. Barometric
            // pressure is not among them.
            db.GetApplicationUnits(ref nLengthUnitID,
                                    ref nDiverPressureUnitID,
                                    ref nTemperatureUnitID,
                                    ref nConductivityUnitID,
                                    ref nFlowmanUnitID,
                                    ref nAltitudeUnitID,
                                    ref nVolumePerTimeUintID,
                                    ref nVelocityID,
                                    ref nLatitudeID,
                                    ref nGravityID,
                                    ref nDensityID,
                                    ref nTDSID, 
                                    ref nLengthTimeUnitID,
                                    ref nPressureTimeUnitID);

            // Construct ApplicationUnitSelections object
            currentApplicationUnits = new ApplicationUnitSelections();
            // Each stored ID is resolved through the collection loaded in LoadAllUnits, which is
            // why the constructor runs LoadAllUnits first. If a collection were null here, the
            // lookup on it would throw a NullReferenceException.
            currentApplicationUnits.LengthUnit = m_lengthUnits.GetApplicationUnit( nLengthUnitID );
            currentApplicationUnits.DiverPressureUnit = m_diverPressureUnits.GetApplicationUnit( nDiverPressureUnitID );
            currentApplicationUnits.TemperatureUnit = m_temperatureUnits.GetApplicationUnit( nTemperatureUnitID );
            currentApplicationUnits.ConductivityUnit = m_conductivityUnits.GetApplicationUnit( nConductivityUnitID );
            currentApplicationUnits.FlowmanUnit = m_flowmanUnits.GetApplicationUnit( nFlowmanUnitID );
            currentApplicationUnits.AltitudeUnit = m_altitudeUnits.GetApplicationUnit( nAltitudeUnitID );
            currentApplicationUnits.VolumePerTime = m_volumePerTimeUnits.GetApplicationUnit(nVolumePerTimeUintID );
            currentApplicationUnits.Velocity = m_velocity.GetApplicationUnit( nVelocityID );
            currentApplicationUnits.LatitudeUnit = m_latitudeUnits.GetApplicationUnit( nLatitudeID );
            currentApplicationUnits.GravityUnit = m_gravityUnits.GetApplicationUnit( nGravityID );
            currentApplicationUnits.DensityUnit = m_densityUnits.GetApplicationUnit( nDensityID );
            currentApplicationUnits.TDSUnit = m_tdsUnits.GetApplicationUnit( nTDSID );
            currentApplicationUnits.LengthTimeUnit = m_lengthTimeUnits.GetApplicationUnit(nLengthTimeUnitID);
            currentApplicationUnits.PressureTimeUnit = m_pressureTimeUnits.GetApplicationUnit(nPressureTimeUnitID);
        }
        #endregion

        #region Public members
        /***********************************************/
        public ApplicationUnitSelections CurrentApplicationUnits
        {
            get
            {
                // Returns the selections object itself. SaveApplicationUnits mutates this same
                // object rather than replacing it, so a reference obtained earlier sees later
                // saves.
                return currentApplicationUnits;
            }
        }

        /// <summary>
        /// Returns false only when all the compared categories still hold the same unit ID. Each
        /// passed ID is first resolved through its category collection, and the UnitID of the unit
        /// found is what gets compared. Conductivity, flowman, barometric pressure, length-time and
        /// pressure-time selections are not compared, so changes there never make this return true.
        /// </summary>
        /// <summary>
        /// The units the Units form shows: length, pressure, temperature, conductivity and
        /// altitude. The other categories keep their current units.
        /// </summary>
        public bool AreApplicationUnitsChanged(int nLengthUnitID, int nDiverPressureUnitID, int nTemperatureUnitID,
                                                int nConductivityUnitID, int nAltitudeUnitID)
        {
            // Conductivity is compared here because the six-argument overload has no conductivity
            // parameter, while volume-per-time and velocity are passed as their current IDs so
            // they cannot count as changed. For example, with current conductivity UnitID 2 and
            // nConductivityUnitID resolving to unit 5, the first term is true and, because ||
            // short-circuits, the other overload is not called.
            return !this.currentApplicationUnits.ConductivityUnit.UnitID.Equals(m_conductivityUnits.GetApplicationUnit(nConductivityUnitID).UnitID)
                || AreApplicationUnitsChanged(nLengthUnitID, nDiverPressureUnitID, nTemperatureUnitID, nAltitudeUnitID,
                                              this.currentApplicationUnits.VolumePerTime.UnitID, this.currentApplicationUnits.Velocity.UnitID);
        }

        /// <summary>
        /// Each passed ID is resolved through its collection, and the UnitID of the result is
        /// compared with the current selection. The &amp;&amp; chain stops at the first mismatch.
        /// For example, if length is current 1 and the passed ID resolves to 1, but pressure is
        /// current 4 and resolves to 6, the second test fails, the if body is skipped and true is
        /// returned.
        /// </summary>
        public bool AreApplicationUnitsChanged(int nLengthUnitID, int nDiverPressureUnitID, 
                                                int nTemperatureUnitID,
                                                int nAltitudeUnitID, int nVolumePerTimeUnitID, int nVelocity)
        {
            if (this.currentApplicationUnits.LengthUnit.UnitID.Equals( m_lengthUnits.GetApplicationUnit( nLengthUnitID ).UnitID )
                && this.currentApplicationUnits.DiverPressureUnit.UnitID.Equals( m_diverPressureUnits.GetApplicationUnit( nDiverPressureUnitID ).UnitID )
                && this.currentApplicationUnits.TemperatureUnit.UnitID.Equals( m_temperatureUnits.GetApplicationUnit( nTemperatureUnitID ).UnitID )
                && this.currentApplicationUnits.AltitudeUnit.UnitID.Equals( m_altitudeUnits.GetApplicationUnit( nAltitudeUnitID ).UnitID )
                && this.currentApplicationUnits.VolumePerTime.UnitID.Equals(m_volumePerTimeUnits.GetApplicationUnit(nVolumePerTimeUnitID).UnitID)
                && this.currentApplicationUnits.Velocity.UnitID.Equals(m_velocity.GetApplicationUnit(nVelocity).UnitID)
                && this.currentApplicationUnits.Velocity.UnitID.Equals(m_velocity.GetApplicationUnit(nVelocity).UnitID)
                )
                return false;

            // Reached when at least one compared category resolves to a unit ID different from the
            // current selection.
            return true;
        }

        /// <summary>
        /// Get Unit by given <paramref cref="unitId"/> and <paramref cref="parameterType"/> of measured parameters.
        /// </summary>
        /// <param name="unitId">ID of unit which is fetched</param>
        /// <param name="parameterType">Type of the measured parameter - used to decide which unit is needed (for ex. F or C)</param>
        /// <returns>Pointer to the correct ApplicationUnit object</returns>
        public ApplicationUnit GetUnitByUnitIdParameterType(int unitId, ParameterType parameterType)
        {
            // Picks the collection for the parameter type, and several types share one collection:
            // CompensatedPressure uses the diver pressure units, Intergrator uses the flowman
            // units, and Rain uses the velocity units. Unknown and any type not listed return
            // null, so callers must handle a null unit. Latitude, gravity, density, TDS and
            // barometric pressure units cannot be reached through this method.
            switch (parameterType)
            {
                case ParameterType.DiverPressure:
                    return m_diverPressureUnits.GetApplicationUnit(unitId);
                case ParameterType.Temperature:
                    return m_temperatureUnits.GetApplicationUnit(unitId);
                case ParameterType.CompensatedPressure:
                    return m_diverPressureUnits.GetApplicationUnit(unitId);
                case ParameterType.Conductivity:
                    return m_conductivityUnits.GetApplicationUnit(unitId);
                case ParameterType.Length:
                    return m_lengthUnits.GetApplicationUnit(unitId);
                case ParameterType.Altitude:
                    return m_altitudeUnits.GetApplicationUnit(unitId);
                case ParameterType.Flowman:
                    return m_flowmanUnits.GetApplicationUnit(unitId);
                case ParameterType.Intergrator:
                    return m_flowmanUnits.GetApplicationUnit(unitId);
                case ParameterType.Rain:
                    return m_velocity.GetApplicationUnit(unitId);
                case ParameterType.Velocity:
                    return m_velocity.GetApplicationUnit(unitId);
                case ParameterType.Unknown:
                    return null;
                default:
                    return null;
            }
        }
        #endregion
    }

}
