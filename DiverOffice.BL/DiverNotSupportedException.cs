using System;

namespace DiverOffice.BL
{
	/// <summary>
	/// DiverNotSupportedException
	/// </summary>
	public class DiverNotSupportedException : ApplicationException
	{
		/// <summary>
		/// Empty constructor
		/// </summary>
		public DiverNotSupportedException(): base()
		{
		}


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strMessage">
		/// Exception message
		/// </param>
		public DiverNotSupportedException(string strMessage): base(strMessage)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strSourceCodeLocation">
		/// string identifying the source location
		/// </param>
		/// <param name="strMessage">
		/// Exception message
		/// </param>
		public DiverNotSupportedException(string strSourceCodeLocation, string strMessage):base(strSourceCodeLocation + strMessage)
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
		public DiverNotSupportedException(string strMessage, Exception inner):base(strMessage, inner)
		{}

	}
}
