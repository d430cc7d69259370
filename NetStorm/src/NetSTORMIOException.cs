using System;

namespace NetStorm
{
	/// <summary>
	/// Exception class for IO operations.
	/// </summary>
	class NetSTORMIOException : ApplicationException 
	{
		/// <summary>
		/// Constructor that builds the message from a path, an error flag and a file name.
		/// </summary>
		/// <param name="strIP">Path of the file.</param>
		/// <param name="flag">Code of the IO error.</param>
		/// <param name="fileName">Name of the file.</param>
		public NetSTORMIOException(string strIP,string flag,string fileName) : 
			base(FormatIOException(strIP,flag,fileName))
		{
			// Assigning the parameter changes only the local copy; the stored message is
			// unaffected.
			strIP = Message;
		}

		/// <summary>
		/// Maps a short code to a message; codes are matched exactly and case-sensitively, and any
		/// other code, including null, yields an empty message.
		/// </summary>
		private static string FormatIOException(string strIP,string flag,string fileName)
		{
			string strMessage = String.Empty;

			// Checks run in order and stop at the first match, so a code listed twice would only
			// ever use its first message.
			if(flag == "NLM")
				strMessage = string.Format("Not Loaded In Memory {0} !! Path = {1}",fileName,strIP);
			else if(flag == "FNF")
				strMessage = string.Format("File Not Found {0} !! Path = {1}",fileName,strIP);
			else if(flag == "MNF")
				strMessage = string.Format("Memory not freed with {0} !! Path = {1}",fileName,strIP);
			else if(flag == "ICD")
				strMessage = string.Format("Incorrect data set  {0} !! Path = {1}",fileName,strIP);
			else if(flag == "FIU")
				strMessage = string.Format("File in use by another process {0} !! Path = {1}",fileName,strIP);
			else if(flag == "FNFCO")
				strMessage = string.Format("File does not exist {0}!!\nDo you want to create? Path = {1}",fileName,strIP);
			else if(flag == "IFR")
				strMessage = string.Format("Input File Required {0}!! Path = {1}",fileName,strIP);
			
			return strMessage;
		}
		/// <summary>
		/// Returns the message built at construction without change.
		/// </summary>
		public override string Message
		{
			get
			{
				return base.Message; 
			}
		}
	}
}
