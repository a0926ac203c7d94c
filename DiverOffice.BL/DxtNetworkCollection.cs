using System;
using System.Data;
using DiverOffice.DB;

namespace DiverOffice.BL
{
	/// <summary>
	/// DxtNetworkCollection.
	/// </summary>
	internal class DxtNetworkCollection : IDisposable
	{
		private static DxtNetworkCollection dxtNetworkCollection;
		private DataTable dtDxtNetworkList;

		private byte[] m_selectedNetwork;

		private IDataDB m_db;
		
		/// <summary>
		/// Release resources held.
		/// </summary>
		public void Dispose()
		{
			if (m_db != null)
			{
				m_db.Dispose();
				m_db = null;
			}
			if(dtDxtNetworkList != null)
			{
				dtDxtNetworkList.Dispose();
				dtDxtNetworkList = null;
			}
			// Clearing the static field lets the next GetInstance build a new collection on a
			// fresh connection.
			dxtNetworkCollection = null;
		}
		/// <summary>
		/// Constructor.  Gets the data object from DataDBController and loads the list of networks.
		/// </summary>
		private DxtNetworkCollection()
		{
			// The network list is filled once at construction; LoadNetworkList fills the same
			// table again later.
			try
			{
				m_db = DataDBController.GetInstance().IDataDB;
				dtDxtNetworkList = new DataTable();
				m_db.GetDxtNetworkList(dtDxtNetworkList);
			}
			catch(DataDBException ee)
			{
				throw new DataBLException("DxtNetworkCollection.DxtNetworkCollection()", ee.Message);
			}
		}

		/// <summary>
		/// Singleton pattern, if a DxtNetwork collection already exists, return that one, otherwise create a new one. 
		/// </summary>
		/// <returns></returns>
		public static DxtNetworkCollection GetInstance()
		{
			// Not thread safe: two callers running at once could each create an instance.
			if(dxtNetworkCollection == null)
				dxtNetworkCollection = new DxtNetworkCollection();

			return dxtNetworkCollection;
		}

		/// <summary>
		/// Gets a datatable that is the list of DxtNetworks.
		/// </summary>
		public DataTable DxtNetworkList
		{
			get{return dtDxtNetworkList;}
		}


		/// <summary>
		/// GetDgsWakeUpSession.
		/// </summary>
		public int GetDgsWakeUpSession()
		{
			int returnValue = -1;

			try
			{
				returnValue = m_db.GetDgsWakeUpSession();
			}
			catch(DataDBException ddbex)
			{
				throw new DataBLException("GetDgsWakeUpSession()", ddbex.Message);
			}

			return returnValue;
		}

		/// <summary>
		/// SetDgsWakeUpSession.
		/// </summary>
		public bool SetDgsWakeUpSession(int wakeUpSession)
		{
			bool returnValue = false;

			try
			{
				m_db.SetDgsWakeUpSession(wakeUpSession);			
				returnValue = true;
			}
			catch (DataDBException ddbex)
			{
				throw new DataBLException("SetDgsWakeUpSession()", ddbex.Message);
			}
			return returnValue;
		}

		/// <summary>
		/// GetDgsCommunicationSession.
		/// </summary>
		public int GetDgsCommunicationSession()
		{
			int returnValue = -1;

			try
			{
				returnValue = m_db.GetDgsCommunicationSession();
			}
			catch (DataDBException ddbex)
			{
				throw new DataBLException("GetDgsCommunicationSession()", ddbex.Message);
			}

			return returnValue;
		}

		/// <summary>
		/// SetDgsCommunicationSession.
		/// </summary>
		public bool SetDgsCommunicationSession(int communicationSession)
		{
			bool returnValue = false;

			try
			{
				m_db.SetDgsCommunicationSession(communicationSession);			
				returnValue = true;
			}
			catch (DataDBException ddbex)
			{
				throw new DataBLException("SetDgsCommunicationSession()", ddbex.Message);
			}
			return returnValue;
		}

		/// <summary>
		/// Gets the Id of the default network from the database.
		/// </summary>
		/// <returns></returns>
		private int GetDefaultNetwork()
		{
			int returnValue = -1;
			try
			{
				returnValue = m_db.GetDefaultDxtNetwork();
			}
			catch(DataDBException ex)
			{
				throw new DataBLException("DxtNetworkCollection.GetDefaultDxtNetwork()", ex.Message);
			}
			return returnValue;
		}

		
		/// <summary>
		/// Gets the Name of the default network from the database.
		/// </summary>
		/// <returns></returns>
		private string GetDefaultNetworkName()
		{
			string returnValue = "";

			try
			{
				returnValue = m_db.GetDefaultDxtNetworkName();
			}
			catch(DataDBException ex)
			{
				throw new DataBLException("DxtNetworkCollection.GetDefaultNetworkName()", ex.Message);
			}
			return returnValue;
		}

		/// <summary>
		/// Sets the selected network as default in the database.
		/// </summary>
		/// <returns></returns>
		private bool SetNetworkAsDefault(int SelectedNetworkId)
		{
			bool returnValue = false;
			try
			{
				returnValue = m_db.SetNetworkAsDefault(SelectedNetworkId);
			}
			catch(DataDBException ex)
			{
				throw new DataBLException("DxtNetworkCollection.SetNetworkAsDefault()", ex.Message);
			}
			return returnValue ;
		}

		/// <summary>
		/// Gets the name of a network from ID saved in the database.
		/// </summary>
		/// <returns></returns>
		private string GetNetworkNameById(int NetworkId)
		{
			string returnValue = "";

			try
			{
				returnValue = m_db.GetNetworkNameById(NetworkId);
			}
			catch(DataDBException ex)
			{
				throw new DataBLException("DxtNetworkCollection.GetNetworkNameById()", ex.Message);
			}
			return returnValue;
		}


		/// <summary>
		/// Deletes network saved in the databse.
		/// </summary>
		/// <returns></returns>
		private bool DeleteNetwork(int SelectedNetworkId)
		{
			bool returnValue = false;

			try
			{			
				returnValue = m_db.DeleteNetwork(SelectedNetworkId);
			}
			catch(DataDBException ex)
			{
				throw new DataBLException("DxtNetworkCollection.DeleteNetwork()", ex.Message);
			}
			return returnValue;
		}

		/// <summary>
		/// Adds new network to the database.
		/// </summary>
		/// <returns></returns>
		private bool AddNetwork(string NetworkName, int NetworkId)
		{
			bool returnValue = false;
			// The id is also stored as four upper-case hex digits, for example 255 becomes "00FF";
			// values above 0xFFFF give more digits.
			string sNetworkId = NetworkId.ToString("X4");

			try
			{	
				returnValue = m_db.AddNetwork(NetworkName, NetworkId, sNetworkId);
			}
			catch(DataDBException ex)
			{
				// The label in this message names DeleteNetwork even though the failure came from
				// AddNetwork.
				throw new DataBLException("DxtNetworkCollection.DeleteNetwork()", ex.Message);
			}
			return returnValue;
		}

		/// <summary>
		/// Gets the ID of the default network saved in the database.
		/// </summary>
		public int GetDefaultDxtNetwork
		{
			// Each read of this property makes a database call; nothing is cached.
			get{return GetDefaultNetwork();}
		}

		/// <summary>
		/// Gets the name of the default network saved in the database.
		/// </summary>
		public string GetDefaultDxtNetworkName
		{
			get{return GetDefaultNetworkName();}
		}

		/// <summary>
		/// Sets the selectid network as deafult.
		/// </summary>
		/// <param name="SelectedNetworkId">ID of the selected network.</param>
		/// <returns></returns>
		public bool SetSelectedNetworkAsDefault(int SelectedNetworkId)
		{
			return SetNetworkAsDefault(SelectedNetworkId);
		}

		/// <summary>
		/// Gets the name of the network from the saved ID.
		/// </summary>
		/// <param name="NetworkId"></param>
		/// <returns></returns>
		public string GetNetworkName(int NetworkId)
		{
			return GetNetworkNameById(NetworkId);
		}

		/// <summary>
		/// Deletes the selected network.
		/// </summary>
		/// <param name="SelectedNetworkId"></param>
		/// <returns></returns>
		public bool DeleteSelectedNetwork(int SelectedNetworkId)
		{
			return DeleteNetwork(SelectedNetworkId);
		}

		/// <summary>
		/// Loads the list of networks from the database.
		/// </summary>
		public void LoadNetworkList() 
		{
			// Get list from database one more time in case that there was change outside from this application
			m_db.GetDxtNetworkList(dtDxtNetworkList);
		}

		/// <summary>
		/// Determines wether a network in the database has the same ID as the network that is being tried to register.
		/// </summary>
		/// <param name="newNetworkId">Id of the selected network.</param>
		/// <param name="newNetworkName">Name given to the network by the user.</param>
		/// <returns></returns>
		public bool DxtNetworkIdUsed (int newNetworkId, string newNetworkName)
		{
			bool returnValue = false;

			foreach (DataRow dr in dtDxtNetworkList.Rows)
			{
				// Either a matching id or a matching name counts as used; the check runs against
				// the cached table, so call LoadNetworkList first to see changes made elsewhere.
				if(newNetworkId == (int)dr["network_id"] || newNetworkName == (string)dr["network_name"])
				{
					returnValue = true;
					break;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Write a new network to the database.
		/// </summary>
		/// <param name="dxtNetworkName">Name given by the user</param>
		/// <param name="networkId">ID of the selected network.</param>
		/// <returns></returns>
		public bool CreateDxtNetwork(string dxtNetworkName, int networkId)
		{
			return AddNetwork(dxtNetworkName, networkId);
		}
	}
}
