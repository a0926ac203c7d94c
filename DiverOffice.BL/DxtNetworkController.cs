using System;
using System.Data;
using System.Linq;
using DiverOffice.DB;

namespace DiverOffice.BL
{
	/// <summary>
	/// DxtNetworkController.
	/// </summary>
	public class DxtNetworkController : IDisposable
	{

		private static DxtNetworkController m_dxtNetworkController;
		private DxtNetworkCollection m_dxtNetworkCollection;
		
		/// <summary>
		/// This DisposeInstanceIfExists forces this instance to release all resources 
		/// in prepartaion for a new DataDBController object hold different Data Source.
		/// </summary>
		public static void DisposeInstanceIfExists()
		{
			// Must run before switching data source, because the collection keeps the IDataDB it
			// took from the old DataDBController.
			if (m_dxtNetworkController != null)
			{
				m_dxtNetworkController.Dispose();
				m_dxtNetworkController = null;
			}
		}

		/// <summary>
		/// Release resources held.
		/// </summary>
		public void Dispose()
		{
			if(m_dxtNetworkCollection != null)
			{
				m_dxtNetworkCollection.Dispose();
				m_dxtNetworkCollection = null;
			}
			// Clears the static field so that a later GetInstance builds a new controller.
			m_dxtNetworkController = null;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		protected DxtNetworkController()
		{
			// The collection is a singleton of its own, so it may already exist with a database
			// connection opened earlier.
			m_dxtNetworkCollection = DxtNetworkCollection.GetInstance();
		}

		/// <summary>
		/// Singleton pattern, if a DxtNetwork controller already exists, return that one, otherwise create a new one. 
		/// </summary>
		/// <returns></returns>
		public static DxtNetworkController GetInstance()
		{
			if(m_dxtNetworkController == null)
				m_dxtNetworkController = new DxtNetworkController();

			return m_dxtNetworkController;
		}

		/// <summary>
		/// Gets a datatable that is the list of DxtNetworks.
		/// </summary>
		public DataTable GetDxtNetworkList()
		{
			return m_dxtNetworkCollection.DxtNetworkList;
		}

		/// <summary>
		/// Gets the Id of the default network from the database.
		/// </summary>
		/// <returns></returns>
		public int GetDefaultDxtNetwork()
		{
			return m_dxtNetworkCollection.GetDefaultDxtNetwork;
		}

		/// <summary>
		/// Gets the name of the default network from the database.
		/// </summary>
		/// <returns></returns>
		public string GetDefaultDxtNetworkname()
		{
			return m_dxtNetworkCollection.GetDefaultDxtNetworkName;
		}

		/// <summary>
		/// Sets the selected network as default in the database.
		/// </summary>
		/// <param name="SelectedNetworkId"></param>
		/// <returns></returns>
		public bool SetSelectedNetworkAsDefault(int SelectedNetworkId)
		{
			return m_dxtNetworkCollection.SetSelectedNetworkAsDefault(SelectedNetworkId);
		}

		/// <summary>
		/// Gets the name of the network from the saved ID.
		/// </summary>
		/// <param name="NetworkId"></param>
		public string GetNetworkName(int NetworkId)
		{
			return m_dxtNetworkCollection.GetNetworkName(NetworkId);
		}
		
		/// <summary>
		/// Deletes the selected network.
		/// </summary>
		/// <param name="SelectedNetworkId"></param>
		/// <returns></returns>
		public bool DeleteSelectedNetwork(int SelectedNetworkId)
		{
			return m_dxtNetworkCollection.DeleteSelectedNetwork(SelectedNetworkId);
		}

		/// <summary>
		/// Loads the list of networks from the database.
		/// </summary>
		public void LoadNetworkList() 
		{
			m_dxtNetworkCollection.LoadNetworkList();
		}

		/// <summary>
		/// Determines wether a network in the database has the same ID as the network that is being tried to register.
		/// </summary>
		/// <param name="newNetworkId">Id of the selected network.</param>
		/// <param name="newNetworkName">Name given to the network by the user.</param>
		/// <returns></returns>
		public bool DxtNetworkIdUsed(int newNetworkId, string newNetworkName)
		{
			return m_dxtNetworkCollection.DxtNetworkIdUsed(newNetworkId, newNetworkName);
		}

		/// <summary>
		/// Write a new network to the database.
		/// </summary>
		/// <param name="dxtNetworkName">Name given by the user.</param>
		/// <param name="networkId">ID of the selected network. </param>
		/// <returns></returns>
		public bool CreateDxtNetwork(string dxtNetworkName, int networkId)
		{
			return m_dxtNetworkCollection.CreateDxtNetwork(dxtNetworkName, networkId);
		}

		/// <summary>
		/// GetDgsWakeUpSession.
		/// </summary>
		public int GetDgsWakeUpSession()
		{
			return m_dxtNetworkCollection.GetDgsWakeUpSession();
		}

		/// <summary>
		/// SetDgsWakeUpSession.
		/// </summary>
		public bool SetDgsWakeUpSession(int dgsWakeUpSession)
		{
			return m_dxtNetworkCollection.SetDgsWakeUpSession(dgsWakeUpSession);
		}

		/// <summary>
		/// GetDgsCommunicationSession.
		/// </summary>
		public int GetDgsCommunicationSession()
		{
			return m_dxtNetworkCollection.GetDgsCommunicationSession();
		}

		/// <summary>
		/// SetCommunicationSession.
		/// </summary>
		public bool SetCommunicationSession(int dgsCommunicationSession)
		{
			return m_dxtNetworkCollection.SetDgsCommunicationSession(dgsCommunicationSession);
		}

		/// <summary>
		/// The DXT inclusion list: MAC addresses in upper case without dashes.
		/// </summary>
		public System.Collections.Generic.List<string> GetDxtFilterList()
		{
			DataTable dxtFilters = new DataTable();
			DataDBController.GetInstance().IDataDB.GetDxtFilterList(dxtFilters);
			return dxtFilters.Rows.Cast<DataRow>().Select(row => row["mac_address"].ToString()).ToList();
		}

		public bool DxtFilterExists(string macAddress)
		{
			return GetDxtFilterList().Contains(macAddress);
		}

		public void CreateDxtFilter(string macAddress)
		{
			DataDBController.GetInstance().IDataDB.AddDxtFilter(macAddress);
		}

		public void UpdateDxtFilter(string currentMacAddress, string newMacAddress)
		{
			if (!DataDBController.GetInstance().IDataDB.UpdateDxtFilter(currentMacAddress, newMacAddress))
				throw new DataBLException("UpdateDxtFilter", currentMacAddress);
		}
	}
}
