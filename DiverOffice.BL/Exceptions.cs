using System;

namespace DiverOffice.BL
{
	/// <summary>
	/// CorruptDBException.
	/// </summary>
	public class CorruptedDBException : ApplicationException
	{
		/// <summary>
		/// Empty constructor.
		/// </summary>
		public CorruptedDBException(): base()
		{
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="strMessage">
		/// Exception message.
		/// </param>
		public CorruptedDBException(string strMessage): base(strMessage)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="strMessage">
		/// Exception message.
		/// </param>
		/// <param name="inner">
		/// The inner exception reference.
		/// </param>
		public CorruptedDBException(string strMessage, Exception inner):base(strMessage, inner)
		{}

	}

	/// <summary>
	/// ConnectOleDbException.
	/// </summary>
	public class ConnectOleDbException : ApplicationException
	{
		/// <summary>
		/// Empty constructor.
		/// </summary>
		public ConnectOleDbException()
			: base()
		{
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="strMessage">
		/// Exception message.
		/// </param>
		public ConnectOleDbException(string strMessage)
			: base(strMessage)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="strMessage">
		/// Exception message.
		/// </param>
		/// <param name="inner">
		/// The inner exception reference.
		/// </param>
		public ConnectOleDbException(string strMessage, Exception inner)
			: base(strMessage, inner)
		{ }
	}
}
