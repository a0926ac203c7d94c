using DiverOffice.DB;

namespace DiverOffice.BL
{
	/// <summary>
	/// DxtNetwork.
	/// </summary>
	public class DxtNetwork
	{
		/// <summary>
		/// Id is kept as raw bytes while string_ID is a separate text form; the class does not keep
		/// them in step.
		/// </summary>
		private byte[] m_id;
		private string m_string_id;
		private string m_name;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="id"> Dxt network id getting from database.</param>
		/// <param name="name"> Name given by the user.</param>
		/// <param name="string_id">string_id.</param>
		public DxtNetwork(byte[] id, string name, string string_id)
		{
			m_id = id;
			m_name = name;
			m_string_id = string_id;
		}

		/// <summary>
		/// Id.
		/// </summary>
		public byte[] Id
		{
			get{return m_id;}
			set{m_id = value;}
		}

		/// <summary>
		/// Name.
		/// </summary>
		public string Name
		{
			get{return m_name;}
			set{m_name = value;}
		}

		/// <summary>
		/// string_ID.
		/// </summary>
		public string string_ID
		{
			get{return m_string_id;}
			set{m_string_id = value;}
		}
	}
}
